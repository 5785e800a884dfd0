using System;
using System.Collections.Generic;

namespace TubeProUI.DataSources.FileImport
{
	/// <summary>
	/// Provides all functionality to read a requested .map file
	/// </summary>
	public class MAPTubes
	{
		/// <summary>
		/// Attempts to open and read the provided map file.
		/// </summary>
		///	<param name="filename">The path of the .map file</param>
		/// <returns>Returns a filled List of ShapeLayout.Shape objects if successful.
		/// Returns an empty List otherwise.</returns>
		public List<ShapeLayout.Shape> Read(string filename, ShapeLayout layout, double xOffset, double yOffset)
		{
			// Starts empty, so a file that cannot be opened yields an empty list rather than null.
			List<ShapeLayout.Shape> result = new List<ShapeLayout.Shape>();
			try
			{
				System.IO.BinaryReader tr = new System.IO.BinaryReader(System.IO.File.Open(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
				try
				{
					result = Read(tr, layout, xOffset, yOffset);
				}
				catch
				{
					// Shapes that readTubeData already added to layout.Shapes before the failure
					// remain there.
					result = new List<ShapeLayout.Shape>();
				}
				finally
				{
					// Closing in finally releases the file even when parsing throws.
					tr.Close();
				}
			}
			catch
			{
			}

			return result;
		}
		/// <summary>
		/// Attempts to Read the passed BinaryReader
		/// </summary>
		public List<ShapeLayout.Shape> Read(System.IO.BinaryReader tr, ShapeLayout layout, double xOffset, double yOffset)
		{
			// Every field is read in file order, used or not, because each read advances the
			// stream. Type widths must match the file exactly. The 256-count reads take characters
			// decoded by the reader's encoding, not raw bytes.
			int I = 0;
			float F = 0F;
			int RowsPerTest = 0;
			int Rows = 0;
			char[] text = new char[256];

			F = tr.ReadSingle(); //ProbeScale;
			text = new char[256];
			tr.Read(text, 0, 256); //ProbeFilename

			F = tr.ReadSingle(); //ProbeOffset
			text = new char[256];
			tr.Read(text, 0, 256); //ProbeDescription;

			I = tr.ReadInt32(); //TotalTubes;
			F = tr.ReadSingle(); //TubembCenter;
			F = tr.ReadSingle(); //TubesheetLength;
			F = tr.ReadSingle(); //TubemBaffleSpace;
			F = tr.ReadSingle(); //TubesheetCenterX;
			F = tr.ReadSingle(); //TubesheetCenterY;
			F = tr.ReadSingle(); //TubesheetOffsetX;
			F = tr.ReadSingle(); //TubesheetOffsetY;
			I = tr.ReadInt32(); //TubesheetDirection;
			F = tr.ReadSingle(); //WorkspaceLength;
			F = tr.ReadSingle(); //TubesPitch;
			F = tr.ReadSingle(); //TubesStagger;
			F = tr.ReadSingle(); //Margin;
			// The pattern is stored as a float. Convert.ToInt32 rounds to the nearest even number,
			// so 2.5 becomes 2.
			layout.TubePattern = Convert.ToInt32(F); //Pattern;
			F = tr.ReadSingle(); //TubePitch;
			layout.TubePitch = Convert.ToDouble(F);
			F = tr.ReadSingle();//TubeStagger;
			// The value after TubePitch goes into HorzPitch.
			layout.HorzPitch = Convert.ToDouble(F);
			double rowHeight = layout.GetRowStep(layout.TubePattern, layout.TubePitch, 0) / layout.Project.ImageScale;
			double tubeStep = layout.GetColStep(layout.TubePattern, layout.TubePitch) / 2 / layout.Project.ImageScale;
			double staggerOffset = layout.GetRowOffset(layout.TubePattern, layout.TubePitch) / layout.Project.ImageScale;
			I = tr.ReadInt32(); //MaxOD;
			I = tr.ReadInt32(); //MinOD;
			I = tr.ReadInt32(); //MinID;
			// This field is Int16 while its neighbours are Int32.
			short S = tr.ReadInt16(); //MaxODStart;
			I = tr.ReadInt32(); //ShellID;
			I = tr.ReadInt32(); //MinThick;
			I = tr.ReadInt32(); //MinThickStart;
			I = tr.ReadInt32(); //MaxDepth;
			I = tr.ReadInt32(); //MaxDepthStart;
			I = tr.ReadInt32(); //MinWallLoss;
			I = tr.ReadInt32(); //MinWallLossStart;
			I = tr.ReadInt32(); //MaxWallLoss;
			I = tr.ReadInt32(); //MaxWallLossStart;
			I = tr.ReadInt32(); //MaxBulge;
			I = tr.ReadInt32(); //MaxBulgeStart;
			I = tr.ReadInt32(); //MaxLength;
			I = tr.ReadInt32(); //MaxLengthStart;
			I = tr.ReadInt32(); //MaxIDIncrease;
			I = tr.ReadInt32(); //MaxIDIncreaseStart;
			S = tr.ReadInt16(); //TotalTubeUsed;
			S = tr.ReadInt16(); //LastReadRow;
			I = tr.ReadInt32(); //LastReadBaseDistance;
			F = tr.ReadSingle(); //LastReadMultipleX;
			F = tr.ReadSingle(); //LastReadMultipleY;
			I = tr.ReadInt32(); //TotalHoles;
			text = new char[256];
			tr.Read(text, 0, 256); //PluginType
			F = tr.ReadSingle(); //Depth;
			S = tr.ReadInt16(); //UperUR;
			S = tr.ReadInt16(); //LowerLR;
			I = tr.ReadInt32(); //TotalTubePitch;
			S = tr.ReadInt16(); //ProbeType;
			// This value is the number of row records after the header. Zero or a negative value
			// reads no rows and returns an empty list.
			RowsPerTest = tr.ReadInt32();//BaseDistance

			// With ImageScale 4, a file position of 100 becomes 25.
			double scale = 1.0 / layout.Project.ImageScale;

			List<ShapeLayout.Shape> shapes = new List<ShapeLayout.Shape>();
			for (Rows = 0; Rows < RowsPerTest; Rows++)
			{
				shapes.AddRange(readRowData(tr, layout, scale, xOffset, yOffset));
			}

			return shapes;
		}
		/// <summary>
		/// Reads a row header, then TubesPerRow tube records. Hidden tubes are still read in full
		/// to keep the stream aligned, but they are not returned.
		/// </summary>
		private List<ShapeLayout.Shape> readRowData(System.IO.BinaryReader tr, ShapeLayout layout, double scale, double xOffset, double yOffset)
		{
			int I = 0;
			List<ShapeLayout.Shape> list = new List<ShapeLayout.Shape>();
			tr.ReadSingle(); //BaseDistance;
			tr.ReadInt32(); //MaxOD;
			tr.ReadInt32(); //MinOD;
			tr.ReadInt32(); //MinID;
			tr.ReadInt32(); //ShellID;
			tr.ReadSingle(); //BaseOD;
			tr.ReadSingle(); //BaseID;
			tr.ReadSingle(); //BaseLength;
			tr.ReadSingle(); //BaseIDIncrease;
			tr.ReadInt32(); //BaseFreq;
			int TubesPerRow = tr.ReadInt32(); //gb_TotalTubes;
			for (I = 0; I < TubesPerRow; I++)
			{
				ShapeLayout.Shape shp = readTubeData(tr, layout, scale, xOffset, yOffset);
				if (shp.Visible)
				{
					list.Add(shp);
				}
			}
			return list;
		}
		private ShapeLayout.Shape readTubeData(System.IO.BinaryReader tr, ShapeLayout layout, double scale, double xOffset, double yOffset)
		{
			int I = 0;
			bool B = false;
			char[] text = new char[256];

			ShapeLayout.Shape shp = new ShapeLayout.Shape();
			tr.ReadSingle(); //X;
			shp.RowTubeIndex = tr.ReadInt32(); //TubeIndex;
			tr.ReadInt32(); //TubeStatus;
			shp.RowIndex = tr.ReadInt32(); //RowIndex;
			shp.ColIndex = tr.ReadInt32(); //TubeCol;
			tr.ReadInt32(); //ColRowOK;
			shp.AssignedRowIndex = shp.RowIndex;
			shp.AssignedTubeIndex = shp.ColIndex;
			shp.RowDirection = ShapeLayout.RowDirectionEnum.Assigned;
			// Here the value is scaled before the offset is added: 100 * 0.25 + 10 gives 35.
			shp.X = tr.ReadSingle() * scale + xOffset; //TubeXPos;
			shp.Y = tr.ReadSingle() * scale + yOffset; //TubeYPos;
			tr.ReadInt32(); //HistoryRecord;
			// A nonzero TubeMarked value makes the tube visible. Only visible tubes are added to
			// layout.Shapes.
			B = tr.ReadInt16() != 0; //TubeMarked;
			shp.Visible = B;
			if (shp.Visible)
			{
				layout.Shapes.Add(shp);
			}
			// The file stores the diameter: 19.05 at scale 0.5 gives a radius of 4.7625.
			shp.Radius = tr.ReadSingle() / 2 * scale; //TubeDiameter;
			tr.ReadInt32(); //NonPermeableCais;
			tr.Read(text, 0, 256);//TubeIdentifierBefore
			tr.Read(text, 0, 256);//TubeIdentifierCurrent
			tr.Read(text, 0, 256);//TubeIdentifierAfter
			tr.ReadSingle();//RowPosition
			shp.Thickness = tr.ReadSingle();// TubeThickness;
			tr.ReadSingle();// TubeDepth;
			tr.ReadSingle();// ThicknessAlarmLevel;
			tr.ReadInt32();// PerfoType1;
			tr.ReadInt32();// PerfoType2;
			tr.ReadInt32();// PerfoType3;
			tr.ReadInt32();// PerfoType4;
			B = tr.ReadInt16() != 0; //TubeLocked;
			// cc is the count of alarm colour entries. Each entry holds a length, an Int32 and
			// that many characters, once for red and once for green.
			for (int cc = tr.ReadInt32(), J = 0; J < cc; J++)
			{
				I = tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).ColorRed
				text = new char[I];
				tr.ReadInt32(); //ColorRed
				tr.Read(text, 0, I); //ColorRed

				I = tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).ColorGreen
				text = new char[I];
				tr.ReadInt32(); //ColorGreen
				tr.Read(text, 0, I); //ColorGreen
			}

			// These ten Int32 values come once per tube, after the loop, not once per alarm entry.
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).ThicknessAlarmLevel
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_WallReduc
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_Depth
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Nb_Scratch
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_Scratch
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_Tilt
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_Bulge
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Min_ID
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_Length
			tr.ReadInt32(); //AlarmProbeInformation.Rows.(J).Stat_Max_Dent
			return shp;
		}
	}
}
