/*
 * Loads a tube-layout project from one sequential binary stream into Layout: sections, rows,
 * tubes, defects, bundle and boiler geometry, plus the job header fields and a name/value variable
 * table. ReadBinaryFile_Num reads FileVersion and the header and creates every Section, Row and
 * Tube. The other public ReadBinaryFile_NumN methods then read later blocks that walk those
 * existing objects, so they must follow it in the stream's block order on the same BinaryReader.
 * Many values are read only to move the reader past them. Strings are fixed 256-char fields unless
 * a length prefix comes before them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RENREDOR.Classes.Objects.Static;

namespace TmiFileImport;

public class TMIProjectFile
{
	/// <summary>
	/// One name/value entry from a variable table. Project and defect entries are keyed
	/// "tableName.Name", while tube entries are keyed by Name alone.
	/// </summary>
	public class VARIABLEDATA
	{
		/// <summary>
		/// Position of the entry in the stream's variable list; entries added through
		/// SetVariableValue keep 0.
		/// </summary>
		public int Index;

		public string Name = "";

		public string Value = "";

		public string cellReference = "";

		public string defaultValue = "";

		public string tubeVariableName = "";

		public string tubeVariableValue = "";

		/// <summary>
		/// Prefix for project and defect dictionary keys; every reader in this class sets it to
		/// this same value.
		/// </summary>
		public string tableName = "Job Information";

		public bool Visible = true;
	}

	public int ProjectType;

	/// <summary>
	/// Compared with the stored variable count in ReadBinaryFile_Num; no code in this class assigns
	/// it, so it holds 0.
	/// </summary>
	private int VariableBaseIndex;

	public List<string> FileAttachments = new List<string>();

	/// <summary>
	/// Root of the loaded geometry. ReadBinaryFile_Num fills its Sections, and every later block
	/// reader indexes them by position.
	/// </summary>
	public T45Layout Layout = new T45Layout();

	public int LayoutCounter;

	public string JobTitle;

	public string ClientName;

	public string ClientLocation;

	public string Area;

	public string EquipNumber;

	public string Material;

	public string Size;

	public string InspectionType;

	public string Analyst;

	public string InspCompanyName;

	public string InspCompanyAddress;

	public string InspCompanyPhoneNumber;

	public string JobDate;

	public float WallRedLowRange;

	public float WallRedHighRange;

	public string ConnectionString;

	public bool HasDataBaseConnection;

	public bool UseConnectionString;

	public int CustomerIndex;

	public int ComplexIndex;

	public int UnitIndex;

	public int TubeInformationIndex;

	public int ExchangerIndex;

	public int ProbeSetIndex;

	public string CustomerName;

	public string ComplexName;

	public string UnitName;

	public string TubeInformationName;

	public string DatabaseFilename;

	public string ExchangerName;

	public string ProbeSetName;

	public int InspectionInfoIndex;

	public string InspectionInfoName;

	public int DatabaseUnits;

	public string DefectReportFilter;

	/// <summary>
	/// Project variables keyed "table.Name". The default comparer is case-sensitive, so "JOB
	/// INFORMATION.AREA" and "Job Information.Area" are different keys.
	/// </summary>
	public Dictionary<string, VARIABLEDATA> Variables = new Dictionary<string, VARIABLEDATA>();

	/// <summary>
	/// Read first from the stream and used to gate optional blocks; most gates use &gt;=, two use
	/// exact float equality.
	/// </summary>
	public float FileVersion;

	public bool IncludePlgInTotal = true;

	public bool IncludeObsInTotal = true;

	public bool IncludeRstInTotal = true;

	/// <summary>
	/// Reads the leading block: version, header strings, database fields for two exact versions,
	/// every section with its rows and tubes, then (from 1.25) the project variables. Returns false
	/// if any read throws, for example at end of stream; fields set before the failure keep their
	/// values.
	/// </summary>
	public bool ReadBinaryFile_Num(BinaryReader tr)
	{
		try
		{
			// Shared 256-char buffer for fixed-width fields. String.Trim removes whitespace but
			// not '\0', so NUL padding stays in these header strings.
			char[] buffer = new char[256];
			int intValue = 0;
			float floatValue = 0f;
			bool boolValue = false;
			FileVersion = tr.ReadSingle();
			intValue = tr.ReadInt32();
			LayoutCounter = intValue;
			tr.Read(buffer, 0, 256);
			JobTitle = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			ClientName = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			ClientLocation = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			Area = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			EquipNumber = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			Material = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			Size = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			InspectionType = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			Analyst = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			JobDate = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			InspCompanyName = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			InspCompanyAddress = new string(buffer).Trim();
			tr.Read(buffer, 0, 256);
			InspCompanyPhoneNumber = new string(buffer).Trim();
			floatValue = tr.ReadSingle();
			WallRedLowRange = floatValue;
			floatValue = tr.ReadSingle();
			WallRedHighRange = floatValue;
			tr.Read(buffer, 0, 256);
			ConnectionString = new string(buffer).Trim();
			// Exact equality, not >=: only a file whose version is exactly 1.4755 carries this
			// Int16 flag, and nonzero means true.
			if (FileVersion == 1.4755f)
			{
				boolValue = tr.ReadInt16() != 0;
				UseConnectionString = boolValue;
			}
			// Likewise, only version 1.4754 stores the six database indexes and seven names here;
			// ReadBinaryFile_Num2 reads the same fields later for 1.4756 and above.
			if (FileVersion == 1.4754f)
			{
				intValue = tr.ReadInt32();
				CustomerIndex = intValue;
				intValue = tr.ReadInt32();
				ComplexIndex = intValue;
				intValue = tr.ReadInt32();
				UnitIndex = intValue;
				intValue = tr.ReadInt32();
				TubeInformationIndex = intValue;
				intValue = tr.ReadInt32();
				ExchangerIndex = intValue;
				intValue = tr.ReadInt32();
				ProbeSetIndex = intValue;
				tr.Read(buffer, 0, 256);
				CustomerName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				ComplexName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				UnitName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				TubeInformationName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				DatabaseFilename = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				ExchangerName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				ProbeSetName = new string(buffer).Trim();
			}
			// Section count. Each section is linked to Layout and added before its data is read,
			// because mReadLayoutData_Num reaches Layout.TubeBundle through section.Layout for
			// bundle sections.
			intValue = tr.ReadInt32();
			for (int sectionIndex = 0; sectionIndex < intValue; sectionIndex++)
			{
				T45Layout.Section section = new T45Layout.Section();
				section.Layout = Layout;
				Layout.Sections.Add(section);
				mReadLayoutData_Num(section, tr);
			}
			VARIABLEDATA variable;
			if (FileVersion >= 1.25f)
			{
				// Variables from any earlier call are discarded here.
				Variables = new Dictionary<string, VARIABLEDATA>();
				int variableCount = tr.ReadInt32();
				// mLoadDefaultVariables only replaces Variables with another empty dictionary.
				if (variableCount < VariableBaseIndex)
				{
					mLoadDefaultVariables();
				}
				for (int i = 0; i < variableCount; i++)
				{
					variable = new VARIABLEDATA();
					// Each string is stored as a char count, a skipped Int32, then that many chars
					// read into a fresh 1024-char buffer. A count above 1024 makes Read throw, and
					// the method returns false.
					intValue = tr.ReadInt32();
					tr.ReadInt32();
					buffer = new char[1024];
					tr.Read(buffer, 0, intValue);
					// Unread buffer slots stay '\0', so they are stripped after trimming; a count
					// of 5 for "Depth" leaves 1019 NULs for Replace to remove.
					variable.Name = new string(buffer).Trim().Replace("\0", "");
					intValue = tr.ReadInt32();
					tr.ReadInt32();
					buffer = new char[1024];
					tr.Read(buffer, 0, intValue);
					variable.Value = new string(buffer).Trim().Replace("\0", "");
					variable.Index = i;
					variable.tableName = "Job Information";
					// Entries with empty names are dropped; on a duplicate key the first entry
					// wins.
					if (!string.IsNullOrEmpty(variable.Name) && !Variables.ContainsKey(variable.tableName + "." + variable.Name))
					{
						Variables.Add(variable.tableName + "." + variable.Name, variable);
					}
				}
				// Header fields then overwrite or create these upper-case keys, so the header
				// value wins only where a stream key matches this exact spelling.
				SetVariableValue("JOB INFORMATION.JOB TITLE", JobTitle);
				SetVariableValue("JOB INFORMATION.CLIENT NAME", ClientName);
				SetVariableValue("JOB INFORMATION.CLIENT LOCATION", ClientLocation);
				SetVariableValue("JOB INFORMATION.AREA", Area);
				SetVariableValue("JOB INFORMATION.EQUIP. NUMBER", EquipNumber);
				SetVariableValue("JOB INFORMATION.MATERIAL", Material);
				SetVariableValue("JOB INFORMATION.SIZE", Size);
				SetVariableValue("JOB INFORMATION.INSP TYPE", InspectionType);
				SetVariableValue("JOB INFORMATION.ANALYST", Analyst);
				SetVariableValue("JOB INFORMATION.DATE", JobDate);
				SetVariableValue("JOB INFORMATION.COMPANY NAME", InspCompanyName);
				SetVariableValue("JOB INFORMATION.COMPANY ADDRESS", InspCompanyAddress);
				SetVariableValue("JOB INFORMATION.PHONE NUMBER", InspCompanyPhoneNumber);
			}
			return true;
		}
		catch
		{
			return false;
		}
	}

	/// <summary>
	/// Adds or updates one project variable by exact key; a new entry keeps the default tableName
	/// and Index 0. Exceptions, such as one from a null name, are swallowed.
	/// </summary>
	private void SetVariableValue(string name, string value)
	{
		try
		{
			if (!Variables.ContainsKey(name))
			{
				VARIABLEDATA variable = new VARIABLEDATA();
				variable.Name = name;
				variable.Value = value;
				Variables.Add(name, variable);
			}
			else
			{
				Variables[name].Value = value;
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Reads one section's fixed record, then its rows and tubes, then the layout's bundle data for
	/// bundle sections. Every value is read in stream order even when discarded, since skipping one
	/// would misalign all later reads.
	/// </summary>
	private void mReadLayoutData_Num(T45Layout.Section l, BinaryReader tr)
	{
		char[] buffer = new char[256];
		int intValue = 0;
		float floatValue = 0f;
		bool boolValue = false;
		floatValue = tr.ReadSingle();
		tr.Read(buffer, 0, 256);
		l.Description = new string(buffer).Trim();
		floatValue = tr.ReadSingle();
		l.Rotation = floatValue;
		tr.Read(buffer, 0, 256);
		// NULs are removed before trimming, and one leading '#' is dropped, e.g. "#A1" becomes
		// "A1".
		l.Name = new string(buffer).Replace("\0", "").Trim();
		if (l.Name.StartsWith("#"))
		{
			l.Name = l.Name.Substring(1);
		}
		// Seven floats and an Int32 with no target, read only to advance the reader.
		intValue = tr.ReadInt32();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		intValue = tr.ReadInt32();
		l.Index = intValue;
		floatValue = tr.ReadSingle();
		l.X = floatValue;
		floatValue = tr.ReadSingle();
		l.Y = floatValue;
		floatValue = tr.ReadSingle();
		l.TubeOD = floatValue;
		floatValue = tr.ReadSingle();
		// Stored as a float and truncated to int, e.g. 2.9 becomes 2.
		l.TubePattern = (int)floatValue;
		floatValue = tr.ReadSingle();
		l.TubePitch = floatValue;
		floatValue = tr.ReadSingle();
		l.TubePitchLong = floatValue;
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		boolValue = tr.ReadInt16() != 0;
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		// The numbering order and start values appear twice in the record; the second set, read
		// below, overwrites these.
		l.RowNumberOrder = intValue;
		intValue = tr.ReadInt32();
		l.TubeNumberOrder = intValue;
		intValue = tr.ReadInt32();
		l.RowStartNumber = intValue;
		intValue = tr.ReadInt32();
		l.TubeStartNumber = intValue;
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		l.RowNumberOrder = intValue;
		intValue = tr.ReadInt32();
		l.TubeNumberOrder = intValue;
		intValue = tr.ReadInt32();
		l.RowStartNumber = intValue;
		intValue = tr.ReadInt32();
		l.TubeStartNumber = intValue;
		intValue = tr.ReadInt32();
		boolValue = tr.ReadInt16() != 0;
		boolValue = tr.ReadInt16() != 0;
		intValue = tr.ReadInt32();
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		l.NominalWallThickness = floatValue;
		// LayoutType decides below whether bundle data follows this section's rows.
		l.LayoutType = (T45Layout.TubefieldType)tr.ReadInt32();
		tr.Read(buffer, 0, 256);
		floatValue = tr.ReadSingle();
		boolValue = tr.ReadInt16() != 0;
		boolValue = tr.ReadInt16() != 0;
		// Only the second of these two Int16 flags is kept.
		l.RowsAreVertical = boolValue;
		intValue = tr.ReadInt32();
		l.UnitSet = intValue;
		boolValue = tr.ReadInt16() != 0;
		// Rows are created, linked back to the section and appended in stream order before their
		// own data is read.
		int count = tr.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			T45Layout.Row row = new T45Layout.Row();
			row.Section = l;
			l.Rows.Add(row);
			mReadRowData_Num(row, tr);
		}
		// Two lists of Int32 pairs, each preceded by its count, are read and discarded.
		count = tr.ReadInt32();
		for (int j = 0; j < count; j++)
		{
			intValue = tr.ReadInt32();
			intValue = tr.ReadInt32();
		}
		count = tr.ReadInt32();
		for (int k = 0; k < count; k++)
		{
			intValue = tr.ReadInt32();
			intValue = tr.ReadInt32();
		}
		// Needs l.Layout set by the caller. When sections share one Layout, each bundle section
		// writes the same TubeBundle, so the last one read wins.
		if (l.LayoutType == T45Layout.TubefieldType.Bundle)
		{
			mReadBundleData(l.Layout.TubeBundle, tr);
		}
	}

	/// <summary>
	/// Reads one row's indexes and position, then its tube count and each tube; tubes are linked
	/// and appended before mReadTubeData_Num fills them.
	/// </summary>
	private void mReadRowData_Num(T45Layout.Row r, BinaryReader tr)
	{
		int intValue = 0;
		float floatValue = 0f;
		floatValue = tr.ReadSingle();
		intValue = tr.ReadInt32();
		r.Index = intValue;
		intValue = tr.ReadInt32();
		r.RowIndex = intValue;
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		floatValue = tr.ReadSingle();
		r.X = floatValue;
		floatValue = tr.ReadSingle();
		r.Y = floatValue;
		floatValue = tr.ReadSingle();
		floatValue = tr.ReadSingle();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		for (int i = 0; i < intValue; i++)
		{
			T45Layout.Tube tube = new T45Layout.Tube();
			tube.Row = r;
			r.Tubes.Add(tube);
			mReadTubeData_Num(tube, tr);
		}
	}

	/// <summary>
	/// Reads bundle geometry as a fixed run of floats, Int32s and one Int16 flag; the leading float
	/// is discarded.
	/// </summary>
	private void mReadBundleData(T45Layout.Bundle b, BinaryReader tr)
	{
		int intValue = 0;
		float floatValue = 0f;
		bool boolValue = false;
		floatValue = tr.ReadSingle();
		boolValue = tr.ReadInt16() != 0;
		b.IsUtube = boolValue;
		floatValue = tr.ReadSingle();
		b.ShellID = floatValue;
		floatValue = tr.ReadSingle();
		b.TubeLength = floatValue;
		floatValue = tr.ReadSingle();
		b.TubesheetThk = floatValue;
		floatValue = tr.ReadSingle();
		b.TubesheetDia = floatValue;
		intValue = tr.ReadInt32();
		b.BaffleStartOri = intValue;
		intValue = tr.ReadInt32();
		b.BaffleNumBaffles = intValue;
		floatValue = tr.ReadSingle();
		b.BaffleThk = floatValue;
		floatValue = tr.ReadSingle();
		b.BaffleInletSpace = floatValue;
		floatValue = tr.ReadSingle();
		b.BaffleCentralSpace = floatValue;
		floatValue = tr.ReadSingle();
		b.BaffleOutletSpace = floatValue;
		floatValue = tr.ReadSingle();
		b.BaffleDiameter = floatValue;
		intValue = tr.ReadInt32();
		b.BaffleType = intValue;
		intValue = tr.ReadInt32();
		b.BaffleOrientation = intValue;
		floatValue = tr.ReadSingle();
		b.BaffleCutInner = floatValue;
		floatValue = tr.ReadSingle();
		b.BaffleCutOuter = floatValue;
		intValue = tr.ReadInt32();
		b.NozzleNumTop = intValue;
		intValue = tr.ReadInt32();
		b.NozzleNumBottom = intValue;
		floatValue = tr.ReadSingle();
		b.NozzleTopDia = floatValue;
		floatValue = tr.ReadSingle();
		b.NozzleBottomDia = floatValue;
		intValue = tr.ReadInt32();
		b.NozzleTopAlignment = intValue;
		intValue = tr.ReadInt32();
		b.NozzleBottomAlignment = intValue;
		intValue = tr.ReadInt32();
		b.ViewOrientation = intValue;
		floatValue = tr.ReadSingle();
		b.NozzlePosLeft = floatValue;
		floatValue = tr.ReadSingle();
		b.NozzlePosRight = floatValue;
	}

	/// <summary>
	/// Reads one tube record and its name/value variables, then builds one Defect from those
	/// variables and appends it, so every tube read here gets at least one defect.
	/// </summary>
	private void mReadTubeData_Num(T45Layout.Tube t, BinaryReader tr)
	{
		char[] buffer = new char[256];
		int intValue = 0;
		float floatValue = 0f;
		bool boolValue = false;
		floatValue = tr.ReadSingle();
		intValue = tr.ReadInt32();
		t.Index = intValue;
		intValue = tr.ReadInt32();
		t.RealRowIndex = intValue;
		intValue = tr.ReadInt32();
		t.RowIndex = intValue;
		intValue = tr.ReadInt32();
		t.TubeIndex = intValue;
		intValue = tr.ReadInt32();
		t.ColTubeIndex = intValue;
		floatValue = tr.ReadSingle();
		t.X = floatValue;
		floatValue = tr.ReadSingle();
		t.Y = floatValue;
		intValue = tr.ReadInt32();
		t.StartPosition = intValue;
		boolValue = tr.ReadInt16() != 0;
		t.Visible = boolValue;
		floatValue = tr.ReadSingle();
		t.Diameter = floatValue;
		intValue = tr.ReadInt32();
		t.Category = intValue;
		tr.Read(buffer, 0, 256);
		// Double quotes are removed from the code string.
		t.Code = new string(buffer).Trim().Replace("\"", "");
		tr.Read(buffer, 0, 256);
		t.Comment = new string(buffer).Trim();
		tr.Read(buffer, 0, 256);
		t.Section = new string(buffer).Trim();
		floatValue = tr.ReadSingle();
		t.PercentLoss = floatValue;
		floatValue = tr.ReadSingle();
		t.NominalWall = floatValue;
		floatValue = tr.ReadSingle();
		t.ActualWallLoss = floatValue;
		floatValue = tr.ReadSingle();
		t.RemainingWall = floatValue;
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		boolValue = tr.ReadInt16() != 0;
		// Tube variables use the same length-prefixed layout as project variables but a 256-char
		// buffer, so a length above 256 throws. Keys are the bare Name, with no table prefix.
		int variableCount = tr.ReadInt32();
		for (int i = 0; i < variableCount; i++)
		{
			VARIABLEDATA variable = new VARIABLEDATA();
			intValue = tr.ReadInt32();
			tr.ReadInt32();
			buffer = new char[256];
			tr.Read(buffer, 0, intValue);
			variable.Name = new string(buffer).Trim().Replace("\0", "");
			intValue = tr.ReadInt32();
			tr.ReadInt32();
			buffer = new char[256];
			tr.Read(buffer, 0, intValue);
			variable.Value = new string(buffer).Trim().Replace("\0", "");
			if (!string.IsNullOrEmpty(variable.Name) && !t.Variables.ContainsKey(variable.Name))
			{
				t.Variables.Add(variable.Name, variable);
			}
		}
		// Defect fields come from variable names matched case-insensitively by getVariableValue,
		// which returns "" for an absent name.
		T45Layout.Defect defect = new T45Layout.Defect();
		defect.Percent = t.PercentLoss;
		defect.Channel = getVariableValue(t.Variables, "Channel");
		defect.Volts = (float)HelperFunctions.sdbl(getVariableValue(t.Variables, "Volts"));
		defect.Zone = getVariableValue(t.Variables, "Section");
		defect.code = t.Code.Replace("\"", "");
		defect.Comment = getVariableValue(t.Variables, "Comment");
		defect.Deg = (float)HelperFunctions.sdbl(getVariableValue(t.Variables, "Deg"));
		defect.Extent = getVariableValue(t.Variables, "Extent");
		defect.filename = getVariableValue(t.Variables, "Filename");
		defect.Location = getVariableValue(t.Variables, "Location");
		// If both ID and OD hold "X", the later OD check wins and Side is 1; if neither does, Side
		// keeps its initial value.
		if (getVariableValue(t.Variables, "ID") == "X")
		{
			defect.Side = 2;
		}
		if (getVariableValue(t.Variables, "OD") == "X")
		{
			defect.Side = 1;
		}
		defect.Row = t.RowIndex;
		defect.Col = t.TubeIndex;
		t.Defects.Add(defect);
		// Trailing Int32s; only the third is kept, and it overwrites the ColTubeIndex read
		// earlier.
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		t.ColTubeIndex = intValue;
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
		intValue = tr.ReadInt32();
	}

	/// <summary>
	/// Linear scan comparing each entry's Name, not its key, case-insensitively; the first match
	/// wins. Returns "" when nothing matches or when an exception occurs, such as one from a null
	/// Name.
	/// </summary>
	private string getVariableValue(Dictionary<string, VARIABLEDATA> variables, string name)
	{
		try
		{
			foreach (KeyValuePair<string, VARIABLEDATA> variable in variables)
			{
				if (variable.Value.Name.ToLower() == name.ToLower())
				{
					return variable.Value.Value;
				}
			}
			return "";
		}
		catch
		{
			return "";
		}
	}

	private void mLoadDefaultVariables()
	{
		Variables = new Dictionary<string, VARIABLEDATA>();
	}

	/// <summary>
	/// ReadBinaryFile_Num4 through Num22 each consume one later block. Those that loop over
	/// Layout.Sections read one sub-block per existing section through mReadLayoutData_Num2 with a
	/// fixed case number.
	/// </summary>
	public void ReadBinaryFile_Num4(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(9, section, tr);
		}
	}

	public void ReadBinaryFile_Num5(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(10, section, tr);
		}
	}

	/// <summary>
	/// Updates Location on defects already attached to tubes; see mReadDefectData2.
	/// </summary>
	public void ReadBinaryFile_Num6(BinaryReader tr)
	{
		mReadDefectData2(tr);
	}

	public void ReadBinaryFile_Num7(BinaryReader tr)
	{
		mReadTubeData2(tr);
	}

	public void ReadBinaryFile_Num8(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(11, section, tr);
		}
	}

	public void ReadBinaryFile_Num9(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(12, section, tr);
		}
		// One extra Int16 follows the per-section blocks and is skipped.
		tr.ReadInt16();
	}

	/// <summary>
	/// Reads a count and that many fixed 256-char column names, passing each to addTubeDataColumn.
	/// </summary>
	public void ReadBinaryFile_Num10(BinaryReader tr)
	{
		char[] buffer = new char[256];
		int count = tr.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			tr.Read(buffer, 0, 256);
			addTubeDataColumn(new string(buffer).Trim());
		}
	}

	private void addTubeDataColumn(string Name)
	{
	}

	public void ReadBinaryFile_Num11(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(12, section, tr);
		}
		// Same layout as ReadBinaryFile_Num9: case 12 for each section, then one Int16.
		tr.ReadInt16();
	}

	public void ReadBinaryFile_Num12(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(13, section, tr);
		}
	}

	public void ReadBinaryFile_Num13(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(14, section, tr);
		}
	}

	/// <summary>
	/// Skips two Int16 values.
	/// </summary>
	public void ReadBinaryFile_Num14(BinaryReader tr)
	{
		tr.ReadInt16();
		tr.ReadInt16();
	}

	public void ReadBinaryFile_Num15(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(15, section, tr);
		}
	}

	/// <summary>
	/// Case 16 ignores the section and calls mReadDefectData3, which reads its own full
	/// section/row/tube hierarchy, so this consumes one such block per section in Layout.Sections.
	/// </summary>
	public void ReadBinaryFile_Num16(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(16, section, tr);
		}
	}

	public void ReadBinaryFile_Num17(BinaryReader tr)
	{
		// Sets the layout-wide unit set; sections carry their own UnitSet from their base record.
		Layout.UnitSet = tr.ReadInt32();
	}

	public void ReadBinaryFile_Num18(BinaryReader tr)
	{
		foreach (T45Layout.Section section in Layout.Sections)
		{
			mReadLayoutData_Num2(17, section, tr);
		}
	}

	/// <summary>
	/// Exceptions from mReadTubeData3 are swallowed, so a short block leaves the reader wherever
	/// the failure happened.
	/// </summary>
	public void ReadBinaryFile_Num19(BinaryReader tr)
	{
		try
		{
			mReadTubeData3(tr);
		}
		catch
		{
		}
	}

	public void ReadBinaryFile_Num20(BinaryReader tr)
	{
		mReadTubeData4(tr);
	}

	public void ReadBinaryFile_Num21(BinaryReader tr)
	{
		mReadTubeData5(tr);
	}

	/// <summary>
	/// Skips one 256-char field.
	/// </summary>
	public void ReadBinaryFile_Num22(BinaryReader tr)
	{
		char[] buffer = new char[256];
		tr.Read(buffer, 0, 256);
	}

	/// <summary>
	/// Reads the block after the sections: per-section flags, then bundle data, defects and
	/// database fields gated by FileVersion, then more per-section blocks and optional settings.
	/// Any exception stops the read silently and keeps what was loaded.
	/// </summary>
	public void ReadBinaryFile_Num2(BinaryReader tr)
	{
		try
		{
			char[] buffer = new char[256];
			int intValue;
			foreach (T45Layout.Section section in Layout.Sections)
			{
				mReadLayoutData_Num2(0, section, tr);
			}
			if (FileVersion >= 1.4751f)
			{
				// Gates are cumulative: a 1.4756 file carries the bundle, then the defects, then
				// the database block, in that order.
				mReadBundleData(Layout.TubeBundle, tr);
			}
			if (FileVersion >= 1.4752f)
			{
				mReadDefectData(tr);
			}
			if (FileVersion >= 1.4756f)
			{
				// An Int16 comes before the six indexes, and the block ends with one more 256-char
				// field that is read and discarded.
				tr.ReadInt16();
				intValue = tr.ReadInt32();
				CustomerIndex = intValue;
				intValue = tr.ReadInt32();
				ComplexIndex = intValue;
				intValue = tr.ReadInt32();
				UnitIndex = intValue;
				intValue = tr.ReadInt32();
				TubeInformationIndex = intValue;
				intValue = tr.ReadInt32();
				ExchangerIndex = intValue;
				intValue = tr.ReadInt32();
				ProbeSetIndex = intValue;
				tr.Read(buffer, 0, 256);
				CustomerName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				ComplexName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				UnitName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				TubeInformationName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				DatabaseFilename = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				ExchangerName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
				ProbeSetName = new string(buffer).Trim();
				tr.Read(buffer, 0, 256);
			}
			foreach (T45Layout.Section section2 in Layout.Sections)
			{
				mReadLayoutData_Num2(1, section2, tr);
			}
			foreach (T45Layout.Section section3 in Layout.Sections)
			{
				mReadLayoutData_Num2(2, section3, tr);
			}
			// This Int32 is read and not kept.
			intValue = tr.ReadInt32();
			if (FileVersion >= 1.47574f)
			{
				intValue = tr.ReadInt32();
				InspectionInfoIndex = intValue;
				tr.Read(buffer, 0, 256);
				InspectionInfoName = new string(buffer).Trim();
			}
			if (FileVersion >= 1.47575f)
			{
				intValue = tr.ReadInt32();
				DatabaseUnits = intValue;
			}
			if (FileVersion >= 1.5f)
			{
				tr.ReadInt16();
			}
			// For files below 1.5 the database fields are reset to -1 and "" here, replacing
			// values read above or by ReadBinaryFile_Num for 1.4754.
			if (FileVersion < 1.5f)
			{
				CustomerIndex = -1;
				ComplexIndex = -1;
				UnitIndex = -1;
				TubeInformationIndex = -1;
				ExchangerIndex = -1;
				ProbeSetIndex = -1;
				CustomerName = "";
				ComplexName = "";
				UnitName = "";
				TubeInformationName = "";
				DatabaseFilename = "";
				ExchangerName = "";
				ProbeSetName = "";
			}
			if (FileVersion >= 1.51f)
			{
				tr.Read(buffer, 0, 256);
				DefectReportFilter = new string(buffer).Trim();
			}
			// Case 3 reads assigned tube and row indexes for every tube of each section.
			if (FileVersion >= 1.54f)
			{
				foreach (T45Layout.Section section4 in Layout.Sections)
				{
					mReadLayoutData_Num2(3, section4, tr);
				}
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Reads the project type, then by version the boiler view geometry and per-section boiler
	/// blocks; exceptions are swallowed as in ReadBinaryFile_Num2.
	/// </summary>
	public void ReadBinaryFile_Num3(BinaryReader tr)
	{
		try
		{
			int projectType = tr.ReadInt32();
			ProjectType = projectType;
			if (FileVersion >= 1.55f)
			{
				// Layout.BoilerView gets the same case-0 drum record that each section then reads
				// through case 4.
				mReadBoilerData(tr, Layout.BoilerView, 0);
			}
			if (FileVersion >= 1.55f)
			{
				foreach (T45Layout.Section section in Layout.Sections)
				{
					mReadLayoutData_Num2(4, section, tr);
				}
			}
			if (FileVersion >= 1.56f)
			{
				foreach (T45Layout.Section section2 in Layout.Sections)
				{
					mReadLayoutData_Num2(5, section2, tr);
				}
			}
			if (FileVersion >= 1.57f)
			{
				foreach (T45Layout.Section section3 in Layout.Sections)
				{
					mReadLayoutData_Num2(6, section3, tr);
				}
				// The second boiler record for the view follows the per-section case-6 records.
				mReadBoilerData(tr, Layout.BoilerView, 1);
			}
			if (FileVersion >= 1.571f)
			{
				// An Int32 is skipped before the per-section case-7 blocks.
				tr.ReadInt32();
				foreach (T45Layout.Section section4 in Layout.Sections)
				{
					mReadLayoutData_Num2(7, section4, tr);
				}
			}
			if (FileVersion >= 1.572f)
			{
				foreach (T45Layout.Section section5 in Layout.Sections)
				{
					mReadLayoutData_Num2(8, section5, tr);
				}
			}
			if (FileVersion >= 1.573f)
			{
				tr.ReadInt16();
			}
		}
		catch
		{
		}
	}

	/// <summary>
	/// Reads defects nested by section, row and tube counts taken from the stream, not from Layout.
	/// Each record is read fully before it is appended, so a position missing from Layout throws
	/// inside the inner try and drops that defect while the reader stays aligned.
	/// </summary>
	private void mReadDefectData(BinaryReader tr)
	{
		int intValue = 0;
		float floatValue = 0f;
		char[] buffer = new char[256];
		int sectionCount = tr.ReadInt32();
		bool boolValue = true;
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					int defectCount = tr.ReadInt32();
					for (int l = 0; l < defectCount; l++)
					{
						T45Layout.Defect defect = new T45Layout.Defect();
						intValue = tr.ReadInt32();
						intValue = tr.ReadInt32();
						intValue = tr.ReadInt32();
						intValue = tr.ReadInt32();
						defect.Index = intValue;
						intValue = tr.ReadInt32();
						defect.id = intValue;
						tr.Read(buffer, 0, 256);
						defect.Zone = new string(buffer).Trim();
						intValue = tr.ReadInt32();
						defect.Row = intValue;
						intValue = tr.ReadInt32();
						defect.Col = intValue;
						floatValue = tr.ReadSingle();
						defect.Volts = floatValue;
						floatValue = tr.ReadSingle();
						defect.Deg = floatValue;
						floatValue = tr.ReadSingle();
						defect.Percent = floatValue;
						intValue = tr.ReadInt32();
						defect.Side = intValue;
						tr.Read(buffer, 0, 256);
						defect.code = new string(buffer).Trim();
						tr.Read(buffer, 0, 256);
						defect.Channel = new string(buffer).Trim();
						floatValue = tr.ReadSingle();
						// Location and Extent are stored as floats and turned into text with
						// float.ToString, which uses the current culture.
						defect.Location = floatValue.ToString();
						floatValue = tr.ReadSingle();
						defect.Extent = floatValue.ToString();
						tr.Read(buffer, 0, 256);
						defect.Comment = new string(buffer).Trim();
						tr.Read(buffer, 0, 256);
						defect.filename = new string(buffer).Trim();
						boolValue = tr.ReadInt16() != 0;
						defect.Visible = boolValue;
						try
						{
							Layout.Sections[i].Rows[j].Tubes[k].Defects.Add(defect);
						}
						catch
						{
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Overwrites Location on existing defects. Of each record's five header Int32s only the fourth
	/// is used: a 1-based position in the tube's Defects, so 1 selects Defects[0]. A value of 0, or
	/// one past the list end, throws, and nothing here catches it.
	/// </summary>
	private void mReadDefectData2(BinaryReader tr)
	{
		char[] buffer = new char[256];
		int sectionCount = tr.ReadInt32();
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					int defectCount = tr.ReadInt32();
					for (int l = 0; l < defectCount; l++)
					{
						_ = tr.ReadInt32();
						_ = tr.ReadInt32();
						_ = tr.ReadInt32();
						int defectIndex = tr.ReadInt32();
						_ = tr.ReadInt32();
						T45Layout.Defect defect = Layout.Sections[i].Rows[j].Tubes[k].Defects[defectIndex - 1];
						tr.Read(buffer, 0, 256);
						defect.Location = new string(buffer).Trim();
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces each addressed defect's Variables with the pairs that follow its header, using the
	/// same 1-based position as mReadDefectData2. Strings are built from exactly the stored length
	/// out of a 256-char buffer, so a length above 256 throws. Keys get the "Job Information."
	/// prefix; empty names are kept and duplicates keep the first entry.
	/// </summary>
	private void mReadDefectData3(BinaryReader tr)
	{
		char[] buffer = new char[256];
		int sectionCount = tr.ReadInt32();
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					int defectCount = tr.ReadInt32();
					for (int l = 0; l < defectCount; l++)
					{
						int intValue = tr.ReadInt32();
						intValue = tr.ReadInt32();
						intValue = tr.ReadInt32();
						intValue = tr.ReadInt32();
						int defectIndex = intValue;
						intValue = tr.ReadInt32();
						T45Layout.Defect defect = Layout.Sections[i].Rows[j].Tubes[k].Defects[defectIndex - 1];
						defect.Variables = new Dictionary<string, VARIABLEDATA>();
						int variableCount = tr.ReadInt32();
						for (int m = 0; m < variableCount; m++)
						{
							VARIABLEDATA variable = new VARIABLEDATA();
							intValue = tr.ReadInt32();
							tr.ReadInt32();
							tr.Read(buffer, 0, intValue);
							variable.Name = new string(buffer, 0, intValue).Trim();
							intValue = tr.ReadInt32();
							tr.ReadInt32();
							tr.Read(buffer, 0, intValue);
							variable.Value = new string(buffer, 0, intValue).Trim();
							variable.Index = m;
							variable.tableName = "Job Information";
							if (!defect.Variables.ContainsKey(variable.tableName + "." + variable.Name))
							{
								defect.Variables.Add(variable.tableName + "." + variable.Name, variable);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Stores each tube's stored 1-based defect position as a 0-based DefectIndex, e.g. 3 becomes 2
	/// and 0 becomes -1.
	/// </summary>
	private void mReadTubeData2(BinaryReader tr)
	{
		int sectionCount = tr.ReadInt32();
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					Layout.Sections[i].Rows[j].Tubes[k].DefectIndex = tr.ReadInt32() - 1;
				}
			}
		}
	}

	/// <summary>
	/// Reads two display labels per tube, kept untrimmed as full 256-char strings, then one
	/// 256-char Extent per defect already on that tube. That defect count comes from memory, not
	/// from the stream.
	/// </summary>
	private void mReadTubeData3(BinaryReader tr)
	{
		char[] buffer = new char[256];
		int sectionCount = tr.ReadInt32();
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					T45Layout.Tube tube = Layout.Sections[i].Rows[j].Tubes[k];
					tr.Read(buffer, 0, 256);
					tube.DisplayRowIndex = new string(buffer);
					tr.Read(buffer, 0, 256);
					tube.DisplayTubeIndex = new string(buffer);
					foreach (T45Layout.Defect defect in tube.Defects)
					{
						tr.Read(buffer, 0, 256);
						defect.Extent = new string(buffer).Trim();
					}
				}
			}
		}
	}

	/// <summary>
	/// Skips one Int32 for each defect already on each addressed tube.
	/// </summary>
	private void mReadTubeData4(BinaryReader tr)
	{
		int sectionCount = tr.ReadInt32();
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					foreach (T45Layout.Defect defect in Layout.Sections[i].Rows[j].Tubes[k].Defects)
					{
						_ = tr.ReadInt32();
					}
				}
			}
		}
	}

	/// <summary>
	/// Skips one Int32 per tube, with all counts taken from the stream.
	/// </summary>
	private void mReadTubeData5(BinaryReader tr)
	{
		int sectionCount = tr.ReadInt32();
		for (int i = 0; i < sectionCount; i++)
		{
			int rowCount = tr.ReadInt32();
			for (int j = 0; j < rowCount; j++)
			{
				int tubeCount = tr.ReadInt32();
				for (int k = 0; k < tubeCount; k++)
				{
					_ = tr.ReadInt32();
				}
			}
		}
	}

	/// <summary>
	/// Reads one numbered extension block for section l. Most cases only advance the reader; cases
	/// 3 to 6 fill section or tube fields, and case 16 reads a whole defect-variable hierarchy. Any
	/// number outside 0 to 17 reads nothing, so the stream must hold exactly the block the caller
	/// names.
	/// </summary>
	private void mReadLayoutData_Num2(int Index, T45Layout.Section l, BinaryReader tr)
	{
		char[] buffer = new char[256];
		int intValue = 0;
		bool boolValue = false;
		switch (Index)
		{
		case 0:
			boolValue = tr.ReadInt16() != 0;
			boolValue = tr.ReadInt16() != 0;
			boolValue = tr.ReadInt16() != 0;
			boolValue = tr.ReadInt16() != 0;
			break;
		case 1:
			tr.ReadSingle();
			tr.ReadSingle();
			tr.ReadSingle();
			tr.ReadSingle();
			break;
		case 2:
		{
			intValue = tr.ReadInt32();
			for (int k = 0; k < intValue; k++)
			{
				tr.ReadSingle();
			}
			break;
		}
		// Only the first flag is kept. Then each tube, in row order, supplies AssignedTubeIndex
		// followed by AssignedRowIndex.
		case 3:
		{
			boolValue = tr.ReadInt16() != 0;
			l.UseAssignedRowIndex = boolValue;
			boolValue = tr.ReadInt16() != 0;
			{
				foreach (T45Layout.Row row in l.Rows)
				{
					foreach (T45Layout.Tube tube in row.Tubes)
					{
						intValue = tr.ReadInt32();
						tube.AssignedTubeIndex = intValue;
						intValue = tr.ReadInt32();
						tube.AssignedRowIndex = intValue;
					}
				}
				break;
			}
		}
		case 4:
			mReadBoilerData(tr, l, 0);
			break;
		case 5:
			mReadBoilerRowData(tr, l);
			break;
		case 6:
			mReadBoilerData(tr, l, 1);
			break;
		case 7:
			boolValue = tr.ReadInt16() != 0;
			tr.ReadSingle();
			break;
		case 8:
			tr.ReadSingle();
			tr.ReadSingle();
			break;
		case 9:
			tr.Read(buffer, 0, 256);
			tr.Read(buffer, 0, 256);
			tr.Read(buffer, 0, 256);
			tr.Read(buffer, 0, 256);
			tr.Read(buffer, 0, 256);
			tr.Read(buffer, 0, 256);
			boolValue = tr.ReadInt16() != 0;
			break;
		case 11:
			break;
		case 12:
			boolValue = tr.ReadInt16() != 0;
			boolValue = tr.ReadInt16() != 0;
			break;
		case 13:
			boolValue = tr.ReadInt16() != 0;
			boolValue = tr.ReadInt16() != 0;
			break;
		case 14:
			tr.Read(buffer, 0, 256);
			break;
		case 15:
			tr.Read(buffer, 0, 256);
			break;
		case 16:
			mReadDefectData3(tr);
			break;
		// Cases 10 and 17 share the same single-Int16 layout.
		case 10:
		case 17:
			boolValue = tr.ReadInt16() != 0;
			break;
		}
	}

	/// <summary>
	/// Reads a standalone section record followed by extension blocks 0 through 17 in order.
	/// l.Layout must be set for bundle sections; blocks 4 and 6 write drum data into l, while block
	/// 16 fills defect variables on this.Layout, not on l.
	/// </summary>
	public void ReadLayoutFile_Num(BinaryReader tr, T45Layout.Section l, bool includeTubeData)
	{
		mReadLayoutData_Num(l, tr);
		for (int i = 0; i < 18; i++)
		{
			mReadLayoutData_Num2(i, l, tr);
		}
	}

	/// <summary>
	/// Reads one tube record; unlike ReadBinaryFile_Num, this lets exceptions reach the caller.
	/// </summary>
	public void ReadTubeFile_Num(BinaryReader tr, T45Layout.Tube t)
	{
		mReadTubeData_Num(t, tr);
	}

	public void ReadRowFile_Num(BinaryReader tr, T45Layout.Row r)
	{
		mReadRowData_Num(r, tr);
	}

	/// <summary>
	/// Reads one of two boiler records into a section: index 0 is eleven floats, an Int32 and two
	/// floats, and index 1 is eight floats. Any other index reads nothing.
	/// </summary>
	private void mReadBoilerData(BinaryReader tr, T45Layout.Section b, int index)
	{
		switch (index)
		{
		case 0:
			b.TopDrumDiameter = tr.ReadSingle();
			b.BottomDrumDiameter = tr.ReadSingle();
			b.DrumDistance = tr.ReadSingle();
			b.TopDrumLeftStartAngle = tr.ReadSingle();
			b.TopDrumRightStartAngle = tr.ReadSingle();
			b.TopDrumRightEndAngle = tr.ReadSingle();
			b.TopDrumLeftEndAngle = tr.ReadSingle();
			b.BottomDrumLeftEndAngle = tr.ReadSingle();
			b.BottomDrumRightEndAngle = tr.ReadSingle();
			b.BottomDrumRightStartAngle = tr.ReadSingle();
			b.BottomDrumLeftStartAngle = tr.ReadSingle();
			b.ViewOrientation = tr.ReadInt32();
			b.BottomDrumRowSpacing = tr.ReadSingle();
			b.TopDrumRowSpacing = tr.ReadSingle();
			break;
		case 1:
			b.BottomDrumLeftRowSpacing = tr.ReadSingle();
			b.TopDrumLeftRowSpacing = tr.ReadSingle();
			b.BottomDrumRightRowSpacing = tr.ReadSingle();
			b.TopDrumRightRowSpacing = tr.ReadSingle();
			b.BottomDrumLeftRowDist = tr.ReadSingle();
			b.TopDrumLeftRowDist = tr.ReadSingle();
			b.BottomDrumRightRowDist = tr.ReadSingle();
			b.TopDrumRightRowDist = tr.ReadSingle();
			break;
		}
	}

	/// <summary>
	/// Reads eleven floats per row of b but stores them in section-level fields, so each row
	/// overwrites the last and b keeps the final row's values; a section with no rows reads
	/// nothing.
	/// </summary>
	private void mReadBoilerRowData(BinaryReader tr, T45Layout.Section b)
	{
		foreach (T45Layout.Row row in b.Rows)
		{
			b.TopStubLength = tr.ReadSingle();
			b.TopStartAngle = tr.ReadSingle();
			b.TopBendRadius = tr.ReadSingle();
			b.TopAngleIncrement = tr.ReadSingle();
			b.BottomStubLength = tr.ReadSingle();
			b.BottomStartAngle = tr.ReadSingle();
			b.BottomBendRadius = tr.ReadSingle();
			b.BottomAngleIncrement = tr.ReadSingle();
			b.TubeStraightLength = tr.ReadSingle();
			b.TopBendLength = tr.ReadSingle();
			b.BottomBendLength = tr.ReadSingle();
		}
	}
}
