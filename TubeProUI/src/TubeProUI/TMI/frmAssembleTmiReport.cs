/*
 * Builds a PDF report from the parts of a project. A dialog lists the pages of Word documents, two
 * 3D model entries, drawings, one data report per section and inspection, PDF attachments and
 * spreadsheet sheets, and the user checks and orders them. The two Initialize overloads fill the
 * list around a chosen main Word document or workbook. Each then reapplies the order saved in the
 * project for that report type, keyed by item Name. On Create, createReport runs twice: first to
 * count pages, then to export each checked item with "page of total" numbers and merge the parts
 * into one file. The order is saved back and the form state is reset, so the next Initialize
 * repeats its first-time setup.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Layout;
using DevExpress.XtraRichEdit.API.Native;
using GUI;
using RENREDOR.TubePro.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using TubeProUI.Properties;

namespace TubeProUI.TMI
{
	public partial class frmAssembleTmiReport : XtraForm
	{
		/// <summary>
		/// Cast to int, a value indexes the project's saved page orders, so Word reports and Excel
		/// reports each keep their own order (XLS is 0, DOC is 1).
		/// </summary>
		public enum ReportType { XLS, DOC }

		/// <summary>
		/// Wraps the Windows spooler call that changes the system-wide default printer.
		/// </summary>
		public static class PrinterClass
		{
			[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
			public static extern bool SetDefaultPrinter(string Printer);
		}
		/// <summary>
		/// Static, so every instance of this form shares the same printer settings.
		/// </summary>
		public static PrinterSettings Printer_Settings = new PrinterSettings();

		#region Properties	
		/// <summary>
		/// Reading returns the name held in Printer_Settings, not the system default. Setting
		/// changes the system default through winspool, ignoring its bool result, and then copies
		/// the name into both printer-name fields.
		/// </summary>
		public static string Session_DefaultPrinter
		{
			get { return Printer_Settings.PrinterName; }
			set
			{
				PrinterClass.SetDefaultPrinter(value);
				Printer_Settings.DefaultPageSettings.PrinterSettings.PrinterName = value;
				Printer_Settings.PrinterName = value;				
			}
		}
		#endregion

		/// <summary>
		/// Holds the ranges of PAGE and NUMPAGES fields found in one section's headers and footers,
		/// so page values can be written into them again and again without searching. Slot 0 holds
		/// First, slot 1 Odd and slot 2 Even, matching collectAllRePageRanges and
		/// updateAllRePageRanges.
		/// </summary>
		private class hfSection
		{
			public class hfRange
			{
				/// <summary>
				/// Set when a header or footer of this kind was scanned; updateAllRePageRanges only
				/// opens the kinds marked here.
				/// </summary>
				public bool Exists;
				/// <summary>
				/// Ranges of fields whose code contains PAGE but not NUMPAGES; they receive the
				/// current page number.
				/// </summary>
				public List<DocumentRange> PageRanges = new List<DocumentRange>();
				/// <summary>
				/// Ranges of NUMPAGES fields; they receive the total page count.
				/// </summary>
				public List<DocumentRange> CountRanges = new List<DocumentRange>();
			}

			public DevExpress.XtraRichEdit.API.Native.Section Section;
			public List<hfRange> Headers = new List<hfRange>();
			public List<hfRange> Footers = new List<hfRange>();
			/// <summary>
			/// The slots are created up front so that indexing by header or footer kind never runs
			/// past the end of the list.
			/// </summary>
			public hfSection()
			{
				Headers.Add(new hfRange());
				Headers.Add(new hfRange());
				Headers.Add(new hfRange());
				Headers.Add(new hfRange());

				Footers.Add(new hfRange());
				Footers.Add(new hfRange());
				Footers.Add(new hfRange());
				Footers.Add(new hfRange());
			}
		}

		#region Private Variables
		/// <summary>
		/// True while Initialize sets up the check buttons and combo for the first time, so their
		/// change handlers do not call Initialize again from inside it.
		/// </summary>
		bool _cancelEvents = false;
		System.Windows.Forms.ListViewItem heldDownItem;
		Point heldDownPoint;
		Project _project;
		GUI.DOCX _doc;
		WELRONEX.MetaDraw.MetaDraw md;
		/// <summary>
		/// Selects which saved page order restorePageOrder and savePageOrder read and write; each
		/// Initialize overload sets it.
		/// </summary>
		ReportType reportType = ReportType.DOC;
		/// <summary>
		/// Raised just before printing a drawing and cleared by EndPrint or by a failure; printMd
		/// waits on it.
		/// </summary>
		bool isPrinting = false;
		/// <summary>
		/// Start page and total page count that re_BeforePagePaint writes into PAGE and NUMPAGES
		/// fields.
		/// </summary>
		int exportReportStartPageNumber;
		int exportReportTotalPageNumber;
		RichEditControl re;
		int exportCurrentPage = 0;
		int exportTotalPages = 0;
		/// <summary>
		/// Output path for the current drawing; createReport sets it just before printMd prints to
		/// that file.
		/// </summary>
		string tempFile = "";
		private IContainer components = null;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.SimpleButton simpleButton3;
		private DevExpress.XtraEditors.SimpleButton btnLeft;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.SaveFileDialog cdlSave;
		private DevExpress.XtraEditors.SimpleButton btnAll;
		private DevExpress.XtraEditors.SimpleButton btnClear;
		private DevExpress.XtraEditors.CheckButton chkDoc;
		private DevExpress.XtraEditors.CheckButton chkXls;
		private Label label2;
		private ComboBoxEdit cmbReports;
		private DevExpress.XtraEditors.GroupControl grpReportType;
		private DevExpress.XtraEditors.GroupControl grpContents;
		/// <summary>
		/// Temporary RTF copy of the main editor's document, saved before the report is built and
		/// loaded back afterwards.
		/// </summary>
		private string currentMainRtfVersionFileName = "";
		/// <summary>
		/// collectAllRePageRanges appends one entry per document section on each call;
		/// updateAllRePageRanges walks every entry.
		/// </summary>
		List<hfSection> hfSections = new List<hfSection>();
		#endregion

		public frmAssembleTmiReport()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Only when the project's mode is not Both: hides the report-type group, moves the
		/// contents group up into its place, shrinks the form by the group's height and lifts the
		/// buttons. With a group height of 112, the contents move to top 12 and the form loses 112
		/// pixels.
		/// </summary>
		private void initUI(Project.MainReportModeEnum modeEnum)
		{
			if (modeEnum != Project.MainReportModeEnum.Both)
			{
				grpReportType.Visible = false;
				grpContents.Top = grpReportType.Top;
				Height -= grpReportType.Height;
				btnOK.Top = btnOK.Top - grpReportType.Height;
				btnCancel.Top = btnOK.Top;
			}
		}

		#region MS Word Doc Generator

		/// <summary>
		/// Fills the list around the Word document doc, in this order: its pages (checked), two 3D
		/// entries, drawings, data reports and PDF attachments, then sheets of the workbooks and
		/// pages of the other documents (both unchecked). The saved order is then reapplied. Any
		/// failure ends the fill silently and skips restorePageOrder.
		/// </summary>
		public void Initialize(Project p, GUI.DOCX doc)
		{
			try
			{
				initUI(p.MainReportMode);

				// _project is null only before the first call and after btnOK_Click finishes, so
				// this setup runs once per use of the dialog.
				if (_project == null)
				{
					_cancelEvents = true; //so above line doesn't trigger a gen fo checkbox event
					Initalize(p);
					chkDoc.Checked = true;
					loadDocReports();
					// Selects this document's name so the combo matches the list that follows.
					setComboIndex(doc.Name);
					_cancelEvents = false;
				}

				_project = p;
				_doc = doc;
				reportType = ReportType.DOC;

				listView1.Items.Clear();

				// Get the number of pages in the document. 
				DevExpress.XtraRichEdit.API.Layout.DocumentLayout layout = doc.RenderControl.DocumentLayout;
				DevExpress.XtraRichEdit.API.Native.Document document = doc.RenderControl.Document;
				int actualPageCount = layout.GetPageCount();

				DevExpress.XtraRichEdit.API.Native.FixedRange mainContentFixedRange;
				DevExpress.XtraRichEdit.API.Native.DocumentRange docRange;
				string text;
				// The list is numbered from 1 for display, but GetPage takes a zero-based index.
				for (int p2 = 1; p2 <= doc.NumPages; p2++)
				{
					mainContentFixedRange = layout.GetPage(p2 - 1).MainContentRange;
					docRange = document.CreateRange(mainContentFixedRange.Start, mainContentFixedRange.Length);
					// Line and page breaks become spaces and the text is trimmed, so the preview
					// fits on one line.
					text = document.GetText(docRange).Replace("\r", " ").Replace("\n", " ").Replace("\f", " ").Trim();

					ListViewItem itm = new ListViewItem();
					listView1.Items.Add(itm);
					itm.Text = "DOC Report";
					itm.SubItems.Add(new ListViewItem.ListViewSubItem());
					itm.SubItems.Add(new ListViewItem.ListViewSubItem());
					itm.SubItems[1].Text = p2.ToString();

					if (!string.IsNullOrEmpty(text))
					{
						// Keeps the first 23 characters. For the text "Inspection Summary for Unit
						// 4", the name column reads "<doc> - Inspection Summary for ...".
						if (text.Length > 23)
						{
							itm.SubItems[2].Text = doc.Name + " - " + text.Substring(0, 23) + "...";
						}
						else
						{
							itm.SubItems[2].Text = doc.Name + " - " + text + "...";
						}
					}
					else
						itm.SubItems[2].Text = doc.Name + " - [Blank Page]";

					itm.Tag = doc;
					// The Name is the key used to save and restore the order; SubItems[0] holds
					// the item's own text, so page 3 gives "DOC Report:DOC Report:3". This key
					// does not contain the document name.
					itm.Name = itm.Text + ":" + itm.SubItems[0].Text + ":" + itm.SubItems[1].Text;
					itm.Checked = true;
					doc.CurrentRtfVersionAvailable = false;
				}

				ListViewItem md = new ListViewItem();
				md.SubItems.Add(new ListViewItem.ListViewSubItem());
				md.SubItems.Add(new ListViewItem.ListViewSubItem());
				md.Text = "3D Model";
				md.SubItems[1].Text = "Tubes";
				md.SubItems[2].Text = "Interactive 3D Model";
				md.Checked = true;
				// The 3D entries carry string tags. These match none of the type tests in
				// createReport.
				md.Name = md.Text + ":" + md.SubItems[0].Text + ":" + md.SubItems[1].Text + ":" + md.SubItems[2].Text;

				listView1.Items.Add(md);
				md.Tag = "3D All Tubes";

				ListViewItem md2 = new ListViewItem();
				md2.SubItems.Add(new ListViewItem.ListViewSubItem());
				md2.SubItems.Add(new ListViewItem.ListViewSubItem());
				md2.Text = "3D Model";
				md2.SubItems[1].Text = "Defects";
				md2.SubItems[2].Text = "Interactive 3D Model";
				md2.Checked = true;
				md2.Name = md2.Text + ":" + md2.SubItems[0].Text + ":" + md2.SubItems[1].Text + ":" + md2.SubItems[2].Text;
				listView1.Items.Add(md2);
				md2.Tag = "3D Defects";


				// Each drawing is one entry shown as page 1; its DWG tag sends it to printMd.
				foreach (DWG d in _project.Drawings)
				{
					ListViewItem ItemGroup = new ListViewItem();

					ItemGroup.SubItems.Add(new ListViewItem.ListViewSubItem());
					ItemGroup.SubItems.Add(new ListViewItem.ListViewSubItem());
					ItemGroup.Text = "Drawings";
					ItemGroup.SubItems[1].Text = "1";
					ItemGroup.SubItems[2].Text = d.Name;
					ItemGroup.Checked = true;
					ItemGroup.Tag = d;
					ItemGroup.Name = ItemGroup.Text + ":" + ItemGroup.SubItems[0].Text + ":" + ItemGroup.SubItems[1].Text + ":" + ItemGroup.SubItems[2].Text;
					listView1.Items.Add(ItemGroup);
				}

				// Adds one entry per section for each inspection. The tag is the section's data
				// source at the inspection's position: with 2 sections and 3 inspections there are
				// 6 entries, using DataSources[0] to DataSources[2] in each section. A section
				// with fewer data sources than there are inspections throws, which the outer catch
				// swallows.
				foreach (RENREDOR.TubePro.Classes.Section s in _project.Layout.Sections)
				{
					int inspectionIndex = 0;
					foreach (TubeProUI.DataSources.Inspection inspection in _project.Layout.Inspections)
					{
						ListViewItem ItemGroup = new ListViewItem();

						ItemGroup.SubItems.Add(new ListViewItem.ListViewSubItem());
						ItemGroup.SubItems.Add(new ListViewItem.ListViewSubItem());
						ItemGroup.Text = "Inspection:" + inspection.InspectionName;
						ItemGroup.SubItems[1].Text = "All";
						ItemGroup.SubItems[2].Text = "Data Report: " + s.Name;
						ItemGroup.Checked = true;
						ItemGroup.Tag = s.DataSources[inspectionIndex];
						ItemGroup.Name = ItemGroup.Text + ":" + ItemGroup.SubItems[0].Text + ":" + ItemGroup.SubItems[1].Text + ":" + ItemGroup.SubItems[2].Text;
						listView1.Items.Add(ItemGroup);
						inspectionIndex++;
					}
				}


				foreach (FileAttachment att in _project.Attachments)
				{
					// The ToUpper comparison makes the extension test case-insensitive, so "pdf"
					// and "Pdf" also pass.
					if (att.FileExt.ToUpper() == "PDF")
					{
						ListViewItem ItemPdf = new ListViewItem();

						ItemPdf.SubItems.Add(new ListViewItem.ListViewSubItem());
						ItemPdf.SubItems.Add(new ListViewItem.ListViewSubItem());
						ItemPdf.Text = "PDF File";
						ItemPdf.SubItems[1].Text = "All";
						ItemPdf.SubItems[2].Text = att.Name;
						ItemPdf.Checked = false;
						ItemPdf.Tag = att;
						ItemPdf.Name = ItemPdf.Text + ":" + ItemPdf.SubItems[0].Text + ":" + ItemPdf.SubItems[1].Text + ":" + ItemPdf.SubItems[2].Text;
						listView1.Items.Add(ItemPdf);
					}
				}

				// In Word-only mode the first workbook of the project is left out. Hidden sheets
				// are left out in every mode.
				bool assembleMsWordReportLikeExcelOnly = (_project.MainReportMode == Project.MainReportModeEnum.Word);
				foreach (GUI.XLS d in _project.Spreadsheets)
				{
					bool skip = false;

					if (assembleMsWordReportLikeExcelOnly)
					{
						skip = (d == _project.Spreadsheets[0]);
					}

					if (!skip)
					{
						foreach (DevExpress.Spreadsheet.Sheet w in d.RenderControl.Document.Sheets)
						{
							DevExpress.Spreadsheet.Worksheet wksheet = (DevExpress.Spreadsheet.Worksheet)w;
							if (wksheet.Visible)
							{
								ListViewItem it = new ListViewItem();

								it.SubItems.Add(new ListViewItem.ListViewSubItem());
								it.SubItems.Add(new ListViewItem.ListViewSubItem());
								it.Text = "Spreadsheet";
								it.SubItems[1].Text = wksheet.Name;
								it.SubItems[2].Text = d.Name;
								it.Checked = false;
								it.Tag = wksheet;
								it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;
								listView1.Items.Add(it);
							}
						}
					}
				}

				foreach (GUI.DOCX docx in _project.Documents)
				{
					// This is a reference comparison, so the main document's pages are not listed
					// a second time.
					if (docx != doc)
					{
						for (int pageNumber = 1; pageNumber <= docx.NumPages; pageNumber++)
						{
							ListViewItem it = new ListViewItem();
							it.SubItems.Add(new ListViewItem.ListViewSubItem());
							it.SubItems.Add(new ListViewItem.ListViewSubItem());
							it.Text = "DOC Report";
							it.SubItems[1].Text = pageNumber.ToString();
							it.SubItems[2].Text = docx.Name;
							it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;

							it.Tag = docx;
							it.Checked = false;
							listView1.Items.Add(it);
						}
					}
				}
				restorePageOrder();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reorders the freshly built list to match the saved order. It maps each Name to its item
		/// (the first item wins when names repeat), clears the list and adds the saved names that
		/// still exist, with their saved check states. It then appends the items the saved order
		/// does not know. Saved [B, A] over a built list [A, B, C] gives B, A, C; saved names with
		/// no item are skipped.
		/// </summary>
		private void restorePageOrder()
		{
			try
			{
				Dictionary<string, ListViewItem> lvis = new Dictionary<string, ListViewItem>();
				for (int i = 0; i < listView1.Items.Count; i++)
				{
					if (!lvis.ContainsKey(listView1.Items[i].Name))
						lvis.Add(listView1.Items[i].Name, listView1.Items[i]);
				}
				listView1.Items.Clear();

				foreach (Project.PdfPageOrderItem i in _project.PdfOrderPages[(int)reportType].Pages)
				{
					if (lvis.ContainsKey(i.Name))
					{
						listView1.Items.Add(lvis[i.Name]);
						listView1.Items[listView1.Items.Count - 1].Checked = i.Checked;
					}
				}

				foreach (var kv in lvis)
				{
					if (!listView1.Items.ContainsKey(kv.Value.Name))
					{
						listView1.Items.Add(kv.Value);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Replaces the saved order for the current report type with every item's Name, position
		/// and check state, in list order.
		/// </summary>
		private void savePageOrder()
		{
			//save changes to page order so user only has to do this once
			_project.ResetPdfPageOrder((int)reportType);
			for (int i = 0; i < listView1.Items.Count; i++)
			{
				_project.SetPdfPageOrder((int)reportType, listView1.Items[i].Name, i, listView1.Items[i].Checked);
			}
		}

		/// <summary>
		/// Selecting a name that the combo lacks, or any other error, is ignored.
		/// </summary>
		private void setComboIndex(string name)
		{
			try
			{
				cmbReports.EditValue = name;
			}
			catch
			{
			}
		}

		#endregion

		#region XLS Spreadsheet Generator
		/// <summary>
		/// Mirrors the Word overload around the workbook xls. Its visible sheets come first
		/// (checked), using keys without the workbook name, such as
		/// "Spreadsheet:Spreadsheet:Sheet1". Inspections pick their data source by their own Index
		/// property. Other workbooks list all their sheets, hidden ones included.
		/// </summary>
		public void Initialize(Project p, GUI.XLS xls)
		{
			try
			{

				initUI(p.MainReportMode);

				if (_project == null)
				{
					_cancelEvents = true; //so above line doesn't trigger a gen fo checkbox event
					Initalize(p);
					chkXls.Checked = true;
					loadXlsReports();
					setComboIndex(xls.Name);
					_cancelEvents = false;
				}

				_project = p;
				reportType = ReportType.XLS;


				listView1.Items.Clear();


				foreach (DevExpress.Spreadsheet.Sheet w in xls.RenderControl.Document.Sheets)
				{
					DevExpress.Spreadsheet.Worksheet wksheet = (DevExpress.Spreadsheet.Worksheet)w;
					if (wksheet.Visible)
					{
						ListViewItem it = new ListViewItem();

						it.SubItems.Add(new ListViewItem.ListViewSubItem());
						it.SubItems.Add(new ListViewItem.ListViewSubItem());
						it.Text = "Spreadsheet";
						it.SubItems[1].Text = wksheet.Name;
						it.SubItems[2].Text = xls.Name;
						it.Checked = true;
						it.Tag = wksheet;
						it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text;
						listView1.Items.Add(it);
					}
				}

				ListViewItem md = new ListViewItem();

				md.SubItems.Add(new ListViewItem.ListViewSubItem());
				md.SubItems.Add(new ListViewItem.ListViewSubItem());
				md.Text = "3D Model";
				md.SubItems[1].Text = "Tubes";
				md.SubItems[2].Text = "Interactive 3D Model";
				md.Checked = true;
				md.Name = md.Text + ":" + md.SubItems[0].Text + ":" + md.SubItems[1].Text + ":" + md.SubItems[2].Text;

				listView1.Items.Add(md);
				md.Tag = "3D All Tubes";

				ListViewItem md2 = new ListViewItem();
				md2.SubItems.Add(new ListViewItem.ListViewSubItem());
				md2.SubItems.Add(new ListViewItem.ListViewSubItem());
				md2.Text = "3D Model";
				md2.SubItems[1].Text = "Defects";
				md2.SubItems[2].Text = "Interactive 3D Model";
				md2.Checked = true;
				md2.Name = md2.Text + ":" + md2.SubItems[0].Text + ":" + md2.SubItems[1].Text + ":" + md2.SubItems[2].Text;
				listView1.Items.Add(md2);
				md2.Tag = "3D Defects";


				foreach (DWG d in _project.Drawings)
				{
					ListViewItem it = new ListViewItem();

					it.SubItems.Add(new ListViewItem.ListViewSubItem());
					it.SubItems.Add(new ListViewItem.ListViewSubItem());
					it.Text = "Drawings";
					it.SubItems[1].Text = "1";
					it.SubItems[2].Text = d.Name;
					it.Checked = true;
					it.Tag = d;
					it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;
					listView1.Items.Add(it);
				}


				foreach (RENREDOR.TubePro.Classes.Section s in _project.Layout.Sections)
				{

					foreach (TubeProUI.DataSources.Inspection i in _project.Layout.Inspections)
					{
						ListViewItem it = new ListViewItem();

						it.SubItems.Add(new ListViewItem.ListViewSubItem());
						it.SubItems.Add(new ListViewItem.ListViewSubItem());
						it.Text = "Inspection:" + i.Name;
						it.SubItems[1].Text = "All";
						it.SubItems[2].Text = "Data Report: " + s.Name;
						it.Checked = true;
						// Unlike the Word overload, which counts its loop position, this uses the
						// inspection's Index property to pick the data source.
						it.Tag = s.DataSources[i.Index];
						it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;
						listView1.Items.Add(it);
					}
				}

				foreach (FileAttachment att in _project.Attachments)
				{
					if (att.FileExt.ToUpper() == "PDF")
					{
						ListViewItem it = new ListViewItem();

						it.SubItems.Add(new ListViewItem.ListViewSubItem());
						it.SubItems.Add(new ListViewItem.ListViewSubItem());
						it.Text = "PDF File";
						it.SubItems[1].Text = "All";
						it.SubItems[2].Text = att.Name;
						it.Checked = false;
						it.Tag = att;
						it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;
						listView1.Items.Add(it);
					}
				}

				foreach (GUI.XLS d in _project.Spreadsheets)
				{
					if (d != xls)
					{
						foreach (DevExpress.Spreadsheet.Sheet w in d.RenderControl.Document.Sheets)
						{
							DevExpress.Spreadsheet.Worksheet wksheet = (DevExpress.Spreadsheet.Worksheet)w;


							ListViewItem it = new ListViewItem();

							it.SubItems.Add(new ListViewItem.ListViewSubItem());
							it.SubItems.Add(new ListViewItem.ListViewSubItem());
							it.Text = "Spreadsheet";
							it.SubItems[1].Text = wksheet.Name;
							it.SubItems[2].Text = d.Name;
							it.Checked = false;
							it.Tag = wksheet;
							it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;
							listView1.Items.Add(it);
						}
					}
				}

				// In Excel-only mode the first document of the project is left out.
				bool assembleMsWordReportLikeExcelOnly = (_project.MainReportMode == Project.MainReportModeEnum.Excel);
				foreach (GUI.DOCX docx in _project.Documents)
				{
					bool skip = false;

					if (assembleMsWordReportLikeExcelOnly)
					{
						skip = (docx == _project.Documents[0]);
					}

					if (!skip)
					{
						for (int i = 1; i <= docx.NumPages; i++)
						{
							ListViewItem it = new ListViewItem();
							it.SubItems.Add(new ListViewItem.ListViewSubItem());
							it.SubItems.Add(new ListViewItem.ListViewSubItem());
							it.Text = "DOC Report";
							it.SubItems[1].Text = i.ToString();
							it.SubItems[2].Text = docx.Name;
							it.Tag = docx;
							it.Checked = false;
							it.Name = it.Text + ":" + it.SubItems[0].Text + ":" + it.SubItems[1].Text + ":" + it.SubItems[2].Text;
							listView1.Items.Add(it);
						}
					}
				}
				restorePageOrder();
			}
			catch
			{
			}
		}
		#endregion

		/// <summary>
		/// Moves the focused item down one place. After Remove the following item takes index i, so
		/// inserting at i + 1 puts the focused item just after it. For example, item 2 of 5 ends at
		/// index 3. With no focused item, the resulting exception is swallowed.
		/// </summary>
		private void simpleButton3_Click(object sender, EventArgs e)
		{
			try
			{
				ListViewItem itm = listView1.FocusedItem;
				int i = itm.Index;

				if (itm.Index < listView1.Items.Count - 1)
				{
					listView1.Items.Remove(itm);
					listView1.Items.Insert(i + 1, itm);
					listView1.FocusedItem = itm;
					itm.Selected = true;
					listView1.Focus();
				}
			}
			catch
			{
			}
		}

		private void frmAssembleTmiReport_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Sets the project and fills the combo with document names. The initUI call with Both
		/// changes nothing.
		/// </summary>
		public void Initalize(Project p)
		{
			initUI(Project.MainReportModeEnum.Both);
			_project = p;

			loadDocReports();
		}

		/// <summary>
		/// Asks for a target file, then builds the report in two passes and restores the main
		/// editor. The form closes with OK only after a successful build; errors are shown in a
		/// message box and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				if (cdlSave.ShowDialog(this) == DialogResult.OK)
				{
					if (_doc != null)
					{
						//save word doc
						currentMainRtfVersionFileName = Path.GetTempFileName() + ".rtf";
						frmMain.self.re.SaveDocument(currentMainRtfVersionFileName, DevExpress.XtraRichEdit.DocumentFormat.Rtf);
					}

					// The first pass passes 0 as the total, so nothing is written; it only returns
					// how many pages the checked items produce.
					int i = createReport(cdlSave.FileName, 0);


					// Zero means no checked item produced a readable PDF; the dialog stays open
					// and no file is written.
					if (i == 0)
						return;

					// The second pass exports everything again with the known total. For example,
					// a 3-page document followed by a 2-page data report returns 5, so the data
					// report then starts at page 4 of 5.
					createReport(cdlSave.FileName, i);

					frmMain.self.reTemp.CreateNewDocument(false);

					if (_doc != null)
					{
						try
						{
							frmMain.self.re.CreateNewDocument(false);
							frmMain.self.re.LoadDocument(currentMainRtfVersionFileName);
							if (File.Exists(currentMainRtfVersionFileName))
								File.Delete(currentMainRtfVersionFileName);
						}
						catch { }
					}

					savePageOrder();
					// Clearing the project makes the next Initialize call run its first-time setup
					// again.
					_doc = null;
					_project = null;
					DialogResult = DialogResult.OK;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Writes each checked item of the list, in list order, as PDF pages and joins them into
		/// fileName. With totalPages 0 nothing is saved: the pages are only counted and the count
		/// is returned (0 when there is nothing to write). Given that count, the file is written
		/// and the report pages carry "page of total" numbers.
		/// </summary>
		private int createReport(string fileName, int totalPages)
		{
			// Holds only the temporary files that opened as PDFs; they are merged in list order
			// and deleted in finally.
			List<string> parts = new List<string>();
			List<XLS> exportedWorkbooks = new List<XLS>();
			// A running total: pageCount + 1 is the first page number given to the next exporter.
			int pageCount = 0;
			try
			{
				foreach (ListViewItem itm in listView1.Items)
				{
					if (!itm.Checked)
						continue;

					// Every checked item gets its own temporary path.
					string part = Path.GetTempFileName() + ".pdf";
					if (itm.Tag is DOCX)
					{
						((DOCX)itm.Tag).ExportToPdf(part, itm.SubItems[1].Text, pageCount + 1, totalPages);
					}
					else if (itm.Tag is DWG)
					{
						// printMd reads the output path from this field, not from a parameter.
						tempFile = part;
						printMd((DWG)itm.Tag);
					}
					else if (itm.Tag is RENREDOR.Classes.Objects.DataSource)
					{
						RENREDOR.Classes.Objects.DataSource ds = (RENREDOR.Classes.Objects.DataSource)itm.Tag;
						// The data source is exported through its second grid view, at index 1.
						ds.ExportToPdf(ds.GridViews[1], part, pageCount + 1, totalPages);
					}
					else if (itm.Tag is FileAttachment)
					{
						((FileAttachment)itm.Tag).ExportFile(part);
					}
					else if (itm.Tag is DevExpress.Spreadsheet.Worksheet)
					{
						// A workbook is written whole, once, at the place of its first checked sheet.
						XLS xls = _project.XLS(itm.SubItems[2].Text);
						// The workbook is found by the name in the item's third column. A name
						// with no match, or a workbook that is already exported, skips the item.
						if (xls == null || exportedWorkbooks.Contains(xls))
							continue;
						exportedWorkbooks.Add(xls);
						using (FileStream fs = File.Create(part))
						{
							xls.RenderControl.ExportToPdf(fs);
						}
					}

					// Items that wrote no readable PDF (the interactive 3D models among them) add no
					// pages.
					try
					{
						// The page count comes from opening the file; parts that fail to open are
						// left out of the count and the merge.
						using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(part))
						{
							pageCount += pdf.NumberOfPages;
						}
						parts.Add(part);
					}
					catch
					{
					}
				}

				// Writes the file only in the second pass, and only if some part exists.
				if (totalPages > 0 && parts.Count > 0)
				{
					File.WriteAllBytes(fileName, UglyToad.PdfPig.Writer.PdfMerger.Merge(parts.ToArray()));
				}
				return pageCount;
			}
			catch
			{
				// Rethrows to btnOK_Click, which shows the message; the finally block still
				// deletes the parts.
				throw;
			}
			finally
			{
				foreach (string part in parts)
				{
					try { File.Delete(part); } catch { }
				}
			}
		}

		/// <summary>
		/// Moves the focused item up one place by removing it and inserting it at its old index
		/// minus one. For example, index 3 becomes 2. The first item stays where it is.
		/// </summary>
		private void btnLeft_Click(object sender, EventArgs e)
		{
			try
			{
				ListViewItem itm = listView1.FocusedItem;

				if (itm.Index > 0)
				{
					int i = itm.Index;

					listView1.Items.Remove(itm);
					listView1.Items.Insert(i - 1, itm);
					listView1.FocusedItem = itm;
					itm.Selected = true;
					listView1.Focus();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Prints one drawing to the file in tempFile through a PrintDocument, sizing the paper
		/// from the drawing. It waits until EndPrint clears isPrinting before detaching the
		/// handlers.
		/// </summary>
		void printMd(DWG _DWG)
		{
			try
			{
				isPrinting = false;
				md = _DWG.RenderControl;
				System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument();
				System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
				printerSettings.PrintFileName = tempFile;
				printerSettings.PrintToFile = true;
				doc.PrinterSettings = printerSettings;
				doc.EndPrint += new PrintEventHandler(doc_EndPrint);

				// OrigWidth and OrigHeight are divided by 1440 and multiplied by 100 to give the
				// hundredths of an inch that PaperSize takes. For a wide drawing, the paper gets
				// the narrow side as its width and Landscape is set. For example, 15840 by 12240
				// gives PaperSize(850, 1100) in landscape.
				if (md.OrigWidth > md.OrigHeight)
				{
					//landscape
					doc.DefaultPageSettings.Landscape = true;
					doc.DefaultPageSettings.PaperSize = new PaperSize("md", Convert.ToInt32(md.OrigHeight / 1440.0f * 100), Convert.ToInt32(md.OrigWidth / 1440.0f * 100));
				}
				else
				{
					doc.DefaultPageSettings.PaperSize = new PaperSize("md", Convert.ToInt32(md.OrigWidth / 1440.0f * 100), Convert.ToInt32(md.OrigHeight / 1440.0f * 100));
				}

				doc.DocumentName = "Drawing: " + _DWG.Name;
				doc.PrintPage += new PrintPageEventHandler(Doc_PrintPage);
				isPrinting = true;
				doc.Print();

				// Waits one second, then polls every 100 ms until doc_EndPrint clears the flag.
				Thread.Sleep(1000);
				while (isPrinting)
				{
					System.Threading.Thread.Sleep(100);
				}

				doc.EndPrint -= new PrintEventHandler(doc_EndPrint);
				doc.PrintPage -= new PrintPageEventHandler(Doc_PrintPage);
			}
			catch
			{
				isPrinting = false;
			}
		}

		/// <summary>
		/// Ends the wait loop in printMd.
		/// </summary>
		private void doc_EndPrint(object sender, PrintEventArgs e)
		{
			isPrinting = false;
		}

		/// <summary>
		/// Draws the whole drawing onto the single page. The clip covers the full original size,
		/// the export starts at the origin with the original width, and drawing starts from the
		/// first visible object.
		/// </summary>
		private void Doc_PrintPage(object sender, PrintPageEventArgs e)
		{
			md.ExportOptions = WELRONEX.MetaDraw.ExportFlags.GDIPlus | WELRONEX.MetaDraw.ExportFlags.Color | WELRONEX.MetaDraw.ExportFlags.Antialias;
			md.ClipWidth = md.OrigWidth;
			md.ClipHeight = md.OrigHeight;
			md.ClipTop = 0;
			md.ClipLeft = 0;

			md.ExportLeft = 0;
			md.ExportTop = 0;
			md.ExportWidth = (int)md.OrigWidth;
			md.ExportHeight = 0;

			md.Current = (WELRONEX.MetaDraw.ObjHandle)WELRONEX.MetaDraw.GetWhat.VisibleFirst;
			md.ExportDC(e.Graphics);

			// Each drawing prints as exactly one page.
			e.HasMorePages = false;
		}

		/// <summary>
		/// Unlinks every field in the control's document.
		/// </summary>
		void disconnectReFields(RichEditControl re)
		{
			for (int i = 0; i < re.Document.Fields.Count; i++)
			{
				re.Document.Fields[i].Unlink();
			}
		}

		/// <summary>
		/// Creates one hfSection for each document section and records the PAGE and NUMPAGES field
		/// ranges of each existing header and footer. Even goes to slot 2, First to slot 0 and Odd
		/// to slot 1. Each scan sits inside a Begin/EndUpdate pair.
		/// </summary>
		void collectAllRePageRanges(RichEditControl re)
		{
			foreach (DevExpress.XtraRichEdit.API.Native.Section s in re.Document.Sections)
			{
				hfSection section = new hfSection();
				section.Section = s;
				hfSections.Add(section);

				if (s.HasHeader(HeaderFooterType.Even))
				{
					var hdoc = s.BeginUpdateHeader(HeaderFooterType.Even);
					collectSubDocumentPageFields(hdoc, section.Headers[2]);
					s.EndUpdateHeader(hdoc);
				}
				if (s.HasHeader(HeaderFooterType.First))
				{
					var hdoc = s.BeginUpdateHeader(HeaderFooterType.First);
					collectSubDocumentPageFields(hdoc, section.Headers[0]);
					s.EndUpdateHeader(hdoc);
				}
				if (s.HasHeader(HeaderFooterType.Odd))
				{
					var hdoc = s.BeginUpdateHeader(HeaderFooterType.Odd);
					collectSubDocumentPageFields(hdoc, section.Headers[1]);
					s.EndUpdateHeader(hdoc);
				}
				if (s.HasHeader(HeaderFooterType.Odd))
				{
					var hdoc = s.BeginUpdateHeader(HeaderFooterType.Odd);
					collectSubDocumentPageFields(hdoc, section.Headers[1]);
					s.EndUpdateHeader(hdoc);
				}
				if (s.HasFooter(HeaderFooterType.Even))
				{
					var hdoc = s.BeginUpdateFooter(HeaderFooterType.Even);
					collectSubDocumentPageFields(hdoc, section.Footers[2]);
					s.EndUpdateFooter(hdoc);
				}
				if (s.HasFooter(HeaderFooterType.First))
				{
					var hdoc = s.BeginUpdateFooter(HeaderFooterType.First);
					collectSubDocumentPageFields(hdoc, section.Footers[0]);
					s.EndUpdateFooter(hdoc);
				}
				if (s.HasFooter(HeaderFooterType.Odd))
				{
					var hdoc = s.BeginUpdateFooter(HeaderFooterType.Odd);
					collectSubDocumentPageFields(hdoc, section.Footers[1]);
					s.EndUpdateFooter(hdoc);
				}
				if (s.HasFooter(HeaderFooterType.Odd))
				{
					var hdoc = s.BeginUpdateFooter(HeaderFooterType.Odd);
					collectSubDocumentPageFields(hdoc, section.Footers[1]);
					s.EndUpdateFooter(hdoc);
				}
			}
		}

		/// <summary>
		/// Marks the slot as present, then sorts the fields by their code text. NUMPAGES is tested
		/// first because "NUMPAGES" also contains "PAGE". An error leaves the lists as collected so
		/// far.
		/// </summary>
		void collectSubDocumentPageFields(SubDocument d, hfSection.hfRange hf)
		{
			try
			{
				hf.Exists = true;
				foreach (var zf in d.Fields)
				{
					string r = d.GetText(zf.CodeRange);
					if (r.Contains("NUMPAGES"))
					{
						hf.CountRanges.Add(zf.Range);
					}
					else if (r.Contains("PAGE"))
					{
						hf.PageRanges.Add(zf.Range);
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Writes pageValue and countValue into every stored field range of every collected
		/// section, opening each header or footer kind that was marked as existing.
		/// </summary>
		void updateAllRePageRanges(RichEditControl re, string pageValue, string countValue)
		{
			foreach (var h in hfSections)
			{
				if (h.Headers[2].Exists)
				{
					var hdoc = h.Section.BeginUpdateHeader(HeaderFooterType.Even);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Headers[2]);
					h.Section.EndUpdateHeader(hdoc);
				}
				if (h.Headers[0].Exists)
				{
					var hdoc = h.Section.BeginUpdateHeader(HeaderFooterType.First);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Headers[0]);
					h.Section.EndUpdateHeader(hdoc);
				}
				if (h.Headers[1].Exists)
				{
					var hdoc = h.Section.BeginUpdateHeader(HeaderFooterType.Odd);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Headers[1]);
					h.Section.EndUpdateHeader(hdoc);
				}
				if (h.Headers[1].Exists)
				{
					var hdoc = h.Section.BeginUpdateHeader(HeaderFooterType.Odd);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Headers[1]);
					h.Section.EndUpdateHeader(hdoc);
				}
				if (h.Footers[2].Exists)
				{
					var hdoc = h.Section.BeginUpdateFooter(HeaderFooterType.Even);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Footers[2]);
					h.Section.EndUpdateFooter(hdoc);
				}
				if (h.Footers[0].Exists)
				{
					var hdoc = h.Section.BeginUpdateFooter(HeaderFooterType.First);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Footers[0]);
					h.Section.EndUpdateFooter(hdoc);
				}
				if (h.Footers[1].Exists)
				{
					var hdoc = h.Section.BeginUpdateFooter(HeaderFooterType.Odd);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Footers[1]);
					h.Section.EndUpdateFooter(hdoc);
				}
				if (h.Footers[1].Exists)
				{
					var hdoc = h.Section.BeginUpdateFooter(HeaderFooterType.Odd);
					updateSubDocumentPageFields(hdoc, pageValue, countValue, h.Footers[1]);
					h.Section.EndUpdateFooter(hdoc);
				}
			}
		}

		/// <summary>
		/// Count fields are replaced before page fields; errors are ignored.
		/// </summary>
		void updateSubDocumentPageFields(SubDocument d, string pageValue, string countValue, hfSection.hfRange ranges)
		{
			try
			{
				foreach (var r in ranges.CountRanges)
				{
					d.Replace(r, countValue);
				}
				foreach (var r in ranges.PageRanges)
				{
					d.Replace(r, pageValue);
				}
			}
			catch { }
		}

		/// <summary>
		/// Exports the pages in pageRange from re with fixed numbers. The stored field ranges get
		/// currentPagecount and totalPagecount, the PDF is written, and then the field codes " PAGE
		/// " and " NUMPAGES " are written back. For example, pageRange "2" with 4 and 9 shows page
		/// 4 of 9. Failures are swallowed, and the finally block detaches BeforePagePaint.
		/// </summary>
		public void ExportToPdf(string filename, string source, string pageRange, int currentPagecount = 0, int totalPagecount = 0)
		{
			try
			{
				exportReportStartPageNumber = currentPagecount;
				exportReportTotalPageNumber = totalPagecount;

				PdfExportOptions opts = new PdfExportOptions();
				opts.PageRange = pageRange;
				opts.ImageQuality = PdfJpegImageQuality.High;

				re.Options.Fields.UpdateDocVariablesBeforePrint = false;

				updateAllRePageRanges(re, currentPagecount.ToString(), totalPagecount.ToString());

				re.ExportToPdf(filename, opts);

				updateAllRePageRanges(re, @" PAGE ", @" NUMPAGES ");
			}
			catch
			{ }
			finally
			{
				re.BeforePagePaint -= re_BeforePagePaint;
			}
		}

		/// <summary>
		/// Loads the source file into re and exports it. The numbers are written by
		/// re_BeforePagePaint instead of the stored ranges. Detaching before attaching keeps the
		/// handler from being subscribed twice.
		/// </summary>
		public void ExportToPdfPre1089(string filename, string source, string pageRange, int currentPagecount = 0, int totalPagecount = 0)
		{
			try
			{
				exportReportStartPageNumber = currentPagecount;
				exportReportTotalPageNumber = totalPagecount;

				re.BeforePagePaint -= re_BeforePagePaint;
				re.BeforePagePaint += re_BeforePagePaint;
				re.LoadDocument(source);

				PdfExportOptions opts = new PdfExportOptions();
				opts.PageRange = pageRange;
				opts.ImageQuality = PdfJpegImageQuality.High;

				re.Options.Fields.UpdateDocVariablesBeforePrint = false;
				re.ExportToPdf(filename, opts);
			}
			catch
			{ }
			finally
			{
				re.BeforePagePaint -= re_BeforePagePaint;
			}
		}

		/// <summary>
		/// Copies the control's RTF into a document server and replaces the last PAGE field found
		/// with the start number and the last NUMPAGES field with the total. The RTF is then
		/// written back.
		/// </summary>
		private void re_BeforePagePaint(object sender, BeforePagePaintEventArgs e)
		{
			RichEditControl rich = sender as RichEditControl;
			using (RichEditDocumentServer server = new RichEditDocumentServer()) //RichEditDocumentServer
			{
				server.RtfText = rich.RtfText;
				DocumentRange first = null;
				DocumentRange second = null;
				foreach (Field f in server.Document.Fields)
				{
					string r = server.Document.GetText(f.CodeRange);
					if (r.Contains("NUMPAGES"))
					{
						second = f.Range;
					}
					else if (r.Contains("PAGE"))
					{
						first = f.Range;
					}
				}
				if (first != null)
				{
					server.Document.Replace(first, exportReportStartPageNumber.ToString());
				}
				if (second != null)
				{
					server.Document.Replace(second, exportReportTotalPageNumber.ToString());
				}
				rich.RtfText = server.RtfText;
			}
		}

		#region Interface Section

		/// <summary>
		/// Checks every item in the list.
		/// </summary>
		private void btnAll_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (ListViewItem i in listView1.Items)
				{
					i.Checked = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Unchecks every item in the list.
		/// </summary>
		private void btnClear_Click(object sender, EventArgs e)
		{
			try
			{
				foreach (ListViewItem i in listView1.Items)
				{
					i.Checked = false;
				}
			}
			catch
			{
			}
		}

		#endregion

		/// <summary>
		/// Replaces the header's last PAGE field with the 1-based page number and its last NUMPAGES
		/// field with the report's page count. For example, PageIndex 0 of 3 gives "1" and "3".
		/// </summary>
		private void xrRichTextHeader_PrintOnPage(object sender, PrintOnPageEventArgs e)
		{
			var rich = sender as XRRichText;
			using (RichEditDocumentServer server = new RichEditDocumentServer()) //RichEditDocumentServer
			{
				server.RtfText = rich.Rtf;
				DocumentRange first = null;
				DocumentRange second = null;
				foreach (Field f in server.Document.Fields)
				{
					string r = server.Document.GetText(f.CodeRange);
					if (r.Contains("NUMPAGES"))
					{
						second = f.Range;
					}
					else if (r.Contains("PAGE"))
					{
						first = f.Range;
					}
				}
				if (first != null)
				{
					server.Document.Replace(first, (e.PageIndex + 1).ToString());
				}
				if (second != null)
				{
					server.Document.Replace(second, e.PageCount.ToString());
				}
				rich.Rtf = server.RtfText;
			}
		}

		#region Page Type Select

		/// <summary>
		/// Fills the combo with workbook names and selects the first. Errors, such as a project
		/// with no workbooks, are swallowed.
		/// </summary>
		void loadXlsReports()
		{
			try
			{
				cmbReports.Properties.Items.Clear();
				//add the items
				foreach (XLS x in _project.Spreadsheets)
				{
					cmbReports.Properties.Items.Add(x.Name);
				}

				//select the first
				cmbReports.SelectedIndex = 0;
			}
			catch
			{ }
		}

		/// <summary>
		/// Fills the combo with document names and selects the first.
		/// </summary>
		void loadDocReports()
		{
			try
			{
				cmbReports.Properties.Items.Clear();
				//add the items
				foreach (DOCX x in _project.Documents)
				{
					cmbReports.Properties.Items.Add(x.Name);
				}

				//select the first
				cmbReports.SelectedIndex = 0;
			}
			catch
			{
			}
		}

		/// <summary>
		/// chkDoc and chkXls share GroupIndex 0, so checking one unchecks the other. Only the newly
		/// checked button reloads the combo and rebuilds the list from the selected item.
		/// </summary>
		private void chkDoc_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!_cancelEvents)
				{
					if (chkDoc.Checked)
					{
						loadDocReports();
						Initialize(_project, _project.Document(cmbReports.SelectedItem.ToString()));
					}
				}
			}
			catch { }

		}

		private void chkXls_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (!_cancelEvents)
				{
					if (chkXls.Checked)
					{
						loadXlsReports();
						Initialize(_project, _project.XLS(cmbReports.SelectedItem.ToString()));
					}
				}
			}
			catch { }
		}

		/// <summary>
		/// Rebuilds the list around the chosen document or workbook, depending on which report-type
		/// button is checked.
		/// </summary>
		private void cmbReports_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (!_cancelEvents)
				{
					if (chkDoc.Checked)
					{
						Initialize(_project, _project.Document(cmbReports.SelectedItem.ToString()));
					}
					else
					{
						Initialize(_project, _project.XLS(cmbReports.SelectedItem.ToString()));
					}
				}
			}
			catch { }
		}

		#endregion


		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer components before the base form.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: chkDoc starts checked, and the combo and its label start hidden. Cancel
		/// closes through its DialogResult, while Create runs btnOK_Click.
		/// </summary>
		private void InitializeComponent()
		{
			btnOK = new DevExpress.XtraEditors.SimpleButton();
			btnCancel = new DevExpress.XtraEditors.SimpleButton();
			label3 = new System.Windows.Forms.Label();
			simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
			btnLeft = new DevExpress.XtraEditors.SimpleButton();
			listView1 = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			columnHeader3 = new System.Windows.Forms.ColumnHeader();
			cdlSave = new System.Windows.Forms.SaveFileDialog();
			btnAll = new DevExpress.XtraEditors.SimpleButton();
			btnClear = new DevExpress.XtraEditors.SimpleButton();
			chkDoc = new DevExpress.XtraEditors.CheckButton();
			chkXls = new DevExpress.XtraEditors.CheckButton();
			label2 = new System.Windows.Forms.Label();
			cmbReports = new DevExpress.XtraEditors.ComboBoxEdit();
			grpReportType = new DevExpress.XtraEditors.GroupControl();
			grpContents = new DevExpress.XtraEditors.GroupControl();
			((System.ComponentModel.ISupportInitialize)cmbReports.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)grpReportType).BeginInit();
			grpReportType.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)grpContents).BeginInit();
			grpContents.SuspendLayout();
			SuspendLayout();
			btnOK.Location = new System.Drawing.Point(407, 484);
			btnOK.Margin = new System.Windows.Forms.Padding(2);
			btnOK.Name = "btnOK";
			btnOK.Size = new System.Drawing.Size(70, 24);
			btnOK.TabIndex = 2;
			btnOK.Text = "Create";
			btnOK.Click += btnOK_Click;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(481, 484);
			btnCancel.Margin = new System.Windows.Forms.Padding(2);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(70, 24);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			btnCancel.ToolTip = "Do not assemble a report and exit.";
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(12, 30);
			label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(116, 13);
			label3.TabIndex = 9;
			label3.Text = "Report Organization:";
			simpleButton3.Location = new System.Drawing.Point(484, 173);
			simpleButton3.Margin = new System.Windows.Forms.Padding(2);
			simpleButton3.Name = "simpleButton3";
			simpleButton3.Size = new System.Drawing.Size(45, 24);
			simpleButton3.TabIndex = 8;
			simpleButton3.Text = "Down";
			simpleButton3.ToolTip = "Move Item Down";
			simpleButton3.Click += simpleButton3_Click;
			btnLeft.Location = new System.Drawing.Point(484, 133);
			btnLeft.Margin = new System.Windows.Forms.Padding(2);
			btnLeft.Name = "btnLeft";
			btnLeft.Size = new System.Drawing.Size(45, 24);
			btnLeft.TabIndex = 7;
			btnLeft.Text = "Up";
			btnLeft.ToolTip = "Move item up";
			btnLeft.Click += btnLeft_Click;
			listView1.CheckBoxes = true;
			listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1, columnHeader2, columnHeader3 });
			listView1.HideSelection = false;
			listView1.Location = new System.Drawing.Point(15, 45);
			listView1.Margin = new System.Windows.Forms.Padding(2);
			listView1.Name = "listView1";
			listView1.Size = new System.Drawing.Size(450, 270);
			listView1.TabIndex = 10;
			listView1.UseCompatibleStateImageBehavior = false;
			listView1.View = System.Windows.Forms.View.Details;
			columnHeader1.Text = "Type";
			columnHeader1.Width = 220;
			columnHeader2.Text = "Page";
			columnHeader3.Text = "Name";
			columnHeader3.Width = 300;
			cdlSave.Filter = "PDF Files (*.PDF)|*.PDF";
			btnAll.Location = new System.Drawing.Point(15, 319);
			btnAll.Margin = new System.Windows.Forms.Padding(2);
			btnAll.Name = "btnAll";
			btnAll.Size = new System.Drawing.Size(70, 24);
			btnAll.TabIndex = 11;
			btnAll.Text = "Check All";
			btnAll.Click += btnAll_Click;
			btnClear.Location = new System.Drawing.Point(89, 319);
			btnClear.Margin = new System.Windows.Forms.Padding(2);
			btnClear.Name = "btnClear";
			btnClear.Size = new System.Drawing.Size(70, 24);
			btnClear.TabIndex = 12;
			btnClear.Text = "Clear Checks";
			btnClear.Click += btnClear_Click;
			chkDoc.Checked = true;
			chkDoc.GroupIndex = 0;
			chkDoc.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
			chkDoc.ImageOptions.SvgImage = Resources.exporttodoc1;
			chkDoc.Location = new System.Drawing.Point(12, 31);
			chkDoc.Name = "chkDoc";
			chkDoc.Size = new System.Drawing.Size(75, 72);
			chkDoc.TabIndex = 13;
			chkDoc.Text = "Word Report";
			chkDoc.CheckedChanged += chkDoc_CheckedChanged;
			chkXls.GroupIndex = 0;
			chkXls.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
			chkXls.ImageOptions.SvgImage = Resources.exporttoxls1;
			chkXls.Location = new System.Drawing.Point(93, 31);
			chkXls.Name = "chkXls";
			chkXls.Size = new System.Drawing.Size(75, 72);
			chkXls.TabIndex = 14;
			chkXls.TabStop = false;
			chkXls.Text = "Excel Report";
			chkXls.CheckedChanged += chkXls_CheckedChanged;
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(12, 31);
			label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(45, 13);
			label2.TabIndex = 16;
			label2.Text = "Source:";
			label2.Visible = false;
			cmbReports.Location = new System.Drawing.Point(15, 46);
			cmbReports.Name = "cmbReports";
			cmbReports.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			cmbReports.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			cmbReports.Size = new System.Drawing.Size(450, 20);
			cmbReports.TabIndex = 17;
			cmbReports.Visible = false;
			cmbReports.SelectedIndexChanged += cmbReports_SelectedIndexChanged;
			grpReportType.Controls.Add(chkDoc);
			grpReportType.Controls.Add(chkXls);
			grpReportType.Location = new System.Drawing.Point(12, 12);
			grpReportType.Name = "grpReportType";
			grpReportType.Size = new System.Drawing.Size(539, 112);
			grpReportType.TabIndex = 18;
			grpReportType.Text = "Report Type";
			grpContents.Controls.Add(listView1);
			grpContents.Controls.Add(cmbReports);
			grpContents.Controls.Add(label2);
			grpContents.Controls.Add(btnLeft);
			grpContents.Controls.Add(btnClear);
			grpContents.Controls.Add(simpleButton3);
			grpContents.Controls.Add(btnAll);
			grpContents.Controls.Add(label3);
			grpContents.Location = new System.Drawing.Point(12, 130);
			grpContents.Name = "grpContents";
			grpContents.Size = new System.Drawing.Size(539, 349);
			grpContents.TabIndex = 19;
			grpContents.Text = "Report Contents";
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(562, 512);
			Controls.Add(grpContents);
			Controls.Add(btnOK);
			Controls.Add(grpReportType);
			Controls.Add(btnCancel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			IconOptions.ShowIcon = false;
			Margin = new System.Windows.Forms.Padding(2);
			Name = "frmAssembleTmiReport";
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Create PDF Report";
			Load += frmAssembleTmiReport_Load;
			((System.ComponentModel.ISupportInitialize)cmbReports.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)grpReportType).EndInit();
			grpReportType.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)grpContents).EndInit();
			grpContents.ResumeLayout(false);
			grpContents.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
