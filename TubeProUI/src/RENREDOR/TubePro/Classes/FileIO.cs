/*
 * Writes Tube data to binary streams in two record layouts, a report record and a project record,
 * and reads the project record back into an existing Tube. WriteToFile and ReadFromFile must keep
 * the same field order and types. ReadFromFile uses the owning project's VersionOfFileBeingRead to
 * skip fields that older files lack, so the tube's Row, Section, Layout and Project must be set
 * before it is called.
 */
using RENREDOR.Classes.Static;
using RENREDOR.TubePro.Classes;
using System;
using System.Linq;

namespace RENREDOR.TubePro.Classes
{
	public static class FileIO
	{
		public static void WriteToReportFile(Tube t, System.IO.BinaryWriter file)
		{
			// Horizontal and ByDirection write the row-based index pair, Vertical writes the
			// column-based pair, and any other value writes the assigned pair.
			switch (t.RowDirection)
			{

				case TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal:
					{
						file.Write(t.RowIndex);
						file.Write(t.TubeIndex);
						break;
					}
				case TubeProUI.ShapeLayout.RowDirectionEnum.Vertical:
					{
						file.Write(t.ColRowIndex);
						file.Write(t.ColTubeIndex);
						break;
					}
				case TubeProUI.ShapeLayout.RowDirectionEnum.ByDirection:
					{

						file.Write(t.RowIndex);
						file.Write(t.TubeIndex);
						break;
					}
				default:
					{

						file.Write(t.AssignedRowIndex);
						file.Write(t.AssignedTubeIndex);
						break;
					}
			}


			file.Write(t.Classification);
			// The direction is written as an int right after the indices, so a reader can tell
			// which index pair it just read.
			file.Write((int)t.RowDirection);


			file.Write(t.OD);
			file.Write(t.Thickness);
			file.Write(t.ThicknessWallLoss);
			file.Write(t.PercentWallLoss);
			file.Write(t.maxDefect);
			file.Write(t.Side);
			FileHandlingFunctions.WriteString(file, t.Code);
			file.Write(t.X);
			file.Write(t.Y);
			file.Write(t.Z);
			// The defect count comes before the defect records so a reader knows how many follow.
			file.Write(t.Defects.Count);

			foreach (Tube.Defect d in t.Defects)
			{
				d.WriteToFile(file);
			}
		}

		public static void WriteToFile(Tube t, System.IO.BinaryWriter file)
		{

			file.Write(t.X);
			file.Write(t.Y);
			file.Write(t.Z);
			file.Write(t.TubeIndex);
			file.Write(t.ColTubeIndex);
			file.Write(t.AssignedTubeIndex);
			file.Write(t.AssignedRowIndex);
			file.Write(t.Thickness);
			file.Write(t.OD);
			file.Write(t.Visible);
			file.Write(t.BendToRowIndex);
			file.Write(t.BendToTubeIndex);
			file.Write(t.BendRadius);
			file.Write(t.BendAngle);
			file.Write(t.Classification);
			file.Write(t.OrderedTubeIndex);
			file.Write(t.OrderedRowIndex);
			file.Write((int)t.RowDirection);

		}

		public static void ReadFromFile(Tube t, System.IO.BinaryReader file)
		{

			t.X = file.ReadDouble();
			t.Y = file.ReadDouble();
			t.Z = file.ReadDouble();
			t.TubeIndex = file.ReadInt32();
			t.ColTubeIndex = file.ReadInt32();
			t.AssignedTubeIndex = file.ReadInt32();
			t.AssignedRowIndex = file.ReadInt32();
			t.Thickness = file.ReadDouble();
			t.OD = file.ReadDouble();
			t.Visible = file.ReadBoolean();
			// For example, a version 1.05 file gets the bend fields, while Classification and the
			// ordering fields are not read.
			if (t.Row.Section.Layout.Project.VersionOfFileBeingRead >= 1.02)
			{

				t.BendToRowIndex = file.ReadInt32();
				t.BendToTubeIndex = file.ReadInt32();
				t.BendRadius = file.ReadDouble();
				t.BendAngle = file.ReadDouble();
			}

			if (t.Row.Section.Layout.Project.VersionOfFileBeingRead >= 1.07)
			{
				t.Classification = file.ReadInt32();
			}
			if (t.Row.Section.Layout.Project.VersionOfFileBeingRead >= 1.08)
			{

				t.OrderedTubeIndex = file.ReadInt32();
				t.OrderedRowIndex = file.ReadInt32();
				t.RowDirection = (TubeProUI.ShapeLayout.RowDirectionEnum)file.ReadInt32();
			}
			else
			{
				// Before 1.08 the ordered indices fall back to the assigned ones, and RowDirection
				// keeps its current value.
				t.OrderedTubeIndex = t.AssignedTubeIndex;
				t.OrderedRowIndex = t.AssignedRowIndex;
			}
		}
	}
}
