/*
 * Keeps a result table of counters and macros that sort inspected tubes into categories, counts
 * the tubes in each category, and hands those counts, percentages and derived values to reports,
 * tree views and drawing blocks. Settings live as custom properties on BaseProperties;
 * ApplyProperties copies them into fields. The Calculate overloads pick a tube set and an
 * inspection index, then call Calculate(tubes, inspectionIndex), which runs updateLegendCount only
 * when data, geometry or the report image is stale. updateLegendCount classifies each section's
 * defect table, works out each tube's classification and wall-loss details, and adds one to
 * BaseItems[classification].Item.Count, so a classification value is also a position in BaseItems.
 * State is saved through a binary layout: a base part, then version-tagged parts for each item,
 * read back in the same order they were written.
 */
using System;
using System.IO;
using System.Drawing;
using DevExpress.XtraSpreadsheet;
using DevExpress.Spreadsheet;
using System.Windows.Forms;
using System.Collections.Generic;
using WELRONEX.MetaDraw;
using RENREDOR.Plugins.TubePro.Classes;
using devDept.Eyeshot.Entities;
using RENREDOR.TubePro.Classes;
using RENREDOR.Plugins.TubePro.Classes.Geometry3D;
using RENREDOR.Classes.Objects.Static;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit;
using Section = RENREDOR.TubePro.Classes.Section;
using Globals = TubeProUI.Globals;


namespace GUI
{
	/// <summary>
	/// A chart source whose ordered BaseItems list holds the counter or macro entries. The position
	/// of each entry in the list is the classification value that tubes carry.
	/// </summary>
	public class Legend : ChartSource
	{
		/// <summary>
		/// When true, updateLegendCount keeps existing item counts and entity lists instead of
		/// zeroing them, so a new pass adds to the previous totals.
		/// </summary>
		public bool DoNotResetBaseItems = false;
		/// <summary>
		/// Cleared at the start of the Calculate overloads and set to true only inside
		/// updateLegendCount. Callers can read it to learn whether the last call actually
		/// recounted.
		/// </summary>
		public bool Recalculated = false;
		/// <summary>
		/// Set from the FILEVERSION property in ReadFromFile(BinaryReader). The file-name overload
		/// of ReadFromFile compares it against 1.5, 1.6 and 1.7 to decide which version-tagged
		/// sections to read.
		/// </summary>
		private double fileVersion = 0;
        /// <summary>
        /// Starts at -1, so the first Calculate(tubes, inspectionIndex) call with a real inspection
        /// index passes the change test even when nothing else has changed.
        /// </summary>
        private int lastInspectionIndex = -1;
        private TubeProUI.Project _project;
		public devDept.Eyeshot.EntityList Entities = new devDept.Eyeshot.EntityList();
		/// <summary>
		/// Hidden spreadsheet control whose document is used only as a formula evaluator for macro
		/// expressions in GetTubeCounterMacroValue.
		/// </summary>
		private SpreadsheetControl sc = new SpreadsheetControl();
		/// <summary>
		/// Holds the result of the most recent macro evaluation; it is overwritten on every call to
		/// GetTubeCounterMacroValue.
		/// </summary>
		private DevExpress.Spreadsheet.Functions.ParameterValue pv = new DevExpress.Spreadsheet.Functions.ParameterValue();
		public bool Vertical = false;
		
		/// <summary>
		/// Order matters: updateLegendCount uses a tube's classification as an index into this
		/// list, so removing or reordering entries changes which entry a classification counts
		/// toward.
		/// </summary>
		public List<BaseItem> BaseItems = new List<BaseItem>();
		public Font Font = new Font("Segoe UI", 9);
		
		public string DescriptionText = "DESC";
		public string SymbolText = "SYMBOL";
		public string QTYText = "QTY";
		/// <summary>
		/// Layout settings mirrored from the "Number of Rows" and "Column Width" properties by
		/// ApplyProperties, and written back into those properties by InitBaseProperties.
		/// </summary>
		public int NumRows = 5;
		public float ColumnWidth = 3;
		/// <summary>
		/// Number of tubes passed through updateLegendCount, reported for the LEGEND_TUBECOUNT
		/// family of names.
		/// </summary>
		private int _tubeCount = 0;
		/// <summary>
		/// Tubes with a classification of zero or more after U-bend pairing, reported for the
		/// LEGEND_INSPECTED family of names and used for the legend length-inspected values.
		/// </summary>
		private int _numInspected = 0;
		/// <summary>
		/// Backing value for ReportImageUpToDate; the getter ignores it while DataChanged is true.
		/// </summary>
		private bool _ReportImageUpToDate = false;
		/// <summary>
		/// Reported for the LEGEND_DEFECTS family of names and saved to the NUMDEFECTS property on
		/// write.
		/// </summary>
		private int _defectCount = 0;
		public bool DisplayCountedItemsOnly = false;
		/// <summary>
		/// Result table whose "DATA SOURCE" property takes precedence over this legend's own when
		/// Calculate picks its tube set. It is looked up by this legend's Name if not already set.
		/// </summary>
		public ResultTable ActiveResultTable = null;
		/// <summary>
		/// Makes Calculate(tubes, inspectionIndex) pass its change test even when neither the data
		/// nor the inspection index has changed.
		/// </summary>
		public bool ForceCalculations = false;
		/// <summary>
		/// Passed to SetSectionMaxTubeDefects for each section during updateLegendCount.
		/// </summary>
		public bool BypassEntityBaseProperties = false;
		public string StructureName = "TubePro5TubeSection";
        List<int> tubeClassifications = new List<int>();
        /// <summary>
        /// Filled by updateLegendCount only when the "Generate RTF Table" property is "Yes"; it
        /// holds the classified tubes that generateRtfTableString turns into table rows.
        /// </summary>
        public List<Tube> CalculatedTubes = new List<Tube>();



		/// <summary>
		/// Drops the project reference, disposes the evaluator control and clears entities. Any
		/// exception from these steps is swallowed, so base.Dispose always runs.
		/// </summary>
		public override void Dispose()
		{
			try
			{
				_project = null;
				this.sc.Dispose();
				this.Entities.Clear();
			}
			catch
			{
			}
			base.Dispose();
		}



