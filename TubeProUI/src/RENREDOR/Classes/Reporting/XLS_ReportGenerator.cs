/*
 * Renders spreadsheet reports. It runs the custom-function property action on the workbook,
 * recalculates it in the per-worksheet path, and then replaces named placeholder pictures with
 * fresh images. The images come from project drawings, views, charts, result tables, 3D snapshots
 * or image-valued custom properties. The Render overloads narrow from a whole control to its
 * worksheets to one worksheet, and each of them can call RenderImages. The shared field _XLS must
 * be set, by the constructor or by a Render call, before RenderImages replaces a picture.
 * RenderImages marks that report as not up to date, and getCustomProperty substitutes its name for
 * "_SELF". Every public method swallows its own exceptions.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using RENREDOR.Classes.Objects;
using RENREDOR.Classes.Static;
using System;
using System.Collections.Generic;
using System.Drawing;
using TubeProUI;
namespace RENREDOR.Classes.Reporting
{
    internal class XLS_ReportGenerator          // used expressly for Report Generation
    {
        /// <summary>
        /// The report being rendered. Render overwrites it on each call.
        /// </summary>
        private GUI.XLS _XLS;
        public XLS_ReportGenerator()
        {
        }
        public XLS_ReportGenerator(GUI.XLS xls)
        {
            _XLS = xls;
        }
        /// <summary>
        /// Works on the control's active workbook and, unless skipGraphics is set, on the images of
        /// every worksheet in the control's document. This path does not call Calculate.
        /// </summary>
        public void Render(GUI.XLS xls, TubeProUI.Project project, int sheetIndex, bool skipGraphics = false)
        {
            try
            {
                _XLS = xls;
                SpreadsheetControl_API.CustomFunctionActions.PropertyAction.Invoke(xls.RenderControl.ActiveWorksheet.Workbook, xls);
                if (!skipGraphics)
                {
                    RenderImages(xls, project);
                }
                xls.RenderControl.Refresh();
            }
            catch
            {

            }

        }
        public void Render(GUI.XLS xls, SpreadsheetControl wb, TubeProUI.Project project, int sheetIndex, bool skipGraphics = false)
        {
            try
            {
                // Each worksheet gets the property action and a full workbook Calculate, so the
                // workbook is recalculated once per sheet.
                foreach (Worksheet ws in wb.Document.Worksheets)
                {
                    Render(xls, ws, project, sheetIndex, skipGraphics);
                    xls.RenderControl.Update();
                }
            }
            catch
            {

            }

        }
        public void Render(GUI.XLS xls, Worksheet ws, TubeProUI.Project project, int sheetIndex, bool skipGraphics = false)
        {
            try
            {
                _XLS = xls;
                SpreadsheetControl_API.CustomFunctionActions.PropertyAction.Invoke(ws.Workbook, xls);
                ws.Workbook.Calculate();
                if (!skipGraphics)
                {
                    RenderImages(ws, project);
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Batches the sheet updates between BeginUpdate and EndUpdate so the control redraws once.
        /// </summary>
        public void RenderImages(GUI.XLS xls, TubeProUI.Project project)
        {
            try
            {
                xls.RenderControl.BeginUpdate();
                foreach (Worksheet ws in xls.RenderControl.Document.Worksheets)
                {
                    RenderImages(ws, project);
                }
                xls.RenderControl.EndUpdate();
            }
            catch
            {

            }

        }
        public void RenderImages(Worksheet ws, TubeProUI.Project project)
        {
            // Placeholders are only collected here and deleted after the loop, so that the indexes
            // into ws.Pictures stay valid while the walk runs.
            List<Picture> removePictureObjectList = new List<Picture>();
            int startCount = 0;
            try
            {
                // The starting count lets the catch tell how many replacements were actually
                // added.
                startCount = ws.Pictures.Count;
                // The count is taken once, so the walk covers only the original number of indexes.
                for (int i = 0, fI = ws.Pictures.Count; i < fI; i++)
                {
                    Picture p = ws.Pictures[i];
                    // Unnamed pictures are skipped. Names are read as "PREFIX,left!right", and the
                    // prefix is compared without regard to case.
                    if (p.Name != "")
                    {
                        string[] parts = p.Name.Split(',');
                        if (parts[0].ToUpper() == "DWG")
                        {
                            // A name with no comma or no '!' throws here, which ends the walk for
                            // the rest of the sheet.
                            string[] parts2 = parts[1].Split('!');

                            // For example, "DWG,x!Main_Plan" looks up the drawing "Main Plan",
                            // because underscores become spaces.
                            string target = parts2[1].Replace('_', ' ');


                            GUI.DWG dwg = Globals.Project.Drawing(target);
                            dwg.GeneratePageImages(false);
                            // The placeholder is listed before its replacement exists, which is
                            // why the catch compares counts.
                            removePictureObjectList.Add(p);
                            // The first page image is cloned, so the sheet holds its own copy
                            // rather than the drawing's image.
                            Image img = (Image)dwg.PageImages[0].Image.Clone();
                            Picture np = ws.Pictures.AddPicture(img, p.TopLeftCell);
                            // The copy takes the placeholder's position, size and name. Keeping
                            // the name means a later run finds and replaces it again.
                            np.Top = p.Top;
                            np.Left = p.Left;
                            np.Width = p.Width;
                            np.Height = p.Height;
                            np.Name = p.Name;
                            _XLS.ReportImageUpToDate = false;

                        }
                        else if (parts[0].ToUpper() == "TSV")
                        {
                            string[] parts2 = parts[1].Split('!');
                            // Both halves are used here. For example, "TSV,Front_View!Unit_1"
                            // finds the view "Front View" in the section "Unit 1".
                            string target = parts2[0];
                            string unit = parts2[1].Replace('_', ' ');

                            GUI.Views.View2D view = Globals.Project.Layout.Section(unit).View(target.Replace('_', ' '));
                            view.GeneratePageImages(false);
                            removePictureObjectList.Add(p);

                            Image img = (Image)view.PageImages[0].Image.Clone();
                            Picture np = ws.Pictures.AddPicture(img, p.TopLeftCell);
                            np.Top = p.Top;
                            np.Left = p.Left;
                            np.Width = p.Width;
                            np.Height = p.Height;
                            np.Name = p.Name;
                            _XLS.ReportImageUpToDate = false;

                        }
                        else if (parts[0].ToUpper() == "VM2")
                        {
                            string[] parts2 = parts[1].Split('!');

                            string target = parts2[1].Replace('_', ' ');

                            GUI.Views.MultiView2D section = Globals.Project.Layout.MultiView2D(target);
                            section.GeneratePageImages(false, false);
                            removePictureObjectList.Add(p);

                            Image img = (Image)section.PageImages[0].Image.Clone();
                            Picture np = ws.Pictures.AddPicture(img, p.TopLeftCell);
                            np.Top = p.Top;
                            np.Left = p.Left;
                            np.Width = p.Width;
                            np.Height = p.Height;
                            np.Name = p.Name;
                            _XLS.ReportImageUpToDate = false;

                        }
                        else if (parts[0].ToUpper() == "VM3" || parts[0].ToUpper() == "SNP")
                        {
                            string[] parts2 = parts[1].Split('!');

                            // The part before '!' names the model view, and the part after it,
                            // with spaces for underscores, is passed to GetSnapshot.
                            string target = parts2[0];
                            string op = parts2[1].Replace('_', ' ');


                            GUI.Views.ModelView3D vm = Globals.Project.ModelView3D(target.Replace('_', ' '));
                            removePictureObjectList.Add(p);
                            // The flag is set before the snapshot is taken.
                            vm.CurrentInMainReport = true;
                            Bitmap b = (Bitmap)vm.GetSnapshot(op).Bitmap.Clone();
                            Picture np = ws.Pictures.AddPicture(b, p.TopLeftCell);
                            np.Top = p.Top;
                            np.Left = p.Left;
                            np.Width = p.Width;
                            np.Height = p.Height;
                            np.Name = p.Name;
                            _XLS.ReportImageUpToDate = false;
                        }
                        else if (parts[0].ToUpper() == "CRT")
                        {
                            string[] parts2 = parts[1].Split('!');

                            string target = parts2[1].Replace('_', ' ');


                            GUI.Chart ch = Globals.Project.Chart(target);
                            ch.GeneratePageImages(false);
                            removePictureObjectList.Add(p);
                            Image img = (Image)ch.PageImages[0].Image.Clone();
                            Picture np = ws.Pictures.AddPicture(img, p.TopLeftCell);
                            np.Top = p.Top;
                            np.Left = p.Left;
                            np.Width = p.Width;
                            np.Height = p.Height;
                            np.Name = p.Name;
                            _XLS.ReportImageUpToDate = false;

                        }
                        else if (parts[0].ToUpper() == "LEG")
                        {
                            string[] parts2 = parts[1].Split('!');

                            string target = parts2[1].Replace('_', ' ');


                            GUI.ResultTable rs = Globals.Project.ResultTable(target);
                            rs.GeneratePageImages(false);
                            removePictureObjectList.Add(p);
                            Image img = (Image)rs.PageImages[0].Image.Clone();
                            Picture np = ws.Pictures.AddPicture(img, p.TopLeftCell);
                            np.Top = p.Top;
                            np.Left = p.Left;
                            np.Width = p.Width;
                            np.Height = p.Height;
                            np.Name = p.Name;
                            _XLS.ReportImageUpToDate = false;
                        }
                        else
                        {
                            // Any other prefix is resolved as a custom property whose byte value
                            // holds an image. When nothing resolves, the placeholder is left as it
                            // is.
                            GUI.CustomProperty cp = getCustomProperty(p.Name);
                            if (cp != null)
                            {
                                removePictureObjectList.Add(p);
                                Image img = FileHandlingFunctions.ByteArrayToImage(cp.BValue);
                                Picture np = ws.Pictures.AddPicture(img, p.TopLeftCell);
                                np.Top = p.Top;
                                np.Left = p.Left;
                                np.Width = p.Width;
                                np.Height = p.Height;
                                np.Name = p.Name;
                                _XLS.ReportImageUpToDate = false;

                            }
                        }

                    }

                }
            }
            catch
            {
                // A placeholder whose replacement was not added stays on the sheet.
                if (removePictureObjectList.Count > 0 && removePictureObjectList.Count > ws.Pictures.Count - startCount)
                {
                    // For example, a sheet starts with 4 pictures and two replacements succeed (6
                    // pictures, 2 listed). A third placeholder is listed and then its image step
                    // throws, giving 3 listed against 2 added, so the last one is dropped.
                    removePictureObjectList.RemoveAt(removePictureObjectList.Count - 1);
                }
            }
            try
            {
                // Deletion happens after the walk so the replacements never shift indexes still to
                // be visited.
                foreach (Picture removed in removePictureObjectList)
                {
                    removed.Delete();
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Turns a picture name into a DOCVARIABLE formula and resolves it against the project. For
        /// the fields PRJ, CALC, COUNTER, MACRO and DEFNAME, a three-part name takes its type from
        /// the middle part, and a two-part name uses the field, in its original case. For example,
        /// "MACRO,Sheet_1!Total" gives "DOCVARIABLE \MACRO\Sheet_1\Total". Underscores are kept,
        /// unlike the image paths. Any failure returns null.
        /// </summary>
        private GUI.CustomProperty getCustomProperty(string nameString)
        {
            try
            {
                string[] parts = nameString.Split(',');
                string field = parts[0].ToUpper();
                if (field == "PRJ" || field == "CALC" || field == "COUNTER" || field == "MACRO" || field == "DEFNAME")
                {
                    string varType, varNameString;
                    if (parts.Length == 3)
                    {
                        varType = parts[1];
                        varNameString = parts[2];
                    }
                    else
                    {
                        varType = parts[0];
                        varNameString = parts[1];
                    }
                    string[] varname = varNameString.Split('!');
                    // Only the exact text "_SELF" is replaced, by the current report's name.
                    if (varname[0] == "_SELF")
                    {
                        varname[0] = _XLS.Name;
                    }
                    string formula = "DOCVARIABLE " + "\\" + varType + "\\" + varname[0] + "\\" + varname[1];
                    GUI.Parsing o = new GUI.Parsing();
                    return o.parseProjectVariable(Globals.Project, formula, null);
                }
                else if (parts.Length > 1)
                {
                    string op = parts[0];
                    string[] sobjnStr = parts[1].Split('!');
                    if (sobjnStr[0] == "_SELF")
                    {
                        sobjnStr[0] = _XLS.Name;
                    }
                    string formula = "DOCVARIABLE " + "\\" + op + "\\" + sobjnStr[0] + "\\" + sobjnStr[1];
                    GUI.Parsing parser = new GUI.Parsing();
                    return parser.parseProjectVariable(Globals.Project, formula, null);
                }
                // A name without a comma resolves to nothing, so its placeholder stays.
                return null;
            }
            catch
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Holds a cell's sheet name and index, row, column, formula, value, data source name and
    /// filters, and a processed flag. All of them start as empty text, zero or false.
    /// </summary>
    public class EvaluationCell
    {
        public string sheetName = "";
        public int row = 0;
        public int col = 0;
        public int sheet = 0;
        public bool markAsProcessed = false;
        public string formula = "";
        public string value = "";
        public string dataSourceName = "";
        public string dataSourceFilter = "";
        public string sortFilter = "";
    }
}
