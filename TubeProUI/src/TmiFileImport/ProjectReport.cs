/*
 * Turns a stored report template into working report files. ReadT45TemplateFile extracts a project
 * file through ProjectFile.ExtractTMI and splits the result into a template file and a legend file
 * in the temp folder. ProcessDocxProjectReport rewrites bracketed placeholders in an RTF
 * document's headers, footers and body into DOCVARIABLE fields. ProcessXlsProjectReport has
 * readProjectReport parse a variable table and an embedded workbook, compresses the workbook's
 * pictures, turns "eval" variables into counters on the given legend, and writes PRLX formulas
 * into the referenced cells before saving projectreport.xlsx. Length fields read from binary
 * streams pass through checkedLength, so a negative or oversized count throws
 * InvalidDataException.
 */
using TubeProUI;

namespace TmiFileImport
{
    public partial class ProjectReport
    {
        /// <summary>
        /// Holds one picture's bytes, its anchor cells, its position and size, its shape and its
        /// placement; both scale factors start at 1, so a picture whose scale is never set keeps
        /// its size.
        /// </summary>
        private class pictureData
        {
            public byte[] bitmap;
            public SpreadsheetGear.IRange topLeft;
            public SpreadsheetGear.IRange botRight;
            public double left;
            public double top;
            public double width;
            public double height;
            public SpreadsheetGear.Shapes.IShape shape;
            public SpreadsheetGear.Shapes.Placement placement;
            public double scaleheight = 1;
            public double scalewidth = 1;
        }
        /// <summary>
        /// Reads the extracted temp file as two blocks, each an Int32 byte count followed by that
        /// many bytes. The first block goes unchanged to a new .tml file returned through template,
        /// and the second goes to a new .leg file returned through legend. Any exception, including
        /// a rejected length, returns false, and template may already hold a path when a later step
        /// fails.
        /// </summary>
        public bool ReadT45TemplateFile(string filename, TubeProUI.Project project, ref string template, ref string legend)
        {
            try
            {
                // GetTempFileName creates an empty file; adding .cmp gives a different path, so
                // the extraction target is a new name.
                string name = System.IO.Path.GetTempFileName()+".cmp";
                ProjectFile cmpf = new ProjectFile();
                cmpf.ExtractTMI(filename, name);
                
                using (System.IO.BinaryReader fs = new System.IO.BinaryReader(System.IO.File.Open(name, System.IO.FileMode.Open)))
                {
                    // checkedLength rejects a count that is negative or larger than the bytes
                    // left; for example, a count of 5000 with 3000 bytes remaining throws, and the
                    // method returns false.
                    int length = checkedLength(fs, fs.ReadInt32());
                    byte[] reportdata = fs.ReadBytes(length);
                    template = System.IO.Path.GetTempFileName()+".tml";
                    // CreateNew throws if the path already exists, which also ends in false.
                    using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Open(template, System.IO.FileMode.CreateNew)))
                    {
                        bw.Write(reportdata);
                    }

                    // The legend path is assigned before its block is read, so after a read
                    // failure legend names a file that was never written.
                    legend = System.IO.Path.GetTempFileName() + ".leg";
                    length = checkedLength(fs, fs.ReadInt32());
                    reportdata = fs.ReadBytes(length);
                    // When the legend block starts with a zero byte, that byte is dropped: the
                    // rest is copied onto itself from offset 1 and the array cut by one. A
                    // zero-length block throws here and makes the method return false.
                    if (reportdata[0] == 0)
                    {
                        System.Array.Copy(reportdata, 1, reportdata, 0, reportdata.Length - 1);
                        System.Array.Resize(ref reportdata, reportdata.Length - 1);
                    }
                    using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Open(legend, System.IO.FileMode.CreateNew)))
                    {
                        bw.Write(reportdata);
                    }
                }
                
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Loads fileName as RTF into an off-screen RichEditControl. It rewrites placeholders in
        /// each section's header and footer, then in the main body, updating fields after each pass
        /// so the new DOCVARIABLE fields get values, and saves over fileName as RTF. Any exception
        /// returns false and nothing is saved.
        /// </summary>
        public bool ProcessDocxProjectReport(string outpath, string fileName)
        {
            try
            {
                DevExpress.XtraRichEdit.RichEditControl RichEditControl1 = new DevExpress.XtraRichEdit.RichEditControl();
                RichEditControl1.Document.LoadDocument(fileName, DevExpress.XtraRichEdit.DocumentFormat.Rtf);

                foreach (DevExpress.XtraRichEdit.API.Native.Section section in RichEditControl1.Document.Sections)
                {
                    DevExpress.XtraRichEdit.API.Native.SubDocument doc;
                    // Header and footer edits must happen between the section's BeginUpdate and
                    // EndUpdate calls; the fields are updated while the subdocument is still open.
                    doc = section.BeginUpdateHeader();

                    processSubDocument(doc);

                    doc.Fields.Update();

                    section.EndUpdateHeader(doc);
                    doc = section.BeginUpdateFooter();
                    processSubDocument(doc);

                    doc.Fields.Update();
                    section.EndUpdateFooter(doc);


                }
                // The body is processed after every section's header and footer.
                processSubDocument(RichEditControl1.Document);
                RichEditControl1.Document.Fields.Update();
                
                RichEditControl1.Document.SaveDocument(fileName, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
                return true;
            }
            catch
            {
                return false;
            }
        }
        void processSubDocument2(DevExpress.XtraRichEdit.API.Native.SubDocument dc)
        {
            foreach (DevExpress.XtraRichEdit.API.Native.Field f in dc.Fields)
            {
            }
        }
        /// <summary>
        /// Replaces each [text] placeholder with a DOCVARIABLE field. It uses a LEGENDBASEITEM
        /// reference into T45PROJECTVARIABLELEGEND when that legend has a counter with the name,
        /// and a PRJ Project! reference otherwise. Placeholders whose name starts with # are only
        /// deleted. A failure on one match is swallowed, and the loop goes on to the next.
        /// </summary>
        void processSubDocument(DevExpress.XtraRichEdit.API.Native.SubDocument dc)
        {
            // Matches a [ followed by one or more characters other than ], then a closing ]; for
            // example, '[Job Number]' and '[Project.Unit Name]' each match as a whole.
            System.Text.RegularExpressions.Regex rex = new System.Text.RegularExpressions.Regex(@"\[([^]]+)\]");
            // All matches are collected before any field is inserted or text is deleted.
            DevExpress.XtraRichEdit.API.Native.DocumentRange[] rngs = dc.FindAll(rex);
            foreach (DevExpress.XtraRichEdit.API.Native.DocumentRange rng in rngs)
            {
                try
                {
                    string txt = dc.GetText(rng);
                    string fieldname;
                    // Example: '[Project.Unit Name]' splits to 'Unit Name]', spaces become _, and
                    // ] becomes a space that Trim removes, giving 'Unit_Name'. Text after a second
                    // dot is dropped. Without a dot, '[Unit Name]' gives 'Unit_Name' the same way.
                    if (txt.Contains("."))
                    {
                        fieldname = txt.Split('.')[1].Replace(' ', '_').Replace(']', ' ').Trim();
                    }
                    else
                    {
                        fieldname = txt.Replace(' ', '_').Replace(']', ' ').Replace('[', ' ').Trim();
                    }
                    if (!fieldname.StartsWith("#"))
                    {
                        // The lookup turns _ back into spaces, so 'Unit_Name' is searched as 'Unit
                        // Name'.
                        if (Globals.Project.Legend("T45PROJECTVARIABLELEGEND").GetCounter(fieldname.Replace('_', ' ').Trim()) == null)
                        {
                            string v = "DOCVARIABLE CALC PRJ Project!" + fieldname;
                            // The field is inserted at the start of the match, and the bracketed
                            // text is then deleted, so the field takes the placeholder's place.
                            dc.Fields.Create(rng.Start, v);
                        }
                        else
                        {
                            string v = "DOCVARIABLE CALC LEGENDBASEITEM T45PROJECTVARIABLELEGEND!" + fieldname;
                            dc.Fields.Create(rng.Start, v);
                        }

                    }
                    dc.Delete(rng);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Builds projectreport.xlsx in outpath. It deletes old outputs, ignoring failures, then
        /// has readProjectReport replace Variables and write the embedded .xls. For each variable
        /// it turns an "eval" condition into a COUNT counter on leg and writes a PRLX formula into
        /// each referenced cell, and it adds three code counters at the end. Exceptions outside the
        /// guarded blocks propagate to the caller rather than returning false.
        /// </summary>
        public bool ProcessXlsProjectReport(string outpath, string fileName, ref TMIProjectFile tmi, ref System.Collections.Generic.Dictionary<string, TMIProjectFile.VARIABLEDATA> Variables, ref GUI.Legend leg)
        {
            try
            {
                if (System.IO.File.Exists(System.IO.Path.Combine(outpath, "projectreport.xlsx")))
                {
                    System.IO.File.Delete(System.IO.Path.Combine(outpath, "projectreport.xlsx"));
                }
                if (System.IO.File.Exists(System.IO.Path.Combine(outpath, "projectreport.xls")))
                {
                    System.IO.File.Delete(System.IO.Path.Combine(outpath, "projectreport.xls"));
                }
            }
            catch
            {
            }
            // Variables is replaced through ref with a new dictionary parsed from fileName.
            readProjectReport(fileName, outpath, ref Variables);

            SpreadsheetGear.Windows.Forms.WorkbookView workbookView = new SpreadsheetGear.Windows.Forms.WorkbookView();

            // The .xls written by readProjectReport is saved back in Excel 97 format, then its
            // images are compressed before DevExpress reloads it for the formula pass.
            workbookView.ActiveWorkbook = SpreadsheetGear.Factory.GetWorkbook(System.IO.Path.Combine(outpath, "projectreport.xls"), System.Globalization.CultureInfo.CurrentCulture);

            // The workbook set's lock is held while the file is saved and its pictures are
            // compressed.
            workbookView.GetLock();
            workbookView.ActiveWorkbook.SaveAs(System.IO.Path.Combine(outpath, "projectreport.xls"), SpreadsheetGear.FileFormat.Excel8);
            compressXlsImages(System.IO.Path.Combine(outpath, "projectreport.xls"));
            workbookView.ReleaseLock();
            DevExpress.XtraSpreadsheet.SpreadsheetControl Spreadsheet = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            Spreadsheet.Document.LoadDocument(System.IO.Path.Combine(outpath, "projectreport.xls"));

            foreach (System.Collections.Generic.KeyValuePair<string, TMIProjectFile.VARIABLEDATA> variable in Variables)
            {
                // Only variables whose tube variable name is "eval" (any case) become counters;
                // every variable, eval or not, can still receive a formula below.
                if (variable.Value.tubeVariableName.ToLower() == "eval")
                {
                    string evalstatement = variable.Value.tubeVariableValue;
                    // Tokens become bracketed column names and double quotes become single quotes;
                    // for example, 'percentloss > 20' becomes '[Percent] > 20'. Replace is
                    // case-sensitive and also matches inside longer words.
                    evalstatement = evalstatement.Replace("percentloss", "[Percent]");
                    evalstatement = evalstatement.Replace("code", "[Code]");
                    evalstatement = evalstatement.Replace("remainingwall", "[Remaining Wall]");
                    evalstatement = evalstatement.Replace("nominalwall", "[Nominal Wall]");
                    evalstatement = evalstatement.Replace("\"", "'");
                    string thesection = "";
                    bool keepvar = true;
                    // A trailing 'and row.layout.index = N' is cut off and mapped to the name of
                    // section N in tmi's layout (1-based). For example, '[Percent] > 20 and
                    // row.layout.index = 2' with two or more sections becomes '[Percent] > 20'
                    // plus the second section's name. If N exceeds the section count the variable
                    // is dropped. A parse or index failure leaves the statement unchanged.
                    if (evalstatement.ToLower().Contains("row.layout.index"))
                    {
                        try
                        {
                            int pos = evalstatement.ToLower().IndexOf("and row.layout.index");
                            int pos2 = evalstatement.IndexOf('=', pos);
                            int sectionNumber = System.Convert.ToInt32(evalstatement.Substring(pos2+1));
                            if (tmi.Layout.Sections.Count >= sectionNumber)
                            {
                                thesection = tmi.Layout.Sections[sectionNumber - 1].Name;
                                evalstatement = evalstatement.Substring(0, pos-1);
                            }
                            else
                            {
                                keepvar = false;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // A [Percent] condition that is not the catch-all [Percent]>-1 and names none
                    // of the codes NDD, NRI, G or 1 is narrowed. It must then hold together with a
                    // code other than those four, or with no code at all. AND binds tighter than
                    // OR in the joined result.
                    if (evalstatement.Contains("[Percent]") && evalstatement.Replace(" ", "").Contains("[Percent]>-1")==false && evalstatement.Contains("'NDD'") == false && evalstatement.Contains("'NRI'") == false && evalstatement.Contains("'G'") == false && evalstatement.Contains("'1'") == false)
                    {
                        string statement1 = "(" + evalstatement + ") AND ([Code] <> 'NDD' AND [Code] <> 'NRI' AND [Code] <> 'G' AND [Code] <> '1')";

                        string statement2 = " OR (" + evalstatement + ")  AND ([Code] is Null Or [Code] =='')";
                        evalstatement = statement1 + statement2;
                    }
                    // The section filter is added last, so it wraps the whole narrowed condition.
                    if (thesection != "")
                    {
                        evalstatement = "(" + evalstatement + ") AND ([Section]=='"+thesection+"')";
                    }
                    if (keepvar)
                    {

                        // The rewritten condition is stored back on the variable as well as on the
                        // counter.
                        variable.Value.tubeVariableValue = evalstatement;

                        // Each kept eval variable becomes a base item of leg under the variable's
                        // name; variableFormula later refers to it by that name with spaces turned
                        // into underscores. ReturnColumnName carries the section name, which is
                        // empty when there is none.
                        RENREDOR.Classes.Objects.Counter counter = new RENREDOR.Classes.Objects.Counter();
                        counter.Name = variable.Value.Name;
                        counter.ReturnType = RENREDOR.Classes.Objects.Counter.ReturnTypeConstants.COUNT;
                        counter.Conditions = variable.Value.tubeVariableValue;
                        counter.Symbol = new GUI.Elements.Symbol();
                        counter.ReturnColumnName = thesection;
                        counter.NonClassifying = true;

                        var b = new GUI.Legend.BaseItem();
                        b.Item = counter.Duplicate;
                        b.Legend = leg;
                        leg.BaseItems.Add(b);
                    }
                }
                // cellReference is 'Sheet!Cell' or several such references joined by ';'. For
                // example, 'Summary!B4;Detail!C2' writes the same formula into both cells. A
                // reference without '!' is skipped by the outer catch, sheets missing from the
                // workbook are skipped, and a cell that fails is skipped on its own.
                if (string.IsNullOrEmpty(variable.Value.cellReference)==false)
                {
                    try
                    {
                        string sheetName = variable.Value.cellReference.Split('!')[0].Replace(";", "");
                        string cellName = variable.Value.cellReference.Split('!')[1];
                        if (string.IsNullOrEmpty(cellName) == false)
                        {
                            if (variable.Value.cellReference.Contains(";"))
                            {
                                foreach (string subRef in variable.Value.cellReference.Split(';'))
                                {
                                    try
                                    {
                                        if (string.IsNullOrEmpty(subRef) == false)
                                        {
                                            sheetName = subRef.Split('!')[0].Replace(";", "");
                                            if (Spreadsheet.Document.Worksheets.Contains(sheetName))
                                            {
                                                cellName = subRef.Split('!')[1].Replace(";", "");
                                                Spreadsheet.Document.Worksheets[sheetName].Cells[cellName].Formula = variableFormula(variable.Value, leg);
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    if (Spreadsheet.Document.Worksheets.Contains(sheetName))
                                    {
                                        Spreadsheet.Document.Worksheets[sheetName].Cells[cellName].Formula = variableFormula(variable.Value, leg);
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // These code counters back the BASEITEM formulas that variableFormula writes for the
            // matching variable names.
            leg.AddCodeCounter("No. Plugged", "PLG");
            leg.AddCodeCounter("No. Restricted", "RST");
            leg.AddCodeCounter("No. Obstructed", "OBS");
            Spreadsheet.Document.SaveDocument(System.IO.Path.Combine(outpath, "projectreport.xlsx"), DevExpress.Spreadsheet.DocumentFormat.OpenXml);

            return true;
        }
        /// <summary>
        /// 'eval' variables and the four code-counter names refer to a base item of leg, and every
        /// other variable refers to a project value. For example, 'No. Plugged' on a legend named
        /// Summary gives =PRLX("BASEITEM,Summary!No._Plugged"), while 'Job Number' gives
        /// =PRLX("PRJ,Project!Job_Number").
        /// </summary>
        string variableFormula(TMIProjectFile.VARIABLEDATA variable, GUI.Legend leg)
        {
            bool isCodeCounter = variable.Name == "No. Plugged" || variable.Name == "No. Inspected" || variable.Name == "No. Restricted" || variable.Name == "No. Obstructed";
            if (variable.tubeVariableName.ToLower() == "eval" || isCodeCounter)
            {
                return "=PRLX(\"BASEITEM," + leg.Name + "!" + variable.Name.Replace(' ', '_') + "\")";
            }
            return "=PRLX(\"PRJ,Project!" + variable.Name.Replace(' ', '_') + "\")";
        }
        /// <summary>
        /// The layout is a float version, then an Int32 variable count. Each variable has six
        /// length-prefixed strings (name, value, default value, cell reference, tube variable name,
        /// tube variable value), plus a table name from version 1.1. Next comes a length-prefixed
        /// workbook written to outpath/projectreport.xls, and from version 1.2 one Int16 visibility
        /// flag per variable.
        /// </summary>
        void readProjectReport(string fname, string outpath, ref System.Collections.Generic.Dictionary<string, TMIProjectFile.VARIABLEDATA> Variables)
        {
            char[] mychar = new char[256];
            using (System.IO.BinaryReader fs = new System.IO.BinaryReader(System.IO.File.Open(fname, System.IO.FileMode.Open), System.Text.Encoding.ASCII))
            {
                float version = fs.ReadSingle();
                Variables = new System.Collections.Generic.Dictionary<string, TMIProjectFile.VARIABLEDATA>();
                TMIProjectFile.VARIABLEDATA Variable = new TMIProjectFile.VARIABLEDATA();
                int numVariables = 0;
                numVariables = fs.ReadInt32();
                int visiblecount = 0;
                for (int i = 0; i < numVariables; i++)
                {
                    Variable = new TMIProjectFile.VARIABLEDATA();
                    // Each string field is an Int32 length, an Int32 that is read and discarded,
                    // then the text; with the ASCII reader, each byte becomes one char.
                    int strlen = fs.ReadInt32();
                    mychar = new char[checkedLength(fs, strlen)];
                    fs.ReadInt32();
                    fs.Read(mychar, 0, strlen);
                    Variable.Name = new string(mychar).Trim().Replace("\0", "");

                    // A repeated name is stored under the name plus the loop index, so a second
                    // 'Date' at i = 7 is keyed 'Date7', while Variable.Name stays 'Date'. The
                    // entry is added before its other fields are read; these later assignments
                    // still reach it, because the stored value is the same object.
                    if (Variables.ContainsKey(Variable.Name))
                    {
                        Variables.Add(Variable.Name + i, Variable);
                    }
                    else
                    {
                        Variables.Add(Variable.Name, Variable);
                    }


                    strlen = fs.ReadInt32();
                    fs.ReadInt32();
                    mychar = new char[checkedLength(fs, strlen)];
                    // The value is read as raw bytes and decoded with Encoding.Default rather than
                    // the reader's ASCII, and it is not trimmed.
                    byte[] valueBytes = fs.ReadBytes(strlen);
                    Variable.Value = System.Text.Encoding.Default.GetString(valueBytes);


                    strlen = fs.ReadInt32();
                    fs.ReadInt32();
                    mychar = new char[checkedLength(fs, strlen)];
                    fs.Read(mychar, 0, strlen);
                    Variable.defaultValue = new string(mychar).Trim().Replace("\0", "");

                    strlen = fs.ReadInt32();
                    fs.ReadInt32();
                    mychar = new char[checkedLength(fs, strlen)];
                    fs.Read(mychar, 0, strlen);
                    Variable.cellReference = new string(mychar).Trim().Replace("\0", "");

                    strlen = fs.ReadInt32();
                    fs.ReadInt32();
                    mychar = new char[checkedLength(fs, strlen)];
                    fs.Read(mychar, 0, strlen);
                    Variable.tubeVariableName = new string(mychar).Trim().Replace("\0", "");

                    strlen = fs.ReadInt32();
                    fs.ReadInt32();
                    mychar = new char[checkedLength(fs, strlen)];
                    fs.Read(mychar, 0, strlen);
                    Variable.tubeVariableValue = new string(mychar).Trim().Replace("\0", "");

                    // The float version widens to a double before comparing; a stored 1.1f is
                    // slightly above the double 1.1, so it passes.
                    if (version >= 1.1)
                    {
                        strlen = fs.ReadInt32();
                        fs.ReadInt32();
                        mychar = new char[checkedLength(fs, strlen)];
                        fs.Read(mychar, 0, strlen);
                        Variable.tableName = new string(mychar).Trim().Replace("\0", "");

                    }
                    // A missing table name defaults to Job Information.
                    if (Variable.tableName == "")
                        Variable.tableName = "Job Information";

                    // These three names always move to Inspection Company Information, whatever
                    // table was stored.
                    if (Variable.Name == "Phone Number" || Variable.Name == "Company Name" || Variable.Name == "Address")
                        Variable.tableName = "Inspection Company Information";

                    // Only variables in the four listed tables, and only the entry stored under
                    // its own name (not a duplicate kept under name plus index), get a running
                    // 1-based Index. For example, qualifying variables at loop positions 0, 3 and
                    // 4 get Index 1, 2 and 3.
                    if (
                         (Variable.tableName.ToUpper() == "JOB INFORMATION"
                        || Variable.tableName.ToUpper() == "BUNDLE"
                        || Variable.tableName.ToUpper() == "INSPECTION COMPANY INFORMATION"
                        || Variable.tableName.ToUpper() == "SECTION")
                        && object.ReferenceEquals(Variables[Variable.Name], Variable)
                        )
                    {
                        visiblecount += 1;
                        Variable.Index = visiblecount;
                    }

                }
                int excelbytecount = checkedLength(fs, fs.ReadInt32());
                byte[] excelByte = new byte[excelbytecount];
                excelByte = fs.ReadBytes(excelbytecount);
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(System.IO.File.Create(System.IO.Path.Combine(outpath, "projectreport.xls"))))
                {
                    bw.Write(excelByte);
                }
                // The i-th flag is paired with the i-th dictionary entry through ElementAt.
                if (version >= 1.2)
                {
                    try
                    {
                        for (int i = 0; i < numVariables; i++)
                        {
                            short ivisible = fs.ReadInt16();
                            TMIProjectFile.VARIABLEDATA cur = System.Linq.Enumerable.ElementAt(Variables, i).Value;
                            string table = cur.tableName.ToUpper();
                            if (table == "JOB INFORMATION" || table == "INSPECTION COMPANY INFORMATION")
                            {
                                // Job Information and Inspection Company Information variables
                                // with an empty tube variable value are shown when their flag is
                                // negative. Other variables in those two tables keep their Visible
                                // value, and every other table is hidden. A stream that ends early
                                // stops the pass through the catch.
                                if (cur.tubeVariableValue == "")
                                    cur.Visible = ivisible < 0;
                            }
                            else
                                cur.Visible = false;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Returns length unchanged when it is between 0 and the bytes left; at position 100 of a
        /// 150-byte stream, 50 passes and 51 throws. It reads Length and Position, so it needs a
        /// seekable stream.
        /// </summary>
        private static int checkedLength(System.IO.BinaryReader reader, int length)
        {
            if (length < 0 || length > reader.BaseStream.Length - reader.BaseStream.Position)
                throw new System.IO.InvalidDataException("Length field exceeds the remaining data.");
            return length;
        }

        /// <summary>
        /// Loads fileName as a JPEG into a MetaDraw canvas after creating its graphics.
        /// MD_ReportGenerator then draws tags and labels for index, followed by the project's
        /// photos, and the result is saved as JPEG over the same file.
        /// </summary>
        public void ProcessDrawing(string fileName, TubeProUI.Project project, int index)
        {
            WELRONEX.MetaDraw.MetaDraw draw = new WELRONEX.MetaDraw.MetaDraw();
            draw.CreateGraphics();
            draw.LoadPicture(fileName, WELRONEX.MetaDraw.PictureSource.Picture_File, WELRONEX.MetaDraw.PictureType.JPEG_format);
            GUI.Reporting.MD_ReportGenerator rpt = new GUI.Reporting.MD_ReportGenerator();
            rpt.ProcessT45DrawingTags(project, draw, index);
            rpt.ProcessT45DrawingLabels(project, draw, index);
            rpt.ProcessT45DrawingPhotos(project, draw);
            draw.SavePicture(fileName, WELRONEX.MetaDraw.PictureSource.Picture_File, WELRONEX.MetaDraw.PictureType.JPEG_format);
        }

        /// <summary>
        /// Replaces each worksheet's pictures with copies resized to their displayed size, keeping
        /// left, top, z-order and rotation, then saves to filename in Xlsx format. Pictures are
        /// copied into a list first because adding new ones while enumerating w.Pictures would
        /// change the collection being walked.
        /// </summary>
        private void compressXlsImages(string filename)
        {

            DevExpress.XtraSpreadsheet.SpreadsheetControl Spreadsheet1 = new DevExpress.XtraSpreadsheet.SpreadsheetControl();
            Spreadsheet1.CreateControl();
            Spreadsheet1.Document.LoadDocument(filename);
            foreach (DevExpress.Spreadsheet.Sheet worksheet in Spreadsheet1.Document.Sheets)
            {
                DevExpress.Spreadsheet.Worksheet w=(DevExpress.Spreadsheet.Worksheet)worksheet;
                System.Collections.Generic.List<DevExpress.Spreadsheet.Picture> lstpics = new System.Collections.Generic.List<DevExpress.Spreadsheet.Picture>();
                foreach (DevExpress.Spreadsheet.Picture pc in w.Pictures)
                {
                    lstpics.Add(pc);
                }
                foreach (DevExpress.Spreadsheet.Picture pc in lstpics)
                {
                    // The bitmap size is the displayed width and height cast to int, so 240.7 by
                    // 180.2 becomes 240 by 180.
                    System.Drawing.Image image = (System.Drawing.Bitmap)GUI.SectionUtilities.ResizeImage(pc.Image.NativeImage, new System.Drawing.Size((int)pc.Width, (int)pc.Height), true);
                    DevExpress.Spreadsheet.Picture newpic = w.Pictures.AddPicture(image, pc.TopLeftCell);
                    newpic.Left = pc.Left;
                    newpic.Top = pc.Top;
                    newpic.ZOrderPosition = pc.ZOrderPosition;
                    newpic.Rotation = pc.Rotation;


                }
                // Removing index 0 once per original picture deletes the first N entries of the
                // collection, which are the originals when the copies were added after them.
                for (int i = 0; i < lstpics.Count; i++)
                {
                    w.Pictures.RemoveAt(0);
                }
            }
            Spreadsheet1.SaveDocument(filename, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
        }
    }
}