		/// <summary>
		/// Builds a MetaDraw surface sized 1000 by 1000 with a framing rectangle and sets default
		/// fill, line and text attributes. CreateControl and CreateGraphics run first so that the
		/// later drawing calls have a handle to work on.
		/// </summary>
		public WELRONEX.MetaDraw.MetaDraw GetInitalizedMD()
		{
			WELRONEX.MetaDraw.MetaDraw md=new MetaDraw();
			md.CreateControl();
			md.CreateGraphics();
            // PicWidth is zeroed here and then set to 1000 further down, together with the other
            // size properties.
            md.PicWidth = 0;

			md.OrigHeight = 1000;
			md.OrigWidth = 1000;
			md.PicHeight = 1000;
			md.PicWidth = 1000;
			md.PicXSize = 1000;
			md.PicYSize = 1000;
			md.LineWidth = 1;
			md.TextStyle = WELRONEX.MetaDraw.TextStyle.TxtStyleArial;
			// The frame rectangle spans the whole 1000 by 1000 area; the fill and line settings
			// that follow apply to the current attribute set named by Current.
			md.AddObject(WELRONEX.MetaDraw.ObjectTypes.RectangleObject, 0, 0, 1000, 1000);
			md.FillStyle = WELRONEX.MetaDraw.FillStyle.Blank;
			md.FillColor = Color.White;
			md.LineStyle = WELRONEX.MetaDraw.LineStyle.LnStyleLongDash;
			md.Current = ObjHandle.CurrAttr;
			md.TextStyle = WELRONEX.MetaDraw.TextStyle.TxtStyleArial;
			md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.AlignLeft;
			md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.AlignTop;
			return md;
		}
        /// <summary>
        /// Stores the data source through the DataSource setter, which records only its name in the
        /// "Data Source" property rather than keeping the object.
        /// </summary>
        public Legend(TubeProUI.Project p, RENREDOR.Classes.Objects.DataSource ds)
        {
            _project = p;
            DataSource = ds;
        }
        /// <summary>
        /// Produces a copy by writing this legend to a temporary file and reading it into a new
        /// Legend that shares the same project and data source. Any failure in writing, reading or
        /// deleting returns null instead of a partial copy.
        /// </summary>
        public Legend Clone()
        {
            try
            {
                Legend c = new Legend(_project, DataSource);
                string tempFile = System.IO.Path.GetTempFileName();
                this.WriteToFile(tempFile);
                c.ReadFromFile(tempFile);
                System.IO.File.Delete(tempFile);
                return c;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Copies this legend's saved state into an existing instance through a temporary file and
        /// returns that instance, or null on any failure.
        /// </summary>
        public Legend Clone(Legend cloneTo)
        {
            try
            {
                Legend c = new Legend(_project, DataSource);
                string tempFile = System.IO.Path.GetTempFileName();
                this.WriteToFile(tempFile);
                // ReadFromFile replaces cloneTo.BaseItems wholesale, so entries it held before are
                // dropped rather than merged.
                cloneTo.ReadFromFile(tempFile);
                System.IO.File.Delete(tempFile);
                return cloneTo;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The getter is computed from the selected inspection and the layout geometry flag.
        /// Assigning a value only forwards it to the base class, so it does not change what this
        /// getter returns.
        /// </summary>
        public override bool DataChanged
        {
            get
            {
                // Inspection returns null when the index lookup fails; the resulting exception
                // propagates to the caller of this getter.
                return Inspection.DataChanged || _project.Layout.GeometryChanged;
            }
            set
            {
                base.DataChanged = value;
            }
        }
        /// <summary>
        /// Resolves the data source from the "DATA SOURCE" property. When the "Inspection" property
        /// is non-empty, it switches to the matching per-inspection source of the same section. If
        /// nothing resolves, it falls back to the first project source whose structure name equals
        /// the "DATA STRUCTURE" property. Any exception yields null.
        /// </summary>
        public RENREDOR.Classes.Objects.DataSource DataSource
        {
            get
            {
                try
                {
                    if (BaseProperties.CustomPropertyExists("DATA SOURCE"))
                    {
                        RENREDOR.Classes.Objects.DataSource ds;
                        ds = _project.DataSource(BaseProperties.CustomProperties["DATA SOURCE"].Value);

                        if (BaseProperties.CustomProperty("Inspection").Value != "[Active]" || BaseProperties.CustomProperty("Inspection").Value != "Active")
                        {
                            if (!string.IsNullOrEmpty(BaseProperties.CustomProperty("Inspection").Value))
                            {
                                int idx = _project.Layout.InspectionIndex(BaseProperties.CustomProperty("Inspection").Value);
                                if (ds != null)
                                {
                                    // Per-inspection sources are held by the section at the
                                    // inspection's index, so this swaps the named source for its
                                    // counterpart in the chosen inspection.
                                    ds = ds.Section.DataSources[idx];
                                }
                            }
                        }
                        if (ds == null)
                        {
                            string stName = BaseProperties.CustomProperties["DATA STRUCTURE"].Value;
                            foreach (RENREDOR.Classes.Objects.DataSource das in _project.DataSources)
                            {
                                if (das.dataStructure.Name == stName)
                                {
                                    return das;
                                }
                            }
                            //no data source has been assigned for a structure and a structure with the right name doesn't exist.
                            return null;
                        }
                        else
                        {
                            return ds;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                catch
                {
                    return null;
                }
            }
            // Only the name is stored. A null value is recorded as "[All on the page]", which the
            // Calculate overloads treat as "use the tubes that were passed in" or "use the whole
            // layout".
            set
            {
                if (value == null)
                {
                    BaseProperties.CustomProperty("Data Source").Value = "[All on the page]";
                }
                else
                {
                    BaseProperties.CustomProperty("Data Source").Value = value.Name;
                }
            }
        }

        /// <summary>
        /// Looks the structure up through the global project by the "DATA STRUCTURE" property and
        /// returns null when the property is missing or the lookup throws.
        /// </summary>
        public RENREDOR.Classes.Objects.DataStructure DataStructure
        {
            get
            {
                try
                {
                    return Globals.Project.DataStructure(BaseProperties.CustomProperties["DATA STRUCTURE"].Value);
                }
                catch
                {
                    return null;
                }
            }
            set
            {
                // A null value throws here, because only the name is kept.
                BaseProperties.CustomProperties["DATA STRUCTURE"].Value = value.Name;
            }

        }
        /// <summary>
        /// Picks the tubes by source name: empty or "[All Tubes In Project]" means every layout
        /// tube, and a known section name means that section's tubes. "[All on the page]" or an
        /// unknown name leaves the list empty, and then nothing is calculated.
        /// </summary>
        public void Calculate(string source, string inspectionName)
        {
            List<Tube> tubes = new List<Tube>();
            if (source == "[All Tubes In Project]" || string.IsNullOrEmpty(source) )
            {
                tubes = _project.Layout.GetAllTubes();
            }
            else if (!string.IsNullOrEmpty(source) && source != "[All on the page]" && _project.Section(source) != null)
            {
                tubes = _project.Section(source).GetAllTubes();
            }
            if (tubes.Count > 0)
            {
                // The inspection index is resolved through the first tube's layout, so all tubes
                // are assumed to share one layout.
                int inspectionIndex = tubes[0].Row.Section.Layout.InspectionIndex(inspectionName);
                Calculate(tubes, inspectionIndex);
            }
        }
        /// <summary>
        /// Uses the layout's active inspection unless the "Inspection" property is non-empty, in
        /// which case that name is resolved to an index. An empty list returns without calculating.
        /// </summary>
        public void Calculate(List<Tube> tubes)
        {
            Recalculated = false;
            if (tubes.Count > 0)
            {
                int inspectionIndex = tubes[0].Row.Section.Layout.ActiveInspectionIndex;
                if (BaseProperties.CustomProperty("Inspection").Value != "[Active]" || BaseProperties.CustomProperty("Inspection").Value != "Active")
                {
                    if (!string.IsNullOrEmpty(BaseProperties.CustomProperty("Inspection").Value))
                    {
                        string inspectionName = BaseProperties.CustomProperty("Inspection").Value;
                        inspectionIndex = tubes[0].Row.Section.Layout.InspectionIndex(inspectionName);
                    }
                }
                Calculate(tubes, inspectionIndex);
            }
        }
        /// <summary>
        /// An empty inspection name defers to the property-driven overload above; otherwise the
        /// index comes from the project layout's inspection of that name.
        /// </summary>
        public void Calculate(List<Tube> tubes, string inspectionName)
        {
            Recalculated = false;
            if (!string.IsNullOrEmpty(inspectionName))
            {
                int inspectionIndex = _project.Layout.Inspection(inspectionName).Index;
                Calculate(tubes, inspectionIndex);
            }
            else
            {
                Calculate(tubes);
            }
        }

        /// <summary>
        /// Central recalculation gate. It does work only when DataChanged or ForceCalculations is
        /// true, or when the inspection differs from the last one calculated. It may replace the
        /// passed tubes with the set named by the data-source property, then either zeroes all
        /// counts (no data source for that inspection) or recounts when any image or geometry flag
        /// shows stale output. All exceptions are swallowed.
        /// </summary>
        public void Calculate(List<Tube> tubes, int inspectionIndex)
		{
			try
			{
                if (DataChanged || ForceCalculations||(inspectionIndex!= lastInspectionIndex))
				{
                    // The index is recorded before any work, so a call that fails part-way still
                    // counts as done for this inspection and will not retry unless data changes or
                    // ForceCalculations is set.
                    lastInspectionIndex = inspectionIndex;
					string source = BaseProperties.CustomProperties["DATA SOURCE"].Value;
					Recalculated = false;
					if (ActiveResultTable != null)
					{
						source = ActiveResultTable.BaseProperties.CustomProperties["DATA SOURCE"].Value;
					}
					else
					{
						// A result table sharing this legend's name is adopted as
						// ActiveResultTable, so later calls skip the lookup.
						ResultTable rt = _project.ResultTable(this.Name);
						if (rt != null)
						{
							ActiveResultTable = rt;
							source = ActiveResultTable.BaseProperties.CustomProperties["DATA SOURCE"].Value;
						}
					}

					// Unlike the string-source overload, an empty or "[All on the page]" source
					// keeps the tubes the caller passed in.
					if (source == "[All Tubes In Project]")
					{
						tubes = _project.Layout.GetAllTubes();
					}
					else if (!string.IsNullOrEmpty(source) && source != "[All on the page]" && _project.Section(source) != null)
					{
						tubes = _project.Section(source).GetAllTubes();
					}

					if (tubes.Count > 0)
					{
                        // Indexing DataSources by inspection assumes the first tube's section has
                        // an entry for every inspection the layout knows about.
                        RENREDOR.Classes.Objects.DataSource ds = tubes[0].Row.Section.DataSources[inspectionIndex];
						if (ds == null)
						{
							foreach (BaseItem bi in BaseItems)
							{
								bi.Item.Count = 0;
								bi.Entities.Clear();
							}
							_tubeCount = 0;
							_numInspected = 0;
						}
						else if (ds.ReportImageWasUpdated || tubes[0].Row.Section.GeometryWasUpdated || !tubes[0].Row.Section.Layout.ReportImageUpToDate || !ReportImageUpToDate)
						{
							updateLegendCount(tubes, inspectionIndex);
							// Marking the image stale makes the next GeneratePageImages call
							// refresh its flags.
							ReportImageUpToDate = false;
						}
					}
				}
			}
			catch
			{
			}
		}

        /// <summary>
        /// Returns the named counter as a percentage of the layout tube count, or of the inspected
        /// count when the counter's return type is COUNTINSPECTED. Values below 1 keep two decimals
        /// and larger ones are rounded to a whole number; for example 3 of 400 gives "0.75" and 30
        /// of 200 gives "15". Zero, negative or non-numeric results give "0", and exceptions give
        /// an empty string.
        /// </summary>
        internal string GetTubeCounterPercent(string name)
        {
            try
            {
                double totalCount = HelperFunctions.sdbl(GetTubeCounterValue("TUBECOUNT"));
                RENREDOR.Classes.Objects.Counter c = GetCounter(name);
                if (c != null)
                {
                    if (c.ReturnType == RENREDOR.Classes.Objects.Counter.ReturnTypeConstants.COUNTINSPECTED)
                    {
                        totalCount = HelperFunctions.sdbl(GetTubeCounterValue("INSPECTED"));
                    }
                }
                else
                {
                    // For names that are not counters, the macro lookup result is not used, and
                    // the denominator stays the full tube count.
                    RENREDOR.Classes.Objects.Macro m = GetMacro(name);
                }
                double percent = HelperFunctions.sdbl(GetTubeCounterValue(name)) / totalCount * 100;
                if (percent > 0)
                {
                    if (percent < 1)
                    {
                        return percent.ToString("0.00");
                    }
                    else
                    {
                        return percent.ToString("0");
                    }
                }
                else
                {
                    return "0";
                }
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Same formatting as the overload above, but the caller chooses the denominator directly:
        /// the layout tube count, or the inspected-tube count when useInspected is true.
        /// </summary>
        internal string GetTubeCounterPercent(string name, bool useInspected)
        {
            try
            {
                double totalCount = 0;
                if (!useInspected)
                {
                    totalCount = HelperFunctions.sdbl(GetTubeCounterValue("TUBECOUNT"));
                }
                else
                {
                    totalCount = HelperFunctions.sdbl(GetTubeCounterValue("INSPECTED"));
                }

                double percent = HelperFunctions.sdbl(GetTubeCounterValue(name)) / totalCount * 100;
                if (percent > 0)
                {
                    if (percent < 1)
                    {
                        return percent.ToString("0.00");
                    }
                    else
                    {
                        return percent.ToString("0");
                    }
                }
                else
                {
                    return "0";
                }
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// Snapshot of item names and counts made by storeCurrentValues, for comparison in
        /// legendWasChanged.
        /// </summary>
        List<BaseItem> _currentItems = new List<BaseItem>();
        /// <summary>
        /// Copies only Index, Name and Count of each entry into new BaseItem objects, so later
        /// recounts of BaseItems do not alter the snapshot.
        /// </summary>
        private void storeCurrentValues()
        {
            _currentItems = new List<BaseItem>();
            foreach(BaseItem bi in BaseItems)
            {
                BaseItem nBi = new BaseItem();
                nBi.Item = new RENREDOR.Classes.Objects.BaseVariable();
                nBi.Index = bi.Index;
                nBi.Item.Count = bi.Item.Count;
                nBi.Item.Name = bi.Item.Name;
                _currentItems.Add(nBi);
            }
        }
        /// <summary>
        /// Compares counts position by position with the snapshot. If BaseItems has more entries
        /// than the snapshot, the index throws and the catch reports a change. Extra snapshot
        /// entries beyond BaseItems.Count are not examined.
        /// </summary>
        private bool legendWasChanged()
        {
            try
            {
                for (int i = 0; i < BaseItems.Count; i++)
                {
                    BaseItem currentBase = BaseItems[i];
                    BaseItem prevBase = _currentItems[i];
                    if (currentBase.Item.Count != prevBase.Item.Count)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return true;
            }
        }
		/// <summary>
		/// Classifies a single tube against the given source. The row dictionary of the section's
		/// own data source is refreshed first so the evaluator sees current defect rows.
		/// </summary>
		public void Calculate(Tube tube, RENREDOR.Classes.Objects.DataSource ds)
		{
            tube.Row.Section.DataSource.UpdateTubeRowDictionary();
			TubeEvaluator t = new TubeEvaluator(_project.CriticalDefectCodes, this, tube.Row.Section.DataSource.dataTable);
			tube.Classification = t.CategorizeTubeItem(tube,ds );

		}
		/// <summary>
		/// Recounts a data source's section only when this legend's image is stale and the source
		/// reports changed data; otherwise it does nothing.
		/// </summary>
		public void Calculate(RENREDOR.Classes.Objects.DataSource ds )
		{
			Recalculated = false;
			if (!ReportImageUpToDate)
			{
				if (ds.DataChanged)
				{
					List<Tube> tubes = ds.Section.GetAllTubes();
					Calculate(tubes);
				}
			}
		}

        /// <summary>
        /// Raw "Inspection" property text, for example "Active" by default or an inspection name.
        /// </summary>
        public string InspectionName
        {
            get
            {
                return (BaseProperties.CustomProperty("Inspection").Value);
            }
            set
            {
                BaseProperties.CustomProperty("Inspection").Value = value;
            }
        }
        /// <summary>
        /// Resolves a non-empty inspection name through the layout. An empty name returns the
        /// active inspection index, and so does any lookup exception.
        /// </summary>
        public int InspectionIndex
        {
            get
            {
                try
                {
                    if (InspectionName != "[Active]" || InspectionName != "Active")
                    {
                        if (!string.IsNullOrEmpty(InspectionName))
                        {
                            return _project.Layout.InspectionIndex(BaseProperties.CustomProperty("Inspection").Value);
                        }
                    }
                    return _project.Layout.ActiveInspectionIndex;
                }
                catch
                {
                    return _project.Layout.ActiveInspectionIndex;
                }
            }
        }
		/// <summary>
		/// Chooses the tubes from the "DATA SOURCE" property: a section name selects that section,
		/// while empty, "[All Tubes In Project]" or "[All on the page]" select the whole layout.
		/// Then it calculates with the property-driven inspection.
		/// </summary>
		public void Calculate()
		{
			Recalculated = false;
			string dss = BaseProperties.CustomProperties["DATA SOURCE"].Value;
			List<Tube> tubes;
			if (dss == "[All Tubes In Project]")
			{
				tubes = _project.Layout.GetAllTubes();
			}
			else if (!string.IsNullOrEmpty(dss))
			{
				if (dss != "[All on the page]")
				{
					// A section name that the project cannot find makes this line throw, and the
					// exception is not caught here.
					tubes = _project.Section(dss).GetAllTubes();
				}
				else
				{
					tubes = _project.Layout.GetAllTubes();
				}
			}
			else
			{
				tubes = _project.Layout.GetAllTubes();
			}
			Calculate(tubes);
		}

        /// <summary>
        /// Backed by the "NAME" custom property. Reading gives null and writing is ignored when
        /// that property does not exist.
        /// </summary>
        public override string Name
        {
            get
            {
                if (BaseProperties.CustomProperties.ContainsKey("NAME"))
                {
                    return BaseProperties.CustomProperties["NAME"].Value;
                }
                return null;
            }
            set
            {
                if (BaseProperties.CustomProperties.ContainsKey("NAME"))
                {
                    BaseProperties.CustomProperties["NAME"].Value = value;
                }
            }
        }
		/// <summary>
		/// Creates the fixed header properties, with the name numbered from the project's report
		/// counter (idxReport + 1, or "Default" without a project), then adds the editable settings
		/// through InitBaseProperties.
		/// </summary>
		public Legend(TubeProUI.Project owner)
		{
			_project = owner;
			BaseProperties.Owner = this;
			CustomProperty cp = BaseProperties.AddCustomProperty("TYPE", CustomProperty.PropertyType.Category);
			cp.Reserved = true;
			cp.Value = "Legend";
			cp.Caption = "Result Table";
			cp = BaseProperties.AddCustomProperty("Name", CustomProperty.PropertyType.Text);
			cp.Reserved = true;
			if (_project != null)
			{
				cp.Value = "Result Table #" + (_project.idxReport + 1);
			}
			else
			{
				cp.Value = "Default";
			}
			cp = BaseProperties.AddCustomProperty("Description", CustomProperty.PropertyType.Text);
			cp.Reserved = true;
			cp.Value = "";
			cp = BaseProperties.AddCustomProperty("Filename", CustomProperty.PropertyType.Text);
			cp.Reserved = true;
			cp.Hidden = true;
			StructureName = "TubePro5TubeSection";
			InitBaseProperties();

		}

		/// <summary>
		/// Adds the editable property groups: data binding, header texts, layout, font and counter
		/// options. Each is seeded from the current field values, so calling this after changing a
		/// field carries the change into the properties. The Index values set here position the
		/// data group among the properties.
		/// </summary>
		public void InitBaseProperties()
		{
			BaseProperties bp = BaseProperties;
			bp.Owner = this;
			CustomProperty cp = bp.AddCustomProperty("Data", CustomProperty.PropertyType.Category);
			cp.Reserved = true;
            cp.Index = 3;
            cp = bp.AddCustomProperty("Data Structure", CustomProperty.PropertyType.List);
			cp.Reserved = true;
            cp.Index = 4;
            // Reading DataSource here depends on properties that may not exist yet on a new
            // legend; its getter returns null in that case, leaving the structure value unset.
            if (DataSource != null)
			{
				cp.Value = DataSource.dataStructure.Name;
			}
            cp = bp.AddCustomProperty("Data Source", CustomProperty.PropertyType.List);
            cp.Reserved = true;
            cp.Index = 5;
            cp = bp.AddCustomProperty("Inspection", CustomProperty.PropertyType.List);
            cp.Reserved = true;
            cp.Index = 5;
            cp.Value = "Active";

			// Properties in this group are copied back into DescriptionText, SymbolText, QTYText
			// and DisplayCountedItemsOnly by ApplyProperties.
			cp = bp.AddCustomProperty("Header Text", CustomProperty.PropertyType.Category);
			cp.Reserved = true;
			cp = bp.AddCustomProperty("Description Text", CustomProperty.PropertyType.Text);
			cp.Reserved = true;
			cp.Value = DescriptionText;
			cp = bp.AddCustomProperty("Symbol Text", CustomProperty.PropertyType.Text);
			cp.Reserved = true;
			cp.Value = SymbolText;
			cp = bp.AddCustomProperty("Quantity Text", CustomProperty.PropertyType.Text);
			cp.Reserved = true;
			cp.Value = QTYText;
			cp = BaseProperties.AddCustomProperty("Show Counted Only?", "Display Counted Items Only?", CustomProperty.PropertyType.YesNo);
			cp.Reserved = true;
			cp.Value = "No";
			cp = bp.AddCustomProperty("Is Non-Classifying?", CustomProperty.PropertyType.YesNo);
			cp.Reserved = true;
			cp.Value = "No";


			cp = bp.AddCustomProperty("Layout", CustomProperty.PropertyType.Category);
			cp.Reserved = true;
			cp = bp.AddCustomProperty("Orientation", CustomProperty.PropertyType.List);
			cp.Reserved = true;
			cp.ListValues = "Vertical;Horizontal";
			// Stored as text; ApplyProperties turns it back into the Vertical flag by comparing it
			// with "Vertical".
			cp.Value = Vertical ? "Vertical" : "Horizontal";
			cp = bp.AddCustomProperty("Number of Rows", CustomProperty.PropertyType.Number);
			cp.Reserved = true;
			cp.Value = NumRows.ToString();
			cp = bp.AddCustomProperty("Column Width", CustomProperty.PropertyType.Number);
			cp.Reserved = true;
			cp.Value = ColumnWidth.ToString();

			cp = bp.AddCustomProperty("Font", CustomProperty.PropertyType.Category);
			cp.Reserved = true;
			cp = bp.AddCustomProperty("Font Name", CustomProperty.PropertyType.Font);
			cp.Reserved = true;
			cp.Value = Font.Name;
			cp = bp.AddCustomProperty("Font Size", CustomProperty.PropertyType.Number);
			cp.Reserved = true;
			cp.Value = cp.Font.Size.ToString();

            cp = bp.AddCustomProperty("Counter", CustomProperty.PropertyType.Category);
			cp.Reserved = true;
			// Defaults to "Yes" for new legends, whereas legends read from files that lack the
			// property get "No" in ReadFromFile.
			cp = BaseProperties.AddCustomProperty("Include % In Count", CustomProperty.PropertyType.YesNo);
			cp.Reserved = true;
			cp.Value = "Yes";
		}
		/// <summary>
		/// Does not draw anything itself: when the image is stale it marks the image as updated and
		/// current, and clears the data-changed flag of the base class. Exceptions are swallowed.
		/// </summary>
		public override void GeneratePageImages(bool skipGraphics = false)
		{
			try
			{
				if (!ReportImageUpToDate)
				{
                    ReportImageWasUpdated = true;
					ReportImageUpToDate = true;
					CurrentInMainReport = false;
					DataChanged = false;
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Always false while DataChanged is true, whatever was last assigned, so a data or
		/// geometry change forces a recount without anyone having to clear the flag.
		/// </summary>
		public override bool ReportImageUpToDate
		{
			get
			{
				if (DataChanged)
				{
					return false;
				}
				else
				{
					return _ReportImageUpToDate;
				}
			}
			set { _ReportImageUpToDate = value; }
		}
		/// <summary>
		/// Copies the property values into fields. An empty description is reset to "DESC" first.
		/// Number, width and font size are converted with Convert, so non-numeric text throws.
		/// Finally the image is marked stale so the change shows.
		/// </summary>
		public void ApplyProperties()
		{
			BaseProperties bp = BaseProperties;
			if (string.IsNullOrEmpty(bp.CustomProperty("Description Text").Value))
			{
				bp.CustomProperty("Description Text").Value="DESC";
			}
			DescriptionText = bp.CustomProperty("Description Text").Value;
			SymbolText = bp.CustomProperty("Symbol Text").Value;
			QTYText = bp.CustomProperty("Quantity Text").Value;

			Vertical = bp.CustomProperty("Orientation").Value == "Vertical";
			NumRows = Convert.ToInt32(bp.CustomProperty("Number of Rows").Value);
			ColumnWidth = Convert.ToSingle(bp.CustomProperty("Column Width").Value);
			Font = new Font(bp.CustomProperty("Font Name").Value, Convert.ToSingle(bp.CustomProperty("Font Size").Value));
			DisplayCountedItemsOnly = (bp.CustomProperty("Show Counted Only?").Value == "Yes");
			ReportImageUpToDate = false;
		}
		#region Calculation
		/// <summary>
		/// Number of entries not marked NonClassifying, or 0 if any entry has no Item.
		/// </summary>
		public int ClassifyingItemsCount
		{
			get
			{
				try
				{
					int n = 0;
					foreach (BaseItem b in BaseItems)
					{
						if (!b.Item.NonClassifying)
						{
							n++;
						}
					}
					return n;
				}
				catch
				{
					return 0;
				}
			}
		}
		#endregion
		#region File Methods
		/// <summary>
		/// Read data from a Legend object file
		/// </summary>
		/// <param name="fileName">Name of file to read from</param>
		public override void ReadFromFile(string fileName)
		{
			try
			{
				System.IO.BinaryReader file = new System.IO.BinaryReader(System.IO.File.Open(fileName, FileMode.Open));
				ReadFromFile(file);
				if (fileVersion >= 1.5)
				{
					ReadFromFile(file, 1.5);
				}
				if (fileVersion >= 1.6)
				{
					ReadFromFile(file, 1.6);
				}
				if (fileVersion >= 1.7)
				{
					ReadFromFile(file, 1.7);
				}
				file.Close();
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Write data to a Legend Object file
		/// </summary>
		/// <param name="fileName">Name of file to write to</param>
		public override void WriteToFile(string fileName)
		{
			try
			{
				System.IO.BinaryWriter file;
				if (System.IO.File.Exists(fileName))
				{
					System.IO.File.Delete(fileName);
				}
				file = new System.IO.BinaryWriter(System.IO.File.Open(fileName, System.IO.FileMode.CreateNew));
				WriteToFile(file);
				WriteToFile(file, 1.5);
				WriteToFile(file, 1.6);
				WriteToFile(file, 1.7);
				file.Close();
			}
			catch
			{
				throw;
			}
		}
		/// <summary>
		/// Each entry writes its own data for the given version, in list order; reading relies on
		/// BaseItems having the same entries in the same order.
		/// </summary>
		public override void WriteToFile(BinaryWriter file, double version)
		{
			foreach (BaseItem bi in BaseItems)
			{
				bi.Item.WriteToFile(file,version);
			}
		}
		/// <summary>
		/// Must run after the base read has rebuilt BaseItems, because it reads one block per
		/// existing entry.
		/// </summary>
		public override void ReadFromFile(BinaryReader file, double version)
		{
			foreach (BaseItem bi in BaseItems)
			{
				bi.Item.ReadFromFile(file,version);
			}
		}
		/// <summary>
		/// Records the current totals and file version 1.7 as hidden properties so they travel with
		/// the property block. Then it writes the properties, the base members, and for each entry
		/// its index, visibility, type code and item data. ReadFromFile(BinaryReader) reads these
		/// fields in the same order.
		/// </summary>
		public override void WriteToFile(System.IO.BinaryWriter file)
		{
			CustomProperty cp = BaseProperties.AddCustomProperty("TUBECOUNT", CustomProperty.PropertyType.Number);
			cp.Hidden = true;
			cp.Value = _tubeCount.ToString();
			cp = BaseProperties.AddCustomProperty("NUMINSPECTED", CustomProperty.PropertyType.Number);
			cp.Hidden = true;
			cp.Value = _numInspected.ToString();
			cp = BaseProperties.AddCustomProperty("NUMDEFECTS", CustomProperty.PropertyType.Number);
			cp.Hidden = true;
			cp.Value = _defectCount.ToString();
			cp = BaseProperties.AddCustomProperty("FILEVERSION", CustomProperty.PropertyType.Number);
			cp.Hidden = true;
			cp.DValue = 1.7;
			// The properties must be written before WriteBaseMembers and the entry count, matching
			// the read order in ReadFromFile(BinaryReader).
			BaseProperties.WriteToFile(file, false, false);
			WriteBaseMembers(file);
			int n = BaseItems.Count;
			file.Write(n);
			foreach (BaseItem bi in BaseItems)
			{
				file.Write(bi.Index);
				file.Write(bi.Visible);
				file.Write(Convert.ToInt32(bi.Item.BaseType));
				bi.Item.WriteToFile(file);
			}
		}
		/// <summary>
		/// Reads the property block, then adds any properties that older files lack and removes a
		/// few obsolete keys, none of which touches the stream. It then reads the base members and
		/// rebuilds BaseItems from the stored entries. Each counter or macro is passed through the
		/// project and stored as a duplicate owned by this legend. Finally the settings are applied
		/// and the image is marked stale.
		/// </summary>
		public override void ReadFromFile(BinaryReader file)
		{
			// The drawing surface is created here and disposed after the entries are read.
			MetaDraw md = GetInitalizedMD();
			BaseProperties.ReadFromFile(file);
			BaseProperties.CustomProperties["NAME"].Hidden = false;
			BaseProperties.CustomProperty("Data Source").Hidden = false;

			// The keys are checked in upper case, so the property dictionary is indexed by the
			// upper-cased caption. The missing property is placed at the index of "Quantity Text"
			// and the other properties are renumbered around it.
			if (!BaseProperties.CustomProperties.ContainsKey("Is Non-Classifying?".ToUpper()))
			{
				int ni = BaseProperties.CustomProperties["Quantity Text".ToUpper()].Index;
				CustomProperty cp = BaseProperties.AddCustomProperty("Is Non-Classifying?", CustomProperty.PropertyType.YesNo);
				cp.Reserved = true;
				cp.Index = ni;
				cp.Value = "No";
				BaseProperties.ReindexProperties(cp, false);
			}
            if (!BaseProperties.CustomProperties.ContainsKey("Inspection".ToUpper()))
            {
                CustomProperty cp = BaseProperties.AddCustomProperty("Inspection", CustomProperty.PropertyType.List);
                cp.Reserved = true;
                cp.Value = "Active";
                cp.Index = 5;
                BaseProperties.ReindexProperties(cp, false);
            }           
			if (!BaseProperties.CustomProperties.ContainsKey("Show Counted Only?".ToUpper()))
			{
				int ni = BaseProperties.CustomProperties["Quantity Text".ToUpper()].Index;
				CustomProperty cp = BaseProperties.AddCustomProperty("Show Counted Only?", "Display Counted Items Only?", CustomProperty.PropertyType.YesNo);
				cp.Reserved = true;
				cp.Value = "No";
				cp.Index = ni;
				BaseProperties.ReindexProperties(cp, false);
			}
			// A file without "Data Table" gets the RTF table options with default columns ZONE,
			// ROW, COL, CODE and PERCENT, which generateRtfTableString and getTubeProperty
			// understand.
			if (!BaseProperties.CustomProperties.ContainsKey("Data Table".ToUpper()))
			{
				CustomProperty cp = BaseProperties.AddCustomProperty("Data Table", CustomProperty.PropertyType.Category);
				cp.Reserved = true;
				BaseProperties.ReindexProperties(cp, false);
				cp = BaseProperties.AddCustomProperty("Generate RTF Table", CustomProperty.PropertyType.YesNo);
				cp.Reserved = true;
				cp.Value = "No";
				cp = BaseProperties.AddCustomProperty("Rtf Table Columns", CustomProperty.PropertyType.Text);
				cp.Reserved = true;
				cp.Value = "ZONE;ROW;COL;CODE;PERCENT";
			}
			if (!BaseProperties.CustomProperties.ContainsKey("Include % In Count".ToUpper()))
			{
				CustomProperty cp = BaseProperties.AddCustomProperty("Counter", CustomProperty.PropertyType.Category);
				cp.Reserved = true;
				cp = BaseProperties.AddCustomProperty("Include % In Count", "Include % In Count", CustomProperty.PropertyType.YesNo);
				cp.Reserved = true;
				cp.Value = "No";
			}
			if (BaseProperties.CustomProperties.ContainsKey("Is Non-Classifying".ToUpper()))
			{
				BaseProperties.CustomProperties.Remove("Is Non-Classifying".ToUpper());
			}
			if (BaseProperties.CustomProperties.ContainsKey("Display Counted Items Only?".ToUpper()))
			{
				BaseProperties.CustomProperties.Remove("Display Counted Items Only?".ToUpper());
			}
			// Base members must be read here, after the property block and before the entry count,
			// to mirror WriteToFile(BinaryWriter).
			ReadBaseMembers(file);
			if (BaseProperties.CustomProperties.ContainsKey("Percentage Text Color".ToUpper()))
			{
				BaseProperties.CustomProperties.Remove("Percentage Text Color".ToUpper());
			}
			// Sets the version that the file-name overload of ReadFromFile checks when deciding
			// which versioned sections follow.
			fileVersion = BaseProperties.CustomProperty("FILEVERSION").DValue;
			int i = file.ReadInt32();
			BaseItems = new List<BaseItem>();
			for (int n = 0; n < i; n++)
			{
				BaseItem bi = new BaseItem();
				// The stored index is read to keep the stream aligned, but each rebuilt entry gets
				// its position in the list as its index instead.
				bi.Index = file.ReadInt32();
				bi.Visible = file.ReadBoolean();
				RENREDOR.Classes.Objects.BaseVariable.BaseTypeEnum baseType = (RENREDOR.Classes.Objects.BaseVariable.BaseTypeEnum)file.ReadInt32();

				if (baseType == RENREDOR.Classes.Objects.BaseVariable.BaseTypeEnum.Counter)
				{
					RENREDOR.Classes.Objects.Counter c = new RENREDOR.Classes.Objects.Counter();
					c.ReadFromFile(file);
					// The counter read from the file is replaced by the object the project
					// returns, and the entry stores a duplicate of that object with its own
					// duplicated symbol.
					c = _project.AddCounter(c, false);
					BaseItem b = new BaseItem();
					b.Item = c.Duplicate;
					b.Item.Symbol = c.Symbol.Duplicate;
					b.Index = BaseItems.Count;
					b.Visible = bi.Visible;
					b.Item.Symbol.UpdateShape();
					b.Legend = this;
					b.Item.Owner = this;
					((RENREDOR.Classes.Objects.Counter)(b.Item)).BaseItem = b;
					BaseItems.Add(b);
					// The project is called again for the same counter, this time with true, after
					// the entry has been added.
					_project.AddCounter(c, true);
				}
				else if (baseType == RENREDOR.Classes.Objects.BaseVariable.BaseTypeEnum.Macro)
				{
					RENREDOR.Classes.Objects.Macro m = new RENREDOR.Classes.Objects.Macro();
					m.ReadFromFile(file);
					m = _project.AddMacro(m, false);
					BaseItem bim = new BaseItem();
					bim.Item = m.Duplicate;
					bim.Item.Symbol = m.Symbol.Duplicate;
					bim.Index = BaseItems.Count;
					bim.Visible = bi.Visible;
					bim.Item.Symbol.UpdateShape();
					bim.Legend = this;
					bim.Item.Owner = this;
					// Unlike the counter branch, the project's macro object also gets the
					// back-reference to the new entry, as well as its duplicate.
					m.BaseItem = bim;
					((RENREDOR.Classes.Objects.Macro)(bim.Item)).BaseItem = bim;
					BaseItems.Add(bim);
					_project.AddMacro(m, true);
				}
			}
			md.Dispose();
			// ApplyProperties and GeneratePageImages both change the image flag, so it is cleared
			// again at the end to force the next Calculate to recount.
			ReportImageUpToDate = false;
			ApplyProperties();
			GeneratePageImages(false);
			ReportImageUpToDate = false;
		}
		/// <summary>
		/// Gives every entry a fresh empty entity list and clears its single entity, so no drawing
		/// geometry stays from an earlier render. Exceptions are swallowed.
		/// </summary>
		public void ResetBaseItemEntities()
		{
			try
			{
				foreach (BaseItem bi in BaseItems)
				{
					bi.Entities=new devDept.Eyeshot.EntityList();
					bi.Entity = null;
				}
			}
			catch
			{

			}
		}
		/// <summary>
		/// Replaces the list; any classification still held by tubes now refers to positions that
		/// may not exist.
		/// </summary>
		public void ResetBaseItems()
		{
			BaseItems = new List<BaseItem>();
		}
		/// <summary>
		/// Appends a duplicate of the counter, with its own duplicated symbol, at the end of the
		/// list, so its index equals the new position. The original counter is pointed at the new
		/// entry through BaseItem. Failures are swallowed and nothing is added.
		/// </summary>
		public void AddCounter(RENREDOR.Classes.Objects.Counter c, bool visible)
		{
			try
			{
				BaseItem bi = new BaseItem();
				c.BaseItem = bi;
				bi.Item = c.Duplicate;
				bi.Item.Symbol = c.Symbol.Duplicate;
				bi.Index = BaseItems.Count;
				bi.Visible = visible;
				bi.Item.Symbol.UpdateShape();
				bi.Legend = this;
				bi.Item.Owner = this;
				((RENREDOR.Classes.Objects.Counter)(bi.Item)).BaseItem = bi;
				BaseItems.Add(bi);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Same as AddCounter for a macro, but returns the new entry, or null on failure.
		/// </summary>
		public BaseItem AddMacro(RENREDOR.Classes.Objects.Macro m, bool visible)
		{
			try
			{
				BaseItem bi = new BaseItem();
				m.BaseItem = bi;
				bi.Item = m.Duplicate;
				bi.Item.Symbol = m.Symbol.Duplicate;
				bi.Index = BaseItems.Count;
				bi.Visible = visible;
				bi.Item.Symbol.UpdateShape();
				bi.Legend = this;
				bi.Item.Owner = this;
				((RENREDOR.Classes.Objects.Macro)(bi.Item)).BaseItem = bi;
				BaseItems.Add(bi);


				return bi;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Removes the first entry whose Item is the same object as the given variable, compared by
		/// reference. The loop stops right after the removal, so the enumerator is not advanced on
		/// the changed list. Positions of later entries shift down, but their Index fields are left
		/// unchanged.
		/// </summary>
		public void RemoveBaseVariable(RENREDOR.Classes.Objects.BaseVariable bv)
		{
			try
			{
				foreach (BaseItem bi in BaseItems)
				{
					if (bi.Item == bv)
					{
						BaseItems.Remove(bi);
						break;
					}
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Case-insensitive name match that only returns entries whose Item is a Counter. Returns
		/// null when nothing matches or a name is null.
		/// </summary>
		public override RENREDOR.Classes.Objects.Counter GetCounter(string name)
		{
			try
			{
				foreach (BaseItem bi in BaseItems)
				{
					if (bi.Item.Name.ToUpper() == name.ToUpper() && bi.Item is RENREDOR.Classes.Objects.Counter)
						return (RENREDOR.Classes.Objects.Counter)bi.Item;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Case-insensitive name match on any entry. The result is cast to Macro, and a cast
		/// failure is caught and gives null.
		/// </summary>
		public override RENREDOR.Classes.Objects.Macro GetMacro(string name)
		{
			try
			{
				foreach (BaseItem bi in BaseItems)
				{
					if (bi.Item.Name.ToUpper() == name.ToUpper())
						return (RENREDOR.Classes.Objects.Macro)bi.Item;
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Both accessors delegate to GetTubeCounterValue, so reserved names, item names and macro
		/// expressions all resolve the same way.
		/// </summary>
		public override string GetCounterValue(string name, bool excludeMacros = false)
		{
			return GetTubeCounterValue(name, excludeMacros).ToString();
		}

		public override string GetMacroValue(string name)
		{
			return GetTubeCounterValue(name).ToString();
		}

        /// <summary>
        /// Maps a percent-style sample such as "1.00%" to the numeric format "0.00"; any other text
        /// is returned unchanged.
        /// </summary>
        private string getFormatString(string init)
        {
            try
            {
                switch (init)
                {
                    case "1%":
                        return "0";
                    case "1.0%":
                        return "0.0";
                    case "1.00%":
                        return "0.00";
                    case "1.000%":
                        return "0.000";
                    default:
                        return init;
                }
            }
            catch
            {
                return "G";
            }
        }
        /// <summary>
        /// Evaluates a macro expression. Splitting on brackets yields both names and the operators
        /// between them. Every token other than the macro's own name is looked up, but only tokens
        /// that appear in brackets get replaced. For example, "[CRACK]/[TUBECOUNT]*100" with CRACK
        /// 3 and TUBECOUNT 200 becomes "3/200*100" and evaluates to 1.5. Any failure returns "0".
        /// </summary>
        public string GetTubeCounterMacroValue(BaseItem bi)
        {
            try
            {
                string exp = bi.Item.Expression;
                string[] ors = exp.Split(new char[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string st in ors)
                {

                    // Skipping the macro's own name keeps a self-reference from recursing through
                    // GetCounterValue into this method.
                    if (st.ToUpper() != bi.Item.Name.ToUpper())
                    {
                        exp = exp.Replace("[" + st + "]", GetCounterValue(st));
                    }

                }
                // The spreadsheet engine evaluates the substituted text as a formula, so the
                // expression must use syntax it accepts once the names have been replaced by
                // numbers.
                pv = sc.Document.Evaluate(exp);
                if (bi.Item.BaseType == RENREDOR.Classes.Objects.BaseVariable.BaseTypeEnum.Macro)
                {
                    RENREDOR.Classes.Objects.Macro m = (RENREDOR.Classes.Objects.Macro)bi.Item;
                    if (m.FormatString != null)
                    {
                        // Any format string other than this sentinel is applied through
                        // Parsing.FormatNumber; the sentinel and null both return the raw numeric
                        // value.
                        if (m.FormatString != "(No Formatting")
                        {
                            Parsing par = new Parsing();
                            return par.FormatNumber(m.FormatString, pv.NumericValue.ToString());
                        }
                        else
                        {
                            return pv.NumericValue.ToString();
                        }
                    }
                    else
                    {
                        return pv.NumericValue.ToString();
                    }
                }
                else
                {
                    return pv.NumericValue.ToString();
                }
            }
            catch
            {
                return 0.ToString();
            }
        }
        /// <summary>
        /// Names, compared case-insensitively, that GetTubeCounterValue treats as built-in totals.
        /// AddTreeNodes uses this check to leave such entries out when excludeCalc is true.
        /// </summary>
        public bool IsReservedItem(string name)
        {
            string iname = name.ToUpper();
            switch (iname)
            {
                case "LEGENDTUBECOUNT":
                case "LEGENDTOTAL":
                case "LEGENDCOUNT":
                case "LEGEND_TUBECOUNT":
                case "LEGEND_TOTAL":
                case "LEGEND_COUNT":
                case "NO. TUBES":
                case "NUMTUBES":
                case "TUBECOUNT":
                case "TUBE COUNT":
                case "TOTAL":
                case "COUNT":
                case "TOTALTESTED":
                case "NUMBERINSPECTED":
                case "NUMBER INSPECTED":
                case "NUMINSPECTED":
                case "NUM INSPECTED":
                case "NUMINSP":
                case "NUM INSP":
                case "INSPECTED":
                case "NO. INSPECTED":
                case "LENGTH INSPECTED":
                case "LENGTH_INSPECTED":
                case "LENGTHINSPECTED":
                case "INSPECTEDLENGTH":
                case "INSPECTED LENGTH":
                case "INSPECTED_LENGTH":
                case "NUMDEFECTS":
                case "DEFECTCOUNT":
                case "TOTALDEFECTS":
                case "NUM_DEFECTS":
                case "DEFECT_COUNT":
                case "TOTAL_DEFECTS":
                case "LEGEND_NUMDEFECTS":
                case "LEGEND_DEFECTCOUNT":
                case "LEGEND_DEFECT_COUNT":
                case "LEGEND_DEFECTS":
                case "LEGENDLENGTHINSPECTED":
                case "LEGEND_LENGTH_INSPECTED":
                case "LEGEND_NUMBERINSPECTED":
                case "LEGEND_NUMINSP":
                case "LEGEND_INSPECTED":
                case "LEGENDINSPECTED":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Inspection at InspectionIndex in the layout, or null when that index is out of range or
        /// the lookup fails.
        /// </summary>
        public TubeProUI.DataSources.Inspection Inspection
        {
            get
            {
                try
                {
                    return _project.Layout.Inspections[InspectionIndex];
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Resolves a name to a display string. Built-in aliases, compared in upper case, give
        /// legend totals, layout totals, inspected counts, inspected lengths or defect counts. Any
        /// other name is matched exactly against entry names or captions. A matched macro with
        /// bracketed terms is evaluated unless excludeMacros is true; otherwise the expression with
        /// its brackets removed is checked against a second alias list, and the entry's own Count
        /// is the last fallback. Names with no match, and any exception, give "0".
        /// </summary>
        public string GetTubeCounterValue(string counterName, bool excludeMacros = false)
        {
            try
            {
                string cname = counterName.ToUpper();
                switch (cname)
                {
                    case "LEGENDTUBECOUNT":
                    case "LEGENDTOTAL":
                    case "LEGENDCOUNT":
                    case "LEGEND_TUBECOUNT":
                    case "LEGEND_TOTAL":
                    case "LEGEND_COUNT":
                        return _tubeCount.ToString();
                    case "LEGEND_NUMBERINSPECTED":
                    case "LEGEND_NUMINSP":
                    case "LEGEND_INSPECTED":
                    case "LEGENDINSPECTED":
                        return _numInspected.ToString();
                    case "NO. TUBES":
                    case "NUMTUBES":
                    case "TUBECOUNT":
                    case "TOTAL":
                    case "COUNT":
                    case "TUBE_COUNT":
                    case "TUBE COUNT":
                        // Layout totals cover the whole project, unlike the LEGEND_ names above,
                        // which report only the tubes this legend counted.
                        return _project.Layout.TubeCount.ToString();
                    case "TOTALTESTED":
                    case "NUMBERINSPECTED":
                    case "NUMBER INSPECTED":
                    case "NUMBER_INSPECTED":
                    case "NUMINSPECTED":
                    case "NUMINSP":
                    case "INSPECTED":
                    case "NO. INSPECTED":
                        return _project.Layout.Inspections[InspectionIndex].NumInspectedTubes.ToString();
                    case "LENGTH INSPECTED":
                    case "LENGTH_INSPECTED":
                    case "LENGTHINSPECTED":
                    case "INSPECTEDLENGTH":
                    case "INSPECTED LENGTH":
                    case "INSPECTED_LENGTH":
                        if (_project.Layout.Sections.Count > 0)
                        {
                            if (TubeProUI.Program.IsFull55Version)
                            {
                                if (InspectionIndex <= _project.Layout.Inspections.Count - 1)
                                {
                                    if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.English)
                                    {
                                        // Length is the number of inspected tubes with defects
                                        // times the first section's tube length, scaled by a fixed
                                        // factor chosen by the unit set, and shown with one to
                                        // three decimals. Other sections' tube lengths are not
                                        // used.
                                        double l = _project.Layout.Inspections[InspectionIndex].NumInspectedTubesWithDefects * _project.Layout.Sections[0].TubeLength * 0.00001578;
                                        return l.ToString("#0.0##");
                                    }
                                    else
                                    {
                                        double l = _project.Layout.Inspections[InspectionIndex].NumInspectedTubesWithDefects * _project.Layout.Sections[0].TubeLength * 0.000001;
                                        return l.ToString("#0.0##");

                                    }
                                }
                                else
                                {
                                    return 0.ToString();
                                }
                            }
                            else
                            {
                                return 0.ToString();
                            }
                        }
                        else
                        {
                            return 0.ToString();
                        }
                    case "NUMDEFECTS":
                    case "DEFECTCOUNT":
                    case "TOTALDEFECTS":
                    case "NUM_DEFECTS":
                    case "DEFECT_COUNT":
                    case "TOTAL_DEFECTS":
                        int n = 0;
                        // Counts every row of every section's defect table, regardless of
                        // inspection or classification.
                        foreach (Section sec in _project.Layout.Sections)
                        {
                            n = n + sec.DataSource.dataTable.Rows.Count;
                        }
                        return n.ToString();
                    case "LEGEND_NUMDEFECTS":
                    case "LEGEND_DEFECTCOUNT":
                    case "LEGEND_DEFECT_COUNT":
                    case "LEGEND_DEFECTS":
                        return _defectCount.ToString();
                    case "LEGENDLENGTHINSPECTED":
                    case "LEGEND_LENGTH_INSPECTED":
                        if (_project.Layout.Sections.Count > 0)
                        {
                            if (InspectionIndex <= _project.Layout.Inspections.Count - 1)
                            {
                                if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.English)
                                {
                                    // Same length formula as above, but using the tubes this
                                    // legend counted as inspected.
                                    double l = _numInspected * _project.Layout.Sections[0].TubeLength * 0.00001578;
                                    return l.ToString("#0.0##");
                                }
                                else
                                {
                                    double l = _numInspected * _project.Layout.Sections[0].TubeLength * 0.000001;
                                    return l.ToString("#0.0##");

                                }
                            }
                            else
                            {
                                return 0.ToString();
                            }
                        }
                        else
                        {
                            return 0.ToString();
                        }
                    default:
                        // This branch matches Name or Caption case-sensitively, unlike the
                        // upper-cased aliases above.
                        foreach (BaseItem bi in BaseItems)
                        {
                            if (bi.Item.Name == counterName || bi.Item.Caption == counterName)
                            {
                                // Only macros whose expression contains a bracket are evaluated;
                                // counters and plain-text macros fall through to the alias check
                                // and then to Count.
                                if (!excludeMacros && bi.Item.Expression.Contains("[") && bi.Item.BaseType == RENREDOR.Classes.Objects.BaseVariable.BaseTypeEnum.Macro)
                                {
                                    return GetTubeCounterMacroValue(bi);
                                }
                                else
                                {
                                    // A single bracketed alias such as "[TUBECOUNT]" becomes
                                    // "TUBECOUNT" and is answered from the built-in totals instead
                                    // of from Count.
                                    string val = bi.Item.Expression.Replace("[", "").Replace("]", "");
                                    switch (val)
                                    {
                                        case "LEGENDTUBECOUNT":
                                        case "LEGENDTOTAL":
                                        case "LEGENDCOUNT":
                                        case "LEGEND_TUBECOUNT":
                                        case "LEGEND_TOTAL":
                                        case "LEGEND_COUNT":
                                            return _tubeCount.ToString();
                                        case "LEGEND_NUMBERINSPECTED":
                                        case "LEGEND_NUMINSP":
                                        case "LEGEND_INSPECTED":
                                        case "LEGENDINSPECTED":
                                        case "LEGENDNUMINSP":
                                            return _numInspected.ToString();
                                        case "TUBECOUNT":
                                        case "TUBE_COUNT":
                                        case "TOTAL":
                                        case "COUNT":
                                            return _project.Layout.TubeCount.ToString();
                                        case "NUMBERINSPECTED":
                                        case "NUMINSP":
                                        case "NUMBER_INSPECTED":
                                        case "INSPECTED":
                                        case "TOTAL_TESTED":
                                        case "TOTAL_TUBES_TESTED":
                                        case "TOTAL_NUM_TESTED":
                                        case "TOTAL_NUMBER_TESTED":
                                        case "TOTAL INSPECTED":
                                        case "TOTAL_INSPECTED":
                                            if (InspectionIndex <= _project.Layout.Inspections.Count - 1)
                                            {
                                                return _project.Layout.Inspections[InspectionIndex].NumInspectedTubes.ToString();
                                            }
                                            else
                                            {
                                                return 0.ToString();
                                            }
                                        case "LEGENDLENGTHINSPECTED":
                                        case "LEGEND_LENGTH_INSPECTED":
                                            if (InspectionIndex <= _project.Layout.Inspections.Count - 1)
                                            {
                                                if (_project.Layout.UnitSet == TubeLayout.UnitSetEnum.English)
                                                {
                                                    // Unlike the top-level legend-length case, this one
                                                    // does not check for an empty section list, so a
                                                    // layout with no sections throws here and the catch
                                                    // returns "0".
                                                    double l = _numInspected * _project.Layout.Sections[0].TubeLength * 0.00001578;
                                                    return l.ToString("#0.0##");
                                                }
                                                else
                                                {

                                                    double l = _numInspected * _project.Layout.Sections[0].TubeLength * 0.000001;
                                                    return l.ToString("#0.0##");

                                                }
                                            }
                                            else
                                            {
                                                return 0.ToString();
                                            }
                                        case "NUMDEFECTS":
                                        case "DEFECTCOUNT":
                                        case "DEFECT_COUNT":
                                        case "TOTALDEFECTS":
                                        case "TOTAL_DEFECTS":
                                            int defectTotal = 0;
                                            foreach (Section sec in _project.Layout.Sections)
                                            {
                                                defectTotal = defectTotal + sec.DataSource.dataTable.Rows.Count;
                                            }
                                            return defectTotal.ToString();
                                        case "LEGENDNUMDEFECTS":
                                        case "LEGENDDEFECTCOUNT":
                                        case "LEGENDDEFECTS":
                                        case "LEGEND_NUMDEFECTS":
                                        case "LEGEND_DEFECT COUNT":
                                        case "LEGEND_DEFECTS":
                                            return _defectCount.ToString();
                                        default:
                                            // Plain counters return the Count that
                                            // updateLegendCount accumulated.
                                            return bi.Item.Count.ToString();
                                    }
                                }
                            }
                        }
                        return 0.ToString();

                }
            }
            catch
            {
                return 0.ToString();
            }
        }

        /// <summary>
        /// For each entry, registers two empty viewport blocks named from LegalPdfName and the
        /// entry index, with suffixes "3d" and "3dr". Any old block of the same name is removed
        /// first so the add does not collide. Removal failures, such as a missing block, are
        /// ignored.
        /// </summary>
        internal void CreateItemBlockReferences3D(TubeProUI.TubeEditorViewport vpt)
        {
            try
            {

                foreach (BaseItem bi in this.BaseItems)
                {
                    string blockName = LegalPdfName + "!" + bi.Index + "!3d";
                    try
                    {
                        vpt.Blocks.Remove(blockName);
                    }
                    catch
                    {
                    }

                    bi.Block3D = new devDept.Eyeshot.Block(blockName);
                    vpt.Blocks.Add(bi.Block3D);

                    blockName = LegalPdfName + "!" + bi.Index + "!3dr";
                    try
                    {
                        vpt.Blocks.Remove(blockName);
                    }
                    catch
                    {
                    }
                    bi.Block3DR = new devDept.Eyeshot.Block(blockName);
                    vpt.Blocks.Add(bi.Block3DR);
                }                

            }
            catch
            {
            }
        }

        /// <summary>
        /// Name with spaces, brackets, punctuation and other listed symbols replaced by
        /// underscores. For example, "Result Table #1" becomes "Result_Table__1".
        /// </summary>
        public string LegalPdfName
        {
            get
            {
                string legalName = Regex.Replace(Name, @"[\[\]\\\^\$\.\ \|\?\*\+\(\)\{\}%,;><!@#&\-\+/]", "_");// This trick works for special characters names
                return legalName;
            }
        }

        /// <summary>
        /// Zeroes every entry's count and clears its entity list without touching tube data or
        /// totals; exceptions are swallowed.
        /// </summary>
        public void ResetCounts()
        {
            try
            {
                foreach (BaseItem bi in BaseItems)
                {
                    bi.Item.Count = 0;
                    bi.Entities.Clear();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recount pass. It refreshes each section's data view once, classifies each section table,
        /// and copies the defect rows of every tube into Defect objects. A tube's classification
        /// becomes the highest value in its rows. It then counts one tube per classification,
        /// except that tubes paired by a U-bend in a flagged section are counted once for the pair.
        /// It requires a non-empty tube list and classifications that are valid positions in
        /// BaseItems. Exceptions stop the pass silently.
        /// </summary>
        private void updateLegendCount(List<Tube> tubes, int inspectionIndex)
        {
            try
            {
                Recalculated = true;

                foreach (Tube t in tubes)
                {
                    // Every tube is tied to the legend's configured inspection, even when the
                    // inspectionIndex argument came from somewhere else.
                    t.InspectionIndex = this.InspectionIndex;
                }
                if (!DoNotResetBaseItems)
                {
                    foreach (BaseItem bi in BaseItems)
                    {
                        bi.Item.Count = 0;
                        bi.Entities.Clear();
                    }
                }
                List<string> ds = new List<string>();
                // The name list makes sure each section's view is refreshed and classified only
                // once, however many of its tubes are in the list.
                foreach (Tube t in tubes)
                {
                    if (!ds.Contains(t.Row.Section.Name))
                    {
                        ds.Add(t.Row.Section.Name);
                        t.Row.Section.DataSources[inspectionIndex].UpdateDataView();
                    }
                    // Resetting to -1 lets the comparison below raise each tube's classification
                    // to the highest value in its rows.
                    t.Classification = -1;
                    t.Inspected = false;
                }
                _tubeCount = 0;
                _numInspected = 0;
                Section s = tubes[0].Row.Section;

                // One evaluator is built from the first tube's section table and reused for all
                // sections; each section's own source is passed to the classification call.
                TubeEvaluator te = new TubeEvaluator(_project.CriticalDefectCodes, this, s.DataSource.dataTable);
                foreach (string st in ds)
                {
                    RENREDOR.Classes.Objects.DataSource dSource=_project.Layout.Section(st).DataSources[inspectionIndex];
                    te.ClassifyTubeSectionTable(this,  _project.Layout.Section(st), dSource);
                    // The column is looked up by the name "colClassification" but hidden by the
                    // caption "Classification", so both must exist on the first grid view.
                    if (dSource.GridViews[0].Columns.ColumnByName("colClassification") != null)
                    {
                        dSource.GridViews[0].Columns["Classification"].Visible = false;
                    }
                    te.SetSectionMaxTubeDefects(_project.Layout.Section(st), dSource, BypassEntityBaseProperties);
                }
                foreach (Tube t in tubes)
                {
                    List<System.Data.DataRow> wrs = null;
                    // Defect rows are keyed by different tube coordinates depending on how the
                    // section numbers its rows: plain row and tube index, the column-based pair,
                    // or assigned indexes.
                    switch (t.Row.Section.RowDirection)
                    {
                        case Section.DirectionEnum.Horizontal:
                        case Section.DirectionEnum.ByDirection:
                            wrs = t.Row.Section.DataSources[inspectionIndex].GetTubeDefects(t.RowIndex, t.TubeIndex);
                            break;
                        case Section.DirectionEnum.Vertical:
                            wrs = t.Row.Section.DataSources[inspectionIndex].GetTubeDefects(t.ColRowIndex, t.ColTubeIndex);
                            break;
                        case Section.DirectionEnum.Assigned:
                        case Section.DirectionEnum.Grid:
                            wrs = t.Row.Section.DataSources[inspectionIndex].GetTubeDefects(t.AssignedRowIndex, t.AssignedTubeIndex);
                            break;
                    }
                    // Position of the row within this tube's defect list, not within the data
                    // table.
                    int dataRowIndex = 0;
                    t.Defects = new List<Tube.Defect>();
                    if (wrs.Count > 0)
                    {
                        foreach (System.Data.DataRow wr in wrs)
                        {
                            Tube.Defect def = new Tube.Defect();
                            def.DataRowIndex = dataRowIndex;
                            try
                            {
                                if (wr["Classification"] != System.DBNull.Value)
                                {
                                    def.LegendCategory = Convert.ToInt32(wr["Classification"]);
                                }
                                else
                                {
                                    def.LegendCategory = -1;
                                }
                                // A landmark turns the row location into an offset from that
                                // support's 3D location: added when testing from the front,
                                // subtracted otherwise. For example, a support at 500 and a
                                // location of 20 gives 520 from the front and 480 from the far
                                // end.
                                if (wr.Table.Columns.Contains("Landmark"))
                                {
                                    if (!string.IsNullOrEmpty(wr["Landmark"].ToString()))
                                    {
                                        double landmarkLocation = t.Row.Section.Layout.Component.Shell.SupportLocation3D(wr["Landmark"].ToString());
                                        if (t.Row.Section.Layout.Component.TestFrom == TubingComponent.FromEnum.Front)
                                        {
                                            def.Location = HelperFunctions.sdbl(wr["Location"].ToString()) + landmarkLocation;
                                        }
                                        else
                                        {
                                            def.Location = landmarkLocation - HelperFunctions.sdbl(wr["Location"].ToString());
                                        }
                                    }
                                    else
                                    {
                                        if (t.Row.Section.Layout.Component.TestFrom == TubingComponent.FromEnum.Front)
                                        {
                                            def.Location = te.DefectLocation(wr["Location"].ToString());
                                        }
                                        else
                                        {
                                            def.Location = t.Row.Section.Layout.Component.TubeLength - te.DefectLocation(wr["Location"].ToString());//  testing from the far end, measure back from the tube length
                                        }
                                    }
                                }
                                else
                                {
                                    if (t.Row.Section.Layout.Component.TestFrom == TubingComponent.FromEnum.Front)
                                    {
                                        def.Location = te.DefectLocation(wr["Location"].ToString());
                                    }
                                    else
                                    {
                                        def.Location = t.Row.Section.Layout.Component.TubeLength - te.DefectLocation(wr["Location"].ToString());//  testing from the far end, measure back from the tube length
                                    }
                                }
                                // Failures in the location or length parsing are swallowed, so the
                                // defect is still added with whatever fields were set.
                                def.Length = te.DefectLength(wr["Location"].ToString(), wr["Extent"].ToString());
                            }
                            catch
                            {
                            }
                            t.Defects.Add(def);
                            def.Tube = t;
                            // Only a row that raises the classification updates the tube's wall
                            // loss, percent, side and code, so those values come from the
                            // highest-classified row. With classifications 1, 3 and 2, the details
                            // come from the row with 3.
                            if (wr["Classification"] != System.DBNull.Value && Convert.ToInt32(wr["Classification"]) > t.Classification)
                            {
                                t.Classification = Convert.ToInt32(wr["Classification"]);
                                if (wr["Actual Wall Loss"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wr["Actual Wall Loss"].ToString()))
                                    {
                                        t.ThicknessWallLoss = Convert.ToDouble(wr["Actual Wall Loss"]);
                                    }
                                }
                                else
                                {
                                    t.ThicknessWallLoss = 0;
                                }
                                if (wr["Percent"] != System.DBNull.Value)
                                {
                                    t.PercentWallLoss = Convert.ToDouble(wr["Percent"]);
                                }
                                else
                                {
                                    t.PercentWallLoss = 0;
                                }
                                // Side is coded 1 for "ID", 2 for "OD" and 0 for anything else or
                                // missing.
                                t.Side = 0;
                                if (wr["Side"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wr["Side"].ToString()))
                                    {
                                        if (wr["Side"].ToString() == "ID")
                                        {
                                            t.Side = 1;
                                        }
                                        else if (wr["Side"].ToString() == "OD")
                                        {
                                            t.Side = 2;
                                        }
                                        else
                                        {
                                            t.Side = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    t.Side = 0;
                                }
                                if (wr["Code"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wr["Code"].ToString()))
                                    {
                                        t.Code = wr["Code"].ToString();
                                    }
                                }
                                else
                                {
                                    t.Code = null;
                                }
                            }
                            dataRowIndex++;
                        }
                        // This first inspected count is reset to zero after the loop and rebuilt
                        // in the pairing pass, so that pass sets the final value.
                        if (t.Classification > -1)
                        {
                            if (!BaseItems[t.Classification].Item.NonClassifying)
                            {
                                _numInspected++;
                            }
                        }
                        else// tubes in the spreadsheet would be -1 we need to give them a thickness if any found
                        {
                            // Tubes whose rows all lack a classification still get their wall
                            // loss, percent, side and code from the first row.
                            if (wrs.Count > 0)
                            {
                                if (wrs[0]["Actual Wall Loss"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wrs[0]["Actual Wall Loss"].ToString()))
                                    {
                                        t.ThicknessWallLoss = System.Convert.ToDouble(wrs[0]["Actual Wall Loss"]);
                                    }
                                }
                                else
                                {
                                    t.ThicknessWallLoss = 0;
                                }
                                if (wrs[0]["Percent"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wrs[0]["Percent"].ToString()))
                                    {
                                        t.PercentWallLoss = Convert.ToDouble(wrs[0]["Percent"]);
                                    }
                                }
                                else
                                {
                                    t.PercentWallLoss = 0;
                                }
                                if (wrs[0]["Side"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wrs[0]["Side"].ToString()))
                                    {
                                        if (wrs[0]["Side"].ToString() == "ID")
                                        {
                                            t.Side = 1;
                                        }
                                        else if (wrs[0]["Side"].ToString() == "OD")
                                        {
                                            t.Side = 2;
                                        }
                                        else
                                        {
                                            t.Side = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    t.Side = 0;
                                }
                                if (wrs[0]["Code"] != System.DBNull.Value)
                                {
                                    if (!string.IsNullOrEmpty(wrs[0]["Code"].ToString()))
                                    {
                                        t.Code = wrs[0]["Code"].ToString();
                                    }
                                }
                                else
                                {
                                    t.Code = null;
                                }
                            }
                        }
                    }
                    // Every tube in the list is counted, whether or not it has defect rows.
                    _tubeCount++;
                }
                // A section takes part in U-bend pairing only when "Match U-Tube Defects" is
                // "Yes", the inspection type is "Flexible Probe" and BendToSelf is true; its Flag
                // records this for the counting pass.
                foreach (Section sec in tubes[0].Row.Section.Layout.Sections)
                {
                    if (sec.BaseProperties.CustomProperty("Match U-Tube Defects").Value == "Yes" && sec.BaseProperties.CustomProperty("U-Bend Inspection Type").Value == "Flexible Probe" && sec.BendToSelf == true)
                    {
                        sec.Flag = 1;
                    }
                    else
                    {
                        sec.Flag = 0;
                    }
                }
                foreach (Tube t in tubes)
                {
                    t.Flag = 0;
                }
                _numInspected = 0;
                // In paired sections each tube and its bend partner are counted once, under the
                // higher classification of the two, and both are flagged so the partner is
                // skipped. For example, A with 2 and partner B with 4 adds one to entry 4 and one
                // to the inspected total. Tubes in other sections count under their own
                // classification when it is zero or more.
                foreach (Tube t in tubes)
                {
                    if (t.Row.Section.Flag == 1)
                    {
                        if (t.Flag == 0 && t.BendToTube != null && (t.BendToTube.Classification > -1 || t.Classification > -1))
                        {

                            _numInspected++;
                            if (t.BendToTube.Classification > t.Classification)
                            {
                                BaseItems[t.BendToTube.Classification].Item.Count += 1;
                                t.Flag = 1;
                                t.BendToTube.Flag = 1;
                            }
                            else
                            {
                                BaseItems[t.Classification].Item.Count += 1;
                                t.Flag = 1;
                                t.BendToTube.Flag = 1;
                            }
                        }
                    }
                    else
                    {
                        if (t.Classification > -1)
                        {
                            _numInspected++;
                            BaseItems[t.Classification].Item.Count += 1;
                        }
                    }
                }
                // Rebuilt on every recount, but filled only when the RTF table is requested.
                CalculatedTubes = new List<Tube>();
                if (BaseProperties.CustomPropertyExists("Generate RTF Table") && BaseProperties.CustomProperty("Generate RTF Table").Value == "Yes")
                {
                    foreach (Tube t in tubes)
                    {
                        if (t.Classification > -1)
                        {
                            CalculatedTubes.Add(t);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads a legend file whose path is read from the registry under the structure name
        /// followed by ":Legend". It then re-adds the data-binding properties, which are not taken
        /// from that file. Returns false when the path is missing, the file does not exist, or
        /// reading fails.
        /// </summary>
        public bool LoadDefaultDataStructureLegend(string structureName)
        {
            try
            {
                string legendName = RegistryFunctions.GetValue(structureName + ":Legend");
                if (File.Exists(legendName))
                {
                    ReadFromFile(legendName);
                    CustomProperty cp = BaseProperties.AddCustomProperty("Data", CustomProperty.PropertyType.Category);
                    cp.Reserved = true;
                    cp = BaseProperties.AddCustomProperty("Data Structure", CustomProperty.PropertyType.List);
                    cp.Reserved = true;
                    if (DataSource != null)
                    {
                        cp.Value = DataSource.dataStructure.Name;
                    }
                    cp = BaseProperties.AddCustomProperty("Data Source", CustomProperty.PropertyType.List);
                    cp.Reserved = true;
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        #endregion
        /// <summary>
        /// Visibility recorded for the first render state owned by the given object; unknown
        /// objects, and any failure, count as visible.
        /// </summary>
        private bool isChecked(List<GUI.Views.ModelView3D.RenderState> renderStates,object o)
        {
            try
            {
                foreach(GUI.Views.ModelView3D.RenderState rs in renderStates)
                {
                    if(rs.Owner==o)
                    {
                        return rs.Visible;
                    }
                }
                return true;
            }
            catch
            {
                return true;
            }
        }
        /// <summary>
        /// Adds a "Result Table:" node for this legend, with one child per entry, and takes check
        /// states from the render states. With excludeCalc set, non-classifying entries and
        /// built-in names are left out. Each symbol image is cached in the tree's image list under
        /// the entry name.
        /// </summary>
        public void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, List<GUI.Views.ModelView3D.RenderState> renderStates, bool excludeCalc = false)
        {
            try
            {
                TreeNode n = nodes.Add("Result Table:" + this.Name);
                n.ImageKey = "legend";
                n.SelectedImageKey = "legend";
                n.Tag = this;
                n.Checked = isChecked(renderStates, this);

                foreach (BaseItem b in BaseItems)
                {
                    if (!excludeCalc || (!b.Item.NonClassifying))
                    {
                        if (!excludeCalc || !IsReservedItem(b.Item.Name))
                        {
                            if (!tv.ImageList.Images.ContainsKey(b.Item.Name))
                            {
                                // The image key is the bare entry name, so entries with the same
                                // name in different legends share whichever image was added first.
                                tv.ImageList.Images.Add(b.Item.Name, new Bitmap(b.Item.Symbol.Image));
                            }
                            TreeNode tn = n.Nodes.Add(b.Item.Name, b.Item.Caption);
                            tn.Tag = b;
                            tn.ImageKey = b.Item.Name;
                            tn.SelectedImageKey = tn.ImageKey;
                            tn.Checked = isChecked(renderStates, b);

                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Adds this legend with every entry as a child and takes checks from each entry's Visible
        /// flag. The parent is checked when any entry is visible, and checkboxes are hidden on all
        /// of these nodes. Exceptions stop the build silently.
        /// </summary>
        public void AddTreeNodes(TreeView tv, TreeNodeCollection nodes)
        {
            try
            {
                TreeNode n = nodes.Add(this.Name, this.Name);
                n.ImageKey = "legend";
                n.SelectedImageKey = "legend";
                n.Tag = this;
                bool check = false;
                foreach (BaseItem b in BaseItems)
                {
                    if (!tv.ImageList.Images.ContainsKey(b.Item.Name))
                    {
                        tv.ImageList.Images.Add(b.Item.Name, new Bitmap(b.Item.Symbol.Image));
                    }
                    TreeNode tn = n.Nodes.Add(b.Item.Name, b.Item.Caption);
                    tn.Tag = b;
                    tn.ImageKey = b.Item.Name;
                    tn.SelectedImageKey = tn.ImageKey;
                    tn.Checked = b.Visible;
                    if (b.Visible)
                    {
                        check = true;
                    }
                    RENREDOR.Plugins.Controls.TreeViewHelper.hideCheck(tv, tn);
                }
                n.Checked = check;
                RENREDOR.Plugins.Controls.TreeViewHelper.hideCheck(tv, n);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Like the overload above, but node and image keys are prefixed with the legend name, so
        /// same-named entries from different legends keep separate images. excludeCalc filters
        /// entries as in the render-state overload, and the parent checkbox stays visible here.
        /// </summary>
        public void AddTreeNodes(TreeView tv, TreeNodeCollection nodes, bool excludeCalc = false)
        {
            try
            {
                TreeNode n = nodes.Add(this.Name, this.Name);
                n.ImageKey = "legend";
                n.SelectedImageKey = "legend";
                n.Tag = this;
                bool check = false;
                foreach (BaseItem b in BaseItems)
                {
                    if (!excludeCalc || (!b.Item.NonClassifying))
                    {
                        if (!excludeCalc || !IsReservedItem(b.Item.Name))
                        {
                            if (!tv.ImageList.Images.ContainsKey(this.Name+":" + b.Item.Name))
                            {
                                tv.ImageList.Images.Add(this.Name + ":" + b.Item.Name, new Bitmap(b.Item.Symbol.Image));
                            }
                            TreeNode tn = n.Nodes.Add(this.Name + ":" + b.Item.Name, b.Item.Caption);
                            tn.Tag = b;
                            tn.ImageKey = this.Name + ":" + b.Item.Name;
                            tn.SelectedImageKey = tn.ImageKey;
                            tn.Checked = b.Visible;
                            if (b.Visible)
                            {
                                check = true;
                            }
                            RENREDOR.Plugins.Controls.TreeViewHelper.hideCheck(tv, tn);
                        }
                    }
                }
                n.Checked = check;
            }
            catch
            {
            }
        }

        /// <summary>
        /// First entry whose name matches, ignoring case; null when none matches or a name is
        /// missing.
        /// </summary>
        public BaseItem GetBaseItem(string name)
        {
            try
            {
                foreach (BaseItem b in BaseItems)
                {
                    if (b.Item.Name.ToUpper() == name.ToUpper())
                    {
                        return b;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// First entry whose upper-cased conditions mention "[CODE]" and contain the given code as
        /// a substring. The code is not upper-cased, so only upper-case codes can match.
        /// </summary>
        public BaseItem GetBaseItemByCode(string code)
        {
            try
            {
                foreach (BaseItem b in BaseItems)
                {
                    if (b.Item.Conditions.ToUpper().Contains("[CODE]") && b.Item.Conditions.ToUpper().Contains(code))
                    {
                        return b;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Accepts a number with an optional leading "#". It returns the entry whose Item.Index
        /// equals that number, or else the entry at that 1-based position. For example, "#3"
        /// returns the item with index 3 if there is one, otherwise BaseItems[2]. Non-numeric or
        /// out-of-range input gives null.
        /// </summary>
        public BaseItem GetBaseItemByCategory(string category)
        {
            try
            {
                if (category.StartsWith("#"))
                {
                    category = category.Substring(1);
                }
                foreach (BaseItem b in BaseItems)
                {
                    if (b.Item.Index == Convert.ToInt32(category))
                    {
                        return b;
                    }
                }
                return BaseItems[Convert.ToInt32(category) - 1];
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// True only when the "Is Non-Classifying?" property is "Yes"; a missing property gives
        /// false.
        /// </summary>
        public bool IsNonClassifying
        {
            get
            {
                try
                {
                    return (BaseProperties.CustomProperty("Is Non-Classifying?").Value == "Yes");

                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Appends a non-classifying COUNT counter whose condition matches rows with the given
        /// code, with a blank symbol. Unlike AddCounter, the new entry's Index and the duplicate's
        /// owner are left unset.
        /// </summary>
        public void AddCodeCounter(string Name, string code)
        {
            try
            {
                RENREDOR.Classes.Objects.Counter c = new RENREDOR.Classes.Objects.Counter();
                c.Name = Name;
                c.ReturnType = RENREDOR.Classes.Objects.Counter.ReturnTypeConstants.COUNT;
                c.Conditions = "[CODE] ='" + code + "'";
                c.Symbol = new GUI.Elements.Symbol();
                c.NonClassifying = true;
                Legend.BaseItem item = new Legend.BaseItem();
                item.Item = c.Duplicate;
                c.BaseItem = item;
                item.Legend = this;
                this.BaseItems.Add(item);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds the RTF table the first time it is asked for and caches the text; later calls
        /// return the cached text even after a recount.
        /// </summary>
        public string GetGridRtf()
        {
            try
            {
                if (string.IsNullOrEmpty(rtfTableString))
                {
                    generateRtfTableString();
                }
                return rtfTableString;
            }
            catch
            {
                return null;
            }
        }

        private string rtfTableString = null;
        /// <summary>
        /// Creates a document table with a header row from the semicolon-separated "Rtf Table
        /// Columns" property, then one row per tube in CalculatedTubes with a cell per column from
        /// getTubeProperty. The header is centred. Only the table range is exported as RTF. On
        /// failure the cache stays null, so the next request tries again.
        /// </summary>
        private void generateRtfTableString()
        {
            try
            {
                RichEditDocumentServer s = new RichEditDocumentServer();

                Document d = s.Document;
                string[] headers = BaseProperties.CustomProperty("Rtf Table Columns").Value.Split(new char[] { ';' });
                DevExpress.XtraRichEdit.API.Native.Table t = d.Tables.Create(d.Range.Start, 1, headers.Length, DevExpress.XtraRichEdit.API.Native.AutoFitBehaviorType.AutoFitToWindow);
                for (int i = 0; i < headers.Length; i++)
                {
                    d.InsertText(t[0, i].Range.Start, headers[i]);
                }
                try
                {
                    // BeginUpdate and EndUpdate bracket the row appends, and the finally block
                    // ends the update even if a cell insert throws.
                    t.BeginUpdate();
                    foreach (RENREDOR.TubePro.Classes.Tube tu in CalculatedTubes)
                    {
                        TableCell cell = t.Rows.Append().FirstCell;
                        foreach (string st in headers)
                        {
                            d.InsertSingleLineText(cell.Range.Start, getTubeProperty(tu, st));
                            cell = cell.Next;
                        }
                    }

                    foreach (Paragraph p in d.Paragraphs.Get(t.FirstRow.Range))
                    {
                        p.Alignment = ParagraphAlignment.Center;
                    }
                }
                finally
                {
                    t.EndUpdate();
                }
                rtfTableString = d.GetRtfText(t.Range);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a column name, ignoring case, to a tube value. ROW and COL follow the same
        /// direction-dependent indexes that updateLegendCount uses for defect lookup. Unknown
        /// names, unmatched directions and failures give an empty string.
        /// </summary>
        private string getTubeProperty(Tube t, string name)
        {
            try
            {
                switch (name.ToUpper())
                {
                    case "ROW":
                        switch (t.Row.Section.RowDirection)
                        {
                            case Section.DirectionEnum.Horizontal:
                            case Section.DirectionEnum.ByDirection:
                                return t.RowIndex.ToString();

                            case Section.DirectionEnum.Vertical:
                                return t.ColRowIndex.ToString();

                            case Section.DirectionEnum.Assigned:
                            case Section.DirectionEnum.Grid:
                                return t.AssignedRowIndex.ToString();
                        }
                        break;
                    case "TUBE":
                    case "COLUMN":
                    case "COL":
                        switch (t.Row.Section.RowDirection)
                        {
                            case Section.DirectionEnum.Horizontal:
                            case Section.DirectionEnum.ByDirection:
                                return t.TubeIndex.ToString();

                            case Section.DirectionEnum.Vertical:
                                return t.ColTubeIndex.ToString();

                            case Section.DirectionEnum.Assigned:
                            case Section.DirectionEnum.Grid:

                                return t.AssignedTubeIndex.ToString();
                        }
                        break;
                    case "PERCENT":
                        return t.PercentWallLoss.ToString();
                    case "ZONE":
                    case "SECTION":
                        return t.Row.Section.Name;
                    case "CODE":
                        return t.Code;
                    case "THICKESS":
                    case "THK":
                        return t.Thickness.ToString();
                    case "WALLLOSS":
                    case "WALL LOSS":
                        return t.ThicknessWallLoss.ToString();
                    default:
                        return "";
                }

                return "";
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Registers one 2D block per entry for this section, named from the legend name, the
        /// zero-based section index and the entry index. Each block holds the entry's symbol sized
        /// to half the tube OD times imageScale; an OD of 20 at scale 1.5 gives 15. With no
        /// entries, a single plain circle block with index 0 is added instead.
        /// </summary>
        internal void CreateItemBlockShapes2D(TubeProUI.TubeEditorViewport vpt, Section s, double imageScale)
        {
            Surfaces surf = new Surfaces();
            if (BaseItems.Count > 0)
            {

                foreach (BaseItem bi in this.BaseItems)
                {
                    string blockName = Name + "!" + (s.Index - 1).ToString() + "!" + bi.Index + "!2d";
                    try
                    {
                        // Removing the old block first lets the block of the same name be
                        // re-registered; failures such as a missing block are ignored.
                        vpt.Blocks.Remove(blockName);
                    }
                    catch
                    {
                    }

                    bi.Block2D = new devDept.Eyeshot.Block(blockName);
                    List<Entity> ents = surf.GetSymbol(bi.Item.Symbol, s.TubeOD / 2 * imageScale);
                    bi.Block2D.Entities.AddRange(ents);
                    vpt.Blocks.Add(bi.Block2D);

                }
            }
            else
            {
                // The fallback block is added without removing an existing one of the same name.
                devDept.Eyeshot.Entities.Circle c = new devDept.Eyeshot.Entities.Circle(0, 0, 0, s.TubeOD / 2 * imageScale);
                devDept.Eyeshot.Block b = new devDept.Eyeshot.Block(Name + "!" + (s.Index - 1).ToString() + "!" + 0 + "!2d");
                b.Entities.Add(c);
                vpt.Blocks.Add(b);
            }
        }
        /// <summary>
        /// One legend entry: the duplicated counter or macro it counts, its position, its owning
        /// legend, its visibility, and the viewport blocks created for it. Its text form combines
        /// the base text, the legend name and the index.
        /// </summary>
        public class BaseItem : GUI.Views.Shape3D
        {
            public RENREDOR.Classes.Objects.BaseVariable Item;
            public int Index;
            public Legend Legend;
            internal bool VisibleInLegend = false;
            
            public List<devDept.Eyeshot.Entities.Entity> EndSymbol3D;
            public bool Visible=true;
            internal devDept.Eyeshot.Block Block3D;
            internal devDept.Eyeshot.Block Block3DR;
            internal devDept.Eyeshot.Block Block2D;
            public override string ToString()
            {
                return base.ToString()+":"+Legend.Name+"|"+Index;
            }
            internal bool HiddenNoCount = false;
        }
	}
}
