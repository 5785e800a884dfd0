/*
 * Edits one detection symbol held in _symbol: its name, colour, detection shape, display shape,
 * size limits, size range and bitmaps. Initialize copies a caller's symbol and a source image into
 * the controls and asks drawShape to build a preview in the MetaDraw control md; each change of
 * region type rebuilds it. For the image-region type the source image is shown, and after Set
 * Region two left clicks, read by the three mouse handlers, define a rectangle centred on the
 * first click that becomes imageRegion. The Symbol property writes the control values back into
 * that same held instance, and OK and Save both go through it, while Open reads a file into it and
 * runs Initialize again. Without a call to Initialize, _symbol is a fresh Symbol and _sourceImage
 * is null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using GUI;
using GUI.Elements;

namespace TubeProUI {
	public class frmShapeEditor : DevExpress.XtraEditors.XtraForm {
		/// <summary>
		/// Client-pixel position of the first left click of a gesture; the region itself is built
		/// from the logical anchor in m_lx and m_ly.
		/// </summary>
		int downX;
		int downY;
		/// <summary>
		/// Armed by btnSetRegion_Click and cleared when the second click is released, so each Set
		/// Region press draws exactly one region.
		/// </summary>
		bool setRegion;
		/// <summary>
		/// The image that regions are shown on and cut from; it is set only by Initialize.
		/// </summary>
		System.Drawing.Bitmap _sourceImage;
		/// <summary>
		/// Handle of the outline marking the current region, where 0 means no region; the Symbol
		/// property reads its bounds only when it is not 0.
		/// </summary>
		WELRONEX.MetaDraw.ObjHandle imageRegion;
		/// <summary>
		/// Left presses counted while setRegion is true: at 1 the mouse moves draw a rubber band,
		/// and at 2 the release commits the region and sets the count back to 0.
		/// </summary>
		int mClickcount;
		/// <summary>
		/// Logical coordinates of the anchor, which is the centre of the region being drawn.
		/// </summary>
		int m_lx;
		int m_ly;
		/// <summary>
		/// Handle of the temporary rubber-band rectangle, or 0 when there is none; it is removed
		/// before each redraw so that only one is shown at a time.
		/// </summary>
		WELRONEX.MetaDraw.ObjHandle mPrevStack;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraEditors.TextEdit tName;
		private DevExpress.XtraEditors.ImageComboBoxEdit cmbType;
		private System.Windows.Forms.ImageList imageList1;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		public WELRONEX.MetaDraw.MetaDraw md;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Button btnZoomOut;
		private System.Windows.Forms.Button btnZoomIn;
		private DevExpress.XtraEditors.LabelControl labelControl4;
		private DevExpress.XtraEditors.ComboBoxEdit cmbScale;
		private System.Windows.Forms.Button btnSetRegion;
		private DevExpress.XtraEditors.TextEdit tMin;
		private DevExpress.XtraEditors.LabelControl labelControl8;
		private DevExpress.XtraEditors.LabelControl labelControl7;
		private DevExpress.XtraEditors.TextEdit tMax;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.LabelControl labelControl3;
		private DevExpress.XtraEditors.ColorEdit clrShape;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.CheckEdit chkMinWidth;
		private DevExpress.XtraEditors.CheckEdit chkMaxWidth;
		private System.Windows.Forms.Button btnLoadBitmap;
		private System.Windows.Forms.OpenFileDialog cdlOpen;
		private System.Windows.Forms.SaveFileDialog cdlSave;
		private DevExpress.XtraEditors.LabelControl labelControl12;
		private DevExpress.XtraEditors.TextEdit tIncrementSize;
		private DevExpress.XtraEditors.TextEdit tEndSize;
		private DevExpress.XtraEditors.TextEdit tStartSize;
		private DevExpress.XtraEditors.LabelControl labelControl11;
		private DevExpress.XtraEditors.LabelControl labelControl10;
		private DevExpress.XtraEditors.CheckEdit chkSizeRange;
		private DevExpress.XtraEditors.LabelControl labelControl9;
		private DevExpress.XtraEditors.LabelControl labelControl13;
		private DevExpress.XtraEditors.ImageComboBoxEdit cmbDisplayType;
		private DevExpress.XtraEditors.LabelControl labelControl14;
		private System.Windows.Forms.Button btnDisplayBitmap;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox picDisplayBitmap;
		/// <summary>
		/// Replaced by the caller's instance in Initialize, so every later write through the Symbol
		/// property, and every file read by Open, lands in the caller's own object.
		/// </summary>
		private Symbol _symbol = new Symbol();


		public frmShapeEditor() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Copies a symbol into the controls and keeps it as the object that the Symbol property
		/// later writes back into. Square, EquilateralTriangle and Cross have no combo entry, so
		/// those shapes leave the current selection as it is.
		/// </summary>
		public void Initialize(System.Drawing.Bitmap sourceImage, Symbol symbol) {
			// Any exception stops the copying without a message, and the controls after the
			// failing step keep their previous values.
			try {
				// Both fields are set before any combo index changes, because a change raises
				// cmbType_SelectedIndexChanged, which calls drawShape, and drawShape reads _symbol
				// and _sourceImage.
				_symbol = symbol;
				_sourceImage = sourceImage;


				clrShape.Color = _symbol.Color;
				tName.Text = symbol.Name;
				tStartSize.Text = symbol.StartSize.ToString();
				tEndSize.Text = symbol.EndSize.ToString();
				tIncrementSize.Text = symbol.IncrementSize.ToString();
				// The three range boxes are enabled only through chkSizeRange_CheckedChanged; the
				// designer starts the box unchecked with the range boxes disabled, so an unchanged
				// false value keeps them in step.
				chkSizeRange.Checked = symbol.UseSizeRange;
				picDisplayBitmap.Image = _symbol.DisplayBitmap;
				switch (_symbol.Shape) {
					case Symbol.SymbolShape.Circle:
						cmbType.SelectedIndex = 0;
						break;
					case Symbol.SymbolShape.Square:
						break;
					case Symbol.SymbolShape.Rectangle:
						cmbType.SelectedIndex = 1;
						break;
					case Symbol.SymbolShape.Triangle:
						cmbType.SelectedIndex = 2;
						break;
					case Symbol.SymbolShape.EquilateralTriangle:
						break;
					case Symbol.SymbolShape.HorzIntersection:
						cmbType.SelectedIndex = 3;
						break;
					case Symbol.SymbolShape.DiagIntersection:
						cmbType.SelectedIndex = 4;
						break;
					case Symbol.SymbolShape.Cross:
						break;
					case Symbol.SymbolShape.ImageRegion:
						cmbType.SelectedIndex = 5;
						break;
					case Symbol.SymbolShape.Bitmap:
						cmbType.SelectedIndex = 6;
						break;
				}
				// The display combo has no Image Region entry, so Bitmap is index 5 here but index
				// 6 in cmbType.
				switch (_symbol.DisplayShape) {
					case Symbol.SymbolShape.Circle:
						cmbDisplayType.SelectedIndex = 0;
						break;
					case Symbol.SymbolShape.Square:
						break;
					case Symbol.SymbolShape.Rectangle:
						cmbDisplayType.SelectedIndex = 1;
						break;
					case Symbol.SymbolShape.Triangle:
						cmbDisplayType.SelectedIndex = 2;
						break;
					case Symbol.SymbolShape.EquilateralTriangle:
						break;
					case Symbol.SymbolShape.HorzIntersection:
						cmbDisplayType.SelectedIndex = 3;
						break;
					case Symbol.SymbolShape.DiagIntersection:
						cmbDisplayType.SelectedIndex = 4;
						break;
					case Symbol.SymbolShape.Cross:
						break;
					case Symbol.SymbolShape.Bitmap:
						cmbDisplayType.SelectedIndex = 5;
						break;
				}
				// The sizes are written as text even when their limit is off; the Symbol property
				// parses them whether or not the box is enabled.
				tMax.Text = _symbol.MaxSize.ToString();
				tMin.Text = _symbol.MinSize.ToString();
				chkMaxWidth.Checked = _symbol.LimitMaxSize;
				chkMinWidth.Checked = _symbol.LimitMinSize;
				tMax.Enabled = chkMaxWidth.Checked;
				tMin.Enabled = chkMinWidth.Checked;

				// The buttons are enabled the same way in drawShape, but this also covers an index
				// that did not change and so raised no SelectedIndexChanged.
				if (cmbType.SelectedIndex == 5)
					btnSetRegion.Enabled = true;
				else
					btnSetRegion.Enabled = false;

				if (cmbType.SelectedIndex == 6)
					btnLoadBitmap.Enabled = true;
				else
					btnLoadBitmap.Enabled = false;


				// When the index changed, the event handler has already drawn once, so in that
				// case the preview is built twice.
				drawShape();
			} catch {
			}
		}

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmShapeEditor));
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.picDisplayBitmap = new System.Windows.Forms.PictureBox();
			this.btnDisplayBitmap = new System.Windows.Forms.Button();
			this.clrShape = new DevExpress.XtraEditors.ColorEdit();
			this.cmbDisplayType = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tName = new DevExpress.XtraEditors.TextEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
			this.cmbType = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.md = new WELRONEX.MetaDraw.MetaDraw();
			this.panel5 = new System.Windows.Forms.Panel();
			this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
			this.tIncrementSize = new DevExpress.XtraEditors.TextEdit();
			this.tEndSize = new DevExpress.XtraEditors.TextEdit();
			this.tStartSize = new DevExpress.XtraEditors.TextEdit();
			this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
			this.chkSizeRange = new DevExpress.XtraEditors.CheckEdit();
			this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
			this.chkMinWidth = new DevExpress.XtraEditors.CheckEdit();
			this.chkMaxWidth = new DevExpress.XtraEditors.CheckEdit();
			this.tMin = new DevExpress.XtraEditors.TextEdit();
			this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
			this.tMax = new DevExpress.XtraEditors.TextEdit();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btnLoadBitmap = new System.Windows.Forms.Button();
			this.btnSetRegion = new System.Windows.Forms.Button();
			this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
			this.cmbScale = new DevExpress.XtraEditors.ComboBoxEdit();
			this.btnZoomOut = new System.Windows.Forms.Button();
			this.btnZoomIn = new System.Windows.Forms.Button();
			this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
			this.cdlSave = new System.Windows.Forms.SaveFileDialog();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picDisplayBitmap)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.clrShape.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbDisplayType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.md)).BeginInit();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tIncrementSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tEndSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tStartSize.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSizeRange.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMinWidth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMaxWidth.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tMin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tMax.Properties)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbScale.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.tableLayoutPanel1);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(610, 536);
			this.panelControl1.TabIndex = 0;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 208F));
			this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 58F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(606, 532);
			this.tableLayoutPanel1.TabIndex = 0;
			this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.btnOpen);
			this.panel4.Controls.Add(this.btnSave);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel4.Location = new System.Drawing.Point(3, 505);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(189, 24);
			this.panel4.TabIndex = 3;
			// 
			// btnOpen
			// 
			this.btnOpen.ForeColor = System.Drawing.Color.Black;
			this.btnOpen.Location = new System.Drawing.Point(0, 0);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(87, 24);
			this.btnOpen.TabIndex = 13;
			this.btnOpen.Text = "Open";
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnSave
			// 
			this.btnSave.ForeColor = System.Drawing.Color.Black;
			this.btnSave.Location = new System.Drawing.Point(91, 0);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(87, 24);
			this.btnSave.TabIndex = 12;
			this.btnSave.Text = "Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// panel1
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.panel1, 2);
			this.panel1.Controls.Add(this.picDisplayBitmap);
			this.panel1.Controls.Add(this.btnDisplayBitmap);
			this.panel1.Controls.Add(this.clrShape);
			this.panel1.Controls.Add(this.cmbDisplayType);
			this.panel1.Controls.Add(this.tName);
			this.panel1.Controls.Add(this.labelControl5);
			this.panel1.Controls.Add(this.labelControl13);
			this.panel1.Controls.Add(this.cmbType);
			this.panel1.Controls.Add(this.labelControl2);
			this.panel1.Controls.Add(this.labelControl1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(600, 52);
			this.panel1.TabIndex = 0;
			// 
			// picDisplayBitmap
			// 
			this.picDisplayBitmap.Location = new System.Drawing.Point(458, 28);
			this.picDisplayBitmap.Name = "picDisplayBitmap";
			this.picDisplayBitmap.Size = new System.Drawing.Size(24, 21);
			this.picDisplayBitmap.TabIndex = 25;
			this.picDisplayBitmap.TabStop = false;
			// 
			// btnDisplayBitmap
			// 
			this.btnDisplayBitmap.Enabled = false;
			this.btnDisplayBitmap.ForeColor = System.Drawing.Color.Black;
			this.btnDisplayBitmap.Location = new System.Drawing.Point(484, 26);
			this.btnDisplayBitmap.Name = "btnDisplayBitmap";
			this.btnDisplayBitmap.Size = new System.Drawing.Size(34, 23);
			this.btnDisplayBitmap.TabIndex = 24;
			this.btnDisplayBitmap.Text = "...";
			this.toolTip1.SetToolTip(this.btnDisplayBitmap, "Load Display Bitmap");
			this.btnDisplayBitmap.UseVisualStyleBackColor = true;
			this.btnDisplayBitmap.Click += new System.EventHandler(this.btnDisplayBitmap_Click);
			// 
			// clrShape
			// 
			this.clrShape.EditValue = System.Drawing.Color.Empty;
			this.clrShape.Location = new System.Drawing.Point(91, 29);
			this.clrShape.Name = "clrShape";
			this.clrShape.Properties.AllowMouseWheel = false;
			this.clrShape.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.clrShape.Size = new System.Drawing.Size(117, 20);
			this.clrShape.TabIndex = 8;
			// 
			// cmbDisplayType
			// 
			this.cmbDisplayType.EditValue = "circle";
			this.cmbDisplayType.Location = new System.Drawing.Point(295, 29);
			this.cmbDisplayType.Name = "cmbDisplayType";
			this.cmbDisplayType.Properties.AllowMouseWheel = false;
			this.cmbDisplayType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbDisplayType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circle", "circle", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Rectangle", "rectangle", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Triangle", "triangle", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Horizontal Lines", "intersection", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Diagonal Lines", "diaginter", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Bitmap", "bitmap", -1)});
			this.cmbDisplayType.Properties.SmallImages = this.imageList1;
			this.cmbDisplayType.Size = new System.Drawing.Size(159, 20);
			this.cmbDisplayType.TabIndex = 23;
			this.cmbDisplayType.SelectedIndexChanged += new System.EventHandler(this.cmbDisplayType_SelectedIndexChanged);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "circle");
			this.imageList1.Images.SetKeyName(1, "rectangle");
			this.imageList1.Images.SetKeyName(2, "triangle");
			this.imageList1.Images.SetKeyName(3, "area");
			this.imageList1.Images.SetKeyName(4, "intersecthorz");
			this.imageList1.Images.SetKeyName(5, "intersectdiag");
			// 
			// tName
			// 
			this.tName.Location = new System.Drawing.Point(91, 5);
			this.tName.Name = "tName";
			this.tName.Size = new System.Drawing.Size(117, 20);
			this.tName.TabIndex = 6;
			// 
			// labelControl5
			// 
			this.labelControl5.Location = new System.Drawing.Point(8, 32);
			this.labelControl5.Name = "labelControl5";
			this.labelControl5.Size = new System.Drawing.Size(61, 13);
			this.labelControl5.TabIndex = 7;
			this.labelControl5.Text = "Draw Color:";
			// 
			// labelControl13
			// 
			this.labelControl13.Location = new System.Drawing.Point(215, 32);
			this.labelControl13.Name = "labelControl13";
			this.labelControl13.Size = new System.Drawing.Size(65, 13);
			this.labelControl13.TabIndex = 22;
			this.labelControl13.Text = "Draw Shape:";
			// 
			// cmbType
			// 
			this.cmbType.EditValue = "circle";
			this.cmbType.Location = new System.Drawing.Point(295, 5);
			this.cmbType.Name = "cmbType";
			this.cmbType.Properties.AllowMouseWheel = false;
			this.cmbType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Circular Region", "circle", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Rectangular Region", "rectangle", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Triangular Region", "triangle", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Horizontal Intersection Region", "intersection", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Diagonal Intersection Region", "diaginter", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Image Region", "image", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Bitmap", "bitmap", -1)});
			this.cmbType.Properties.SmallImages = this.imageList1;
			this.cmbType.Size = new System.Drawing.Size(223, 20);
			this.cmbType.TabIndex = 5;
			this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
			// 
			// labelControl2
			// 
			this.labelControl2.Location = new System.Drawing.Point(215, 8);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(67, 13);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Region Type:";
			// 
			// labelControl1
			// 
			this.labelControl1.Location = new System.Drawing.Point(8, 8);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(32, 13);
			this.labelControl1.TabIndex = 3;
			this.labelControl1.Text = "Name:";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.btnCancel);
			this.panel2.Controls.Add(this.btnOK);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(401, 505);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(202, 24);
			this.panel2.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.ForeColor = System.Drawing.Color.Black;
			this.btnCancel.Location = new System.Drawing.Point(110, 0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(87, 24);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.ForeColor = System.Drawing.Color.Black;
			this.btnOK.Location = new System.Drawing.Point(15, 0);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(87, 24);
			this.btnOK.TabIndex = 12;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// panel3
			// 
			this.tableLayoutPanel1.SetColumnSpan(this.panel3, 2);
			this.panel3.Controls.Add(this.groupBox2);
			this.panel3.Controls.Add(this.groupBox1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(3, 61);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(600, 438);
			this.panel3.TabIndex = 2;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.md);
			this.groupBox2.Controls.Add(this.panel5);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(495, 438);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Region";
			// 
			// md
			// 
			this.md.Dock = System.Windows.Forms.DockStyle.Fill;
			this.md.GridAlign = true;
			this.md.GridHeight = 1;
			this.md.GridWidth = 1;
			this.md.Location = new System.Drawing.Point(3, 18);
			this.md.Name = "md";
			this.md.PictureType = WELRONEX.MetaDraw.PictureType.Erect;
			this.md.ScrollBars = WELRONEX.MetaDraw.ScrollBarStyle.Automatic;
			this.md.Size = new System.Drawing.Size(489, 294);
			this.md.TabIndex = 23;
			this.md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.Baseline;
			this.md.WarningForUnsupportedOperatingSystem = false;
			this.md.MouseDown += new System.Windows.Forms.MouseEventHandler(this.md_MouseDown);
			this.md.MouseMove += new System.Windows.Forms.MouseEventHandler(this.md_MouseMove);
			this.md.MouseUp += new System.Windows.Forms.MouseEventHandler(this.md_MouseUp);
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.labelControl14);
			this.panel5.Controls.Add(this.labelControl12);
			this.panel5.Controls.Add(this.tIncrementSize);
			this.panel5.Controls.Add(this.tEndSize);
			this.panel5.Controls.Add(this.tStartSize);
			this.panel5.Controls.Add(this.labelControl11);
			this.panel5.Controls.Add(this.labelControl10);
			this.panel5.Controls.Add(this.chkSizeRange);
			this.panel5.Controls.Add(this.labelControl9);
			this.panel5.Controls.Add(this.chkMinWidth);
			this.panel5.Controls.Add(this.chkMaxWidth);
			this.panel5.Controls.Add(this.tMin);
			this.panel5.Controls.Add(this.labelControl8);
			this.panel5.Controls.Add(this.labelControl7);
			this.panel5.Controls.Add(this.tMax);
			this.panel5.Controls.Add(this.labelControl6);
			this.panel5.Controls.Add(this.labelControl3);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel5.Location = new System.Drawing.Point(3, 312);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(489, 123);
			this.panel5.TabIndex = 0;
			this.panel5.Paint += new System.Windows.Forms.PaintEventHandler(this.panel5_Paint);
			// 
			// labelControl14
			// 
			this.labelControl14.Location = new System.Drawing.Point(19, 6);
			this.labelControl14.Name = "labelControl14";
			this.labelControl14.Size = new System.Drawing.Size(98, 13);
			this.labelControl14.TabIndex = 22;
			this.labelControl14.Text = "Detection Settings:";
			// 
			// labelControl12
			// 
			this.labelControl12.Location = new System.Drawing.Point(436, 93);
			this.labelControl12.Name = "labelControl12";
			this.labelControl12.Size = new System.Drawing.Size(18, 13);
			this.labelControl12.TabIndex = 21;
			this.labelControl12.Text = "pxl.";
			// 
			// tIncrementSize
			// 
			this.tIncrementSize.EditValue = "5";
			this.tIncrementSize.Enabled = false;
			this.tIncrementSize.Location = new System.Drawing.Point(373, 90);
			this.tIncrementSize.Name = "tIncrementSize";
			this.tIncrementSize.Size = new System.Drawing.Size(56, 20);
			this.tIncrementSize.TabIndex = 20;
			// 
			// tEndSize
			// 
			this.tEndSize.EditValue = "40";
			this.tEndSize.Enabled = false;
			this.tEndSize.Location = new System.Drawing.Point(252, 90);
			this.tEndSize.Name = "tEndSize";
			this.tEndSize.Size = new System.Drawing.Size(56, 20);
			this.tEndSize.TabIndex = 19;
			// 
			// tStartSize
			// 
			this.tStartSize.EditValue = "20";
			this.tStartSize.Enabled = false;
			this.tStartSize.Location = new System.Drawing.Point(106, 90);
			this.tStartSize.Name = "tStartSize";
			this.tStartSize.Size = new System.Drawing.Size(56, 20);
			this.tStartSize.TabIndex = 18;
			// 
			// labelControl11
			// 
			this.labelControl11.Location = new System.Drawing.Point(314, 93);
			this.labelControl11.Name = "labelControl11";
			this.labelControl11.Size = new System.Drawing.Size(54, 13);
			this.labelControl11.TabIndex = 17;
			this.labelControl11.Text = "Increment:";
			// 
			// labelControl10
			// 
			this.labelControl10.Location = new System.Drawing.Point(194, 93);
			this.labelControl10.Name = "labelControl10";
			this.labelControl10.Size = new System.Drawing.Size(46, 13);
			this.labelControl10.TabIndex = 16;
			this.labelControl10.Text = "End Size:";
			// 
			// chkSizeRange
			// 
			this.chkSizeRange.AutoSizeInLayoutControl = true;
			this.chkSizeRange.Location = new System.Drawing.Point(27, 68);
			this.chkSizeRange.Name = "chkSizeRange";
			this.chkSizeRange.Properties.Caption = "Use Size Range: ";
			this.chkSizeRange.Size = new System.Drawing.Size(281, 19);
			this.chkSizeRange.TabIndex = 15;
			this.chkSizeRange.CheckedChanged += new System.EventHandler(this.chkSizeRange_CheckedChanged);
			// 
			// labelControl9
			// 
			this.labelControl9.Location = new System.Drawing.Point(27, 93);
			this.labelControl9.Name = "labelControl9";
			this.labelControl9.Size = new System.Drawing.Size(50, 13);
			this.labelControl9.TabIndex = 14;
			this.labelControl9.Text = "Start Size:";
			// 
			// chkMinWidth
			// 
			this.chkMinWidth.AutoSizeInLayoutControl = true;
			this.chkMinWidth.Location = new System.Drawing.Point(194, 23);
			this.chkMinWidth.Name = "chkMinWidth";
			this.chkMinWidth.Properties.Caption = "Limit Min. Region Size";
			this.chkMinWidth.Size = new System.Drawing.Size(222, 19);
			this.chkMinWidth.TabIndex = 13;
			this.chkMinWidth.CheckedChanged += new System.EventHandler(this.chkMinWidth_CheckedChanged);
			// 
			// chkMaxWidth
			// 
			this.chkMaxWidth.AutoSizeInLayoutControl = true;
			this.chkMaxWidth.Location = new System.Drawing.Point(27, 23);
			this.chkMaxWidth.Name = "chkMaxWidth";
			this.chkMaxWidth.Properties.Caption = "Limit Max. Region Size";
			this.chkMaxWidth.Size = new System.Drawing.Size(148, 19);
			this.chkMaxWidth.TabIndex = 12;
			this.chkMaxWidth.CheckedChanged += new System.EventHandler(this.chkMaxWidth_CheckedChanged);
			// 
			// tMin
			// 
			this.tMin.Enabled = false;
			this.tMin.Location = new System.Drawing.Point(252, 45);
			this.tMin.Name = "tMin";
			this.tMin.Size = new System.Drawing.Size(56, 20);
			this.tMin.TabIndex = 11;
			// 
			// labelControl8
			// 
			this.labelControl8.Location = new System.Drawing.Point(315, 48);
			this.labelControl8.Name = "labelControl8";
			this.labelControl8.Size = new System.Drawing.Size(18, 13);
			this.labelControl8.TabIndex = 10;
			this.labelControl8.Text = "pxl.";
			// 
			// labelControl7
			// 
			this.labelControl7.Location = new System.Drawing.Point(169, 48);
			this.labelControl7.Name = "labelControl7";
			this.labelControl7.Size = new System.Drawing.Size(18, 13);
			this.labelControl7.TabIndex = 9;
			this.labelControl7.Text = "pxl.";
			// 
			// tMax
			// 
			this.tMax.Enabled = false;
			this.tMax.Location = new System.Drawing.Point(106, 45);
			this.tMax.Name = "tMax";
			this.tMax.Size = new System.Drawing.Size(56, 20);
			this.tMax.TabIndex = 8;
			// 
			// labelControl6
			// 
			this.labelControl6.Location = new System.Drawing.Point(196, 48);
			this.labelControl6.Name = "labelControl6";
			this.labelControl6.Size = new System.Drawing.Size(46, 13);
			this.labelControl6.TabIndex = 6;
			this.labelControl6.Text = "Min Size:";
			// 
			// labelControl3
			// 
			this.labelControl3.Location = new System.Drawing.Point(27, 48);
			this.labelControl3.Name = "labelControl3";
			this.labelControl3.Size = new System.Drawing.Size(47, 13);
			this.labelControl3.TabIndex = 4;
			this.labelControl3.Text = "Max Size:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnLoadBitmap);
			this.groupBox1.Controls.Add(this.btnSetRegion);
			this.groupBox1.Controls.Add(this.labelControl4);
			this.groupBox1.Controls.Add(this.cmbScale);
			this.groupBox1.Controls.Add(this.btnZoomOut);
			this.groupBox1.Controls.Add(this.btnZoomIn);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.groupBox1.Location = new System.Drawing.Point(495, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(105, 438);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Tools";
			// 
			// btnLoadBitmap
			// 
			this.btnLoadBitmap.Enabled = false;
			this.btnLoadBitmap.ForeColor = System.Drawing.Color.Black;
			this.btnLoadBitmap.Location = new System.Drawing.Point(9, 175);
			this.btnLoadBitmap.Name = "btnLoadBitmap";
			this.btnLoadBitmap.Size = new System.Drawing.Size(87, 23);
			this.btnLoadBitmap.TabIndex = 19;
			this.btnLoadBitmap.Text = "Load Image";
			this.toolTip1.SetToolTip(this.btnLoadBitmap, "Load bitmap to detect in main image");
			this.btnLoadBitmap.UseVisualStyleBackColor = true;
			this.btnLoadBitmap.Click += new System.EventHandler(this.btnLoadBitmap_Click);
			// 
			// btnSetRegion
			// 
			this.btnSetRegion.Enabled = false;
			this.btnSetRegion.ForeColor = System.Drawing.Color.Black;
			this.btnSetRegion.Location = new System.Drawing.Point(9, 145);
			this.btnSetRegion.Name = "btnSetRegion";
			this.btnSetRegion.Size = new System.Drawing.Size(87, 23);
			this.btnSetRegion.TabIndex = 18;
			this.btnSetRegion.Text = "Set Region";
			this.toolTip1.SetToolTip(this.btnSetRegion, "Set the detection region/area");
			this.btnSetRegion.UseVisualStyleBackColor = true;
			this.btnSetRegion.Click += new System.EventHandler(this.btnSetRegion_Click);
			// 
			// labelControl4
			// 
			this.labelControl4.Location = new System.Drawing.Point(14, 72);
			this.labelControl4.Name = "labelControl4";
			this.labelControl4.Size = new System.Drawing.Size(60, 13);
			this.labelControl4.TabIndex = 16;
			this.labelControl4.Text = "Zoom Level:";
			// 
			// cmbScale
			// 
			this.cmbScale.EditValue = "100%";
			this.cmbScale.Location = new System.Drawing.Point(14, 91);
			this.cmbScale.Name = "cmbScale";
			this.cmbScale.Properties.AllowMouseWheel = false;
			this.cmbScale.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbScale.Properties.Items.AddRange(new object[] {
            "100%",
            "200%",
            "300%",
            "400%",
            "500%",
            "600%",
            "700%",
            "800%",
            "900%",
            "1000%",
            "1200%",
            "1400%",
            "1600%",
            "2000%"});
			this.cmbScale.Properties.EditValueChanged += new System.EventHandler(this.cmbScale_Properties_EditValueChanged);
			this.cmbScale.Size = new System.Drawing.Size(83, 20);
			this.cmbScale.TabIndex = 15;
			this.cmbScale.EditValueChanged += new System.EventHandler(this.cmbScale_EditValueChanged);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.ForeColor = System.Drawing.Color.Black;
			this.btnZoomOut.Location = new System.Drawing.Point(10, 46);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(87, 23);
			this.btnZoomOut.TabIndex = 14;
			this.btnZoomOut.Text = "Zoom Out";
			this.btnZoomOut.UseVisualStyleBackColor = true;
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.ForeColor = System.Drawing.Color.Black;
			this.btnZoomIn.Location = new System.Drawing.Point(10, 17);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(87, 23);
			this.btnZoomIn.TabIndex = 13;
			this.btnZoomIn.Text = "Zoom In";
			this.btnZoomIn.UseVisualStyleBackColor = true;
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// frmShapeEditor
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(610, 536);
			this.Controls.Add(this.panelControl1);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.IconOptions.ShowIcon = false;
			this.Name = "frmShapeEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Detection Region Editor";
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picDisplayBitmap)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.clrShape.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbDisplayType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbType.Properties)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.md)).EndInit();
			this.panel5.ResumeLayout(false);
			this.panel5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.tIncrementSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tEndSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tStartSize.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkSizeRange.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMinWidth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkMaxWidth.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tMin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tMax.Properties)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbScale.Properties)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Rebuilds the preview on a fixed 32 by 32 logical canvas. The outline shapes sit inside
		/// 1..30 so a one-pixel border stays clear, and the two line shapes run edge to edge
		/// through the centre at 16. Index 5 shows the source image for region editing and index 6
		/// shows the stored bitmap.
		/// </summary>
		private void drawShape() {
			try {
				// Erect mode is used while the canvas is rebuilt; ZoomAll at the end switches md
				// to Zoom so that the picture fits the control.
				md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Erect;
				md.Clear();
				md.ScaleUnits = WELRONEX.MetaDraw.ScaleUnits.Screens;
				md.OrigHeight = 32;
				md.OrigWidth = 32;
				md.PicXOfs = 0;
				md.PicYOfs = 0;
				md.PicXSize = 32;
				md.PicYSize = 32;
				md.PicWidth = 32;
				md.PicHeight = 32;
				// Editing is off for the plain shape previews; only case 5 switches md to Cut
				// mode.
				md.EditMode = WELRONEX.MetaDraw.EditMode.NoEdit;
				// The cases follow the item order of cmbType, which runs circle, rectangle,
				// triangle, horizontal, diagonal, image and bitmap, the same order Initialize maps
				// the shapes to.
				switch (cmbType.SelectedIndex) {
					case 0:
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Oval, 1, 1, 30, 30);
						break;
					case 1:
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Rectangle, 1, 1, 30, 30);
						break;
					case 2:
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.TriangleDown, 1, 1, 30, 30);
						break;
					case 3:
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Line, 0, 16, 32, 16);
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Line, 16, 0, 16, 32);
						break;
					case 4:
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Line, 0, 0, 32, 32);
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Line, 0, 32, 32, 0);
						break;
					case 5:
						// The outline that loadSourceImage adds replaces imageRegion, so a region
						// drawn earlier but never saved is lost whenever the type is reselected.
						loadSourceImage();
						md.EditMode = WELRONEX.MetaDraw.EditMode.Cut;
						md.Cursor = Cursors.Arrow;
						break;
					case 6:
						// With no stored bitmap the canvas stays empty, and Load Image is the only
						// way to fill it.
						if ((_symbol.Bitmap != null))
							md.LoadPicture(_symbol.Bitmap, WELRONEX.MetaDraw.PictureSource.EmbeddedImage);
						break;
				}

				if (cmbType.SelectedIndex == 5)
					btnSetRegion.Enabled = true;
				else
					btnSetRegion.Enabled = false;

				if (cmbType.SelectedIndex == 6)
					btnLoadBitmap.Enabled = true;
				else
					btnLoadBitmap.Enabled = false;

				// This also runs after case 5, so the source image is fitted to the control rather
				// than kept at the size loadSourceImage gave it.
				ZoomAll();
			} catch {
			}
		}

		/// <summary>
		/// Reads the controls back into the held symbol and returns that same instance. The case
		/// strings must match the item values set on the combos. If a size text does not parse, the
		/// user is told and null is returned; the fields written before that point stay updated.
		/// </summary>
		public Symbol Symbol {
			get {
				try {
					_symbol.Name = tName.Text;
					_symbol.Color = clrShape.Color;
					// EditValue holds the item value strings set in InitializeComponent, not the
					// captions. A null EditValue throws here and takes the catch path, and a value
					// that no case matches leaves Shape as it was.
					switch (cmbType.EditValue.ToString()) {
						case "circle":
							_symbol.Shape = Symbol.SymbolShape.Circle;
							break;
						case "rectangle":
							_symbol.Shape = Symbol.SymbolShape.Rectangle;
							break;
						case "triangle":
							_symbol.Shape = Symbol.SymbolShape.Triangle;
							break;
						case "intersection":
							_symbol.Shape = Symbol.SymbolShape.HorzIntersection;
							break;
						case "diaginter":
							_symbol.Shape = Symbol.SymbolShape.DiagIntersection;
							break;
						case "image":
							_symbol.Shape = Symbol.SymbolShape.ImageRegion;
							break;
						case "bitmap":
							_symbol.Shape = Symbol.SymbolShape.Bitmap;
							break;
					}
					switch (cmbDisplayType.EditValue.ToString()) {
						case "circle":
							_symbol.DisplayShape = Symbol.SymbolShape.Circle;
							break;
						case "rectangle":
							_symbol.DisplayShape = Symbol.SymbolShape.Rectangle;
							break;
						case "triangle":
							_symbol.DisplayShape = Symbol.SymbolShape.Triangle;
							break;
						case "intersection":
							_symbol.DisplayShape = Symbol.SymbolShape.HorzIntersection;
							break;
						case "diaginter":
							_symbol.DisplayShape = Symbol.SymbolShape.DiagIntersection;
							break;
						case "bitmap":
							_symbol.DisplayShape = Symbol.SymbolShape.Bitmap;
							break;
					}

					// Both sizes are parsed even when their limit box is unchecked, so bad text in
					// a disabled box still makes the whole property return null. Empty text throws
					// FormatException.
					_symbol.MaxSize = Convert.ToInt32(tMax.Text);
					_symbol.MinSize = Convert.ToInt32(tMin.Text);
					_symbol.LimitMaxSize = chkMaxWidth.Checked;
					_symbol.LimitMinSize = chkMinWidth.Checked;
					// Takes the region rectangle's logical bounds as the symbol geometry, then
					// cuts its bitmap from the source image using that geometry. The geometry has
					// to be set before GetSymbolShapeImage is called.
					if (_symbol.Shape == Symbol.SymbolShape.ImageRegion) {
						// With no outline drawn, the symbol keeps its previous geometry and
						// Bitmap.
						if (imageRegion != 0) {
							md.Current = imageRegion;
							Rectangle bounds = md.ObjGetBounds(WELRONEX.MetaDraw.CoordType.Logical);
							_symbol.Width = bounds.Width;
							_symbol.Height = bounds.Height;
							_symbol.X = bounds.X;
							_symbol.Y = bounds.Y;
							_symbol.Bitmap = SectionUtilities.GetSymbolShapeImage(_sourceImage, _symbol, 0, 0);
						}
					}
					_symbol.StartSize = Convert.ToInt32(tStartSize.Text);
					_symbol.EndSize = Convert.ToInt32(tEndSize.Text);
					_symbol.IncrementSize = Convert.ToInt32(tIncrementSize.Text);
					_symbol.UseSizeRange = chkSizeRange.Checked;
					// Each call rewrites the held instance again and, for image regions, cuts a
					// new bitmap again, so both OK and Save repeat this work.
					return _symbol;
				} catch (Exception ex) {
					MessageBox.Show(ex.Message);
					return null;
				}
			}
		}

		/// <summary>
		/// Fits the whole picture to the control.
		/// </summary>
		public void ZoomAll() {
			try {
				// Both ZoomValue(100) and drawShape come here, which is why 100% in the scale
				// combo means fit to window.
				md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Zoom;
			} catch {
			}
		}

		/// <summary>
		///   Zoom into the picture box.
		/// </summary>
		public void ZoomIn() {
			try {
				md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Normal;
				md.ScrollCheck = false;
				// Offsets are scaled with the sizes so the visible area keeps its relative
				// position. Scroll checking is off while both axes change and is switched back on
				// afterwards.
				md.PicXSize = md.PicXSize * 1.1F;
				// Each click scales by 1.1, so a 320-unit width becomes 352, and two clicks give a
				// factor of 1.21.
				md.PicYSize = md.PicYSize * 1.1F;
				md.PicXOfs = md.PicXOfs * 1.1F;
				md.PicYOfs = md.PicYOfs * 1.1F;
				md.ScrollCheck = true;
			} catch {
			}
		}

		/// <summary>
		///   Zoom out of the picture box.
		/// </summary>
		public void ZoomOut() {
			try {
				md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Normal;
				md.ScrollCheck = false;
				// Dividing by 1.1 undoes one ZoomIn, apart from float rounding: 352 goes back to
				// 320.
				md.PicXSize = md.PicXSize / 1.1F;
				md.PicYSize = md.PicYSize / 1.1F;
				md.PicXOfs = md.PicXOfs / 1.1F;
				md.PicYOfs = md.PicYOfs / 1.1F;
				md.ScrollCheck = true;
			} catch {
			}
		}

		/// <summary>
		/// A value of 100 means fit to window, not actual size. Any other value scales from the
		/// image's pixel size, so 300 on a 640 by 480 image gives 1920 by 1440.
		/// </summary>
		private void ZoomValue(int percent) {
			try {
				if (percent == 100) {
					ZoomAll();
				} else {
					md.AutoScale = WELRONEX.MetaDraw.AutoScaleMode.Normal;
					md.ScrollCheck = false;
					// Unlike ZoomIn and ZoomOut, the offsets are left alone here, so the visible
					// corner does not move with the new size.
					md.PicXSize = md.Picture.Image.Width * percent * 0.01F;
					md.PicYSize = md.Picture.Image.Height * percent * 0.01F;
					md.ScrollCheck = true;
				}
			} catch {
			}
		}
		/// <summary>
		/// Shows the source image, scrolled and sized to the symbol's stored rectangle, and marks
		/// that rectangle with a dotted red outline. The outline becomes imageRegion, so the Symbol
		/// property can read its bounds later.
		/// </summary>
		private void loadSourceImage() {
			try {

				md.LoadPicture(_sourceImage, WELRONEX.MetaDraw.PictureSource.EmbeddedImage);

				// The view is sized and scrolled to the stored rectangle, with width and height as
				// the size and X and Y as the offset.
				md.ScaleUnits = WELRONEX.MetaDraw.ScaleUnits.Screens;
				md.PicXSize = _symbol.Width;
				md.PicYSize = _symbol.Height;
				md.PicXOfs = _symbol.X;
				md.PicYOfs = _symbol.Y;
				// The corners come from the stored geometry: X 10 with Width 20 gives a rectangle
				// from 10 to 30 on that axis.
				md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Rectangle, _symbol.X, _symbol.Y, _symbol.X + _symbol.Width, _symbol.Y + _symbol.Height);
				// The style properties are set while the new rectangle is md.Current.
				md.FillStyle = WELRONEX.MetaDraw.FillStyle.Transparent;
				imageRegion = md.Current;
				md.LineStyle = WELRONEX.MetaDraw.LineStyle.Dot;
				md.LineColor = Color.Red;
			} catch {
			}
		}

		/// <summary>
		/// For example, a 640-wide image shown at PicXSize 320 gives 200. Any failure returns 1.
		/// </summary>
		private int calculateScaleValue() {
			try {
				// Convert.ToInt32 on a float rounds to the nearest integer, with halves going to
				// the even neighbour, so both 199.5 and 200.5 give 200.
				return Convert.ToInt32((md.Picture.Image.Width / md.PicXSize) * 100F);
			} catch {
				return 1;
			}
		}

		/// <summary>
		/// The first left click stores the anchor in logical units. While setRegion is set, each
		/// press also removes the rubber-band rectangle and counts toward the two clicks that
		/// finish the region.
		/// </summary>
		private void md_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				// The anchor is recorded only at count 0, so the second press does not move it.
				// While setRegion is false the count stays 0, and every left click just replaces
				// the anchor.
				if (mClickcount == 0) {
					downX = (e.X);
					downY = (e.Y);
					m_lx = md.ClientToLogicX(e.X);
					m_ly = md.ClientToLogicY(e.Y);
				}
				if (setRegion) {
					// The second press removes the rubber band, and the release then draws the
					// final outline.
					if (mPrevStack != 0) {
						md.RemoveObject(mPrevStack);
						mPrevStack = 0;
					}
					mClickcount++;
				}
			}
		}


		private void md_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				// Only plain moves with no button held update the rubber band, and only between
				// the first and second click.
				if (e.Button == 0) {
					int lx = md.ClientToLogicX(e.X);
					int ly = md.ClientToLogicY(e.Y);
					if ((mClickcount == 1) && (setRegion)) {
						if (mPrevStack != 0) {
							md.RemoveObject(mPrevStack);
							mPrevStack = 0;
						}
						// The anchor is the centre and the pointer gives the half-extent on each
						// axis. An anchor at (10,10) with the pointer at (14,7) gives width 4 and
						// height 3, so the rectangle runs from (6,7) to (14,13).
						int width = Math.Abs(lx - m_lx);
						int height = Math.Abs(ly - m_ly);
						int x = m_lx - width;
						int y = m_ly - height;
						// The far corner is the anchor plus twice the half-extent, which keeps the
						// anchor at the centre.
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Rectangle, x, y, x + (width * 2), y + (height * 2));
						md.FillStyle = WELRONEX.MetaDraw.FillStyle.Transparent;
						mPrevStack = md.Current;
						md.LineStyle = WELRONEX.MetaDraw.LineStyle.Dot;
						md.LineColor = Color.Red;
					}
				}
			} catch {
			}
		}

		private void md_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			try {
				if (e.Button == MouseButtons.Left) {
					// The region is committed on the release of the second click. The old region
					// and the rubber band are replaced by a lime outline that becomes the new
					// imageRegion.
					if (mClickcount == 2) {
						if (setRegion == true) {
							if (imageRegion != 0) {
								// The old handle is not cleared here because it is overwritten a
								// few lines below.
								md.RemoveObject(imageRegion);
							}
							if (mPrevStack != 0) {
								md.RemoveObject(mPrevStack);
								mPrevStack = 0;
							}
							int lx = md.ClientToLogicX(e.X);
							int ly = md.ClientToLogicY(e.Y);
							// This uses the same centred geometry as the rubber band: an anchor at
							// (10,10) with the release at (4,13) gives width 6 and height 3, so
							// the rectangle runs from (4,7) to (16,13).
							int width = Math.Abs(lx - m_lx);
							int height = Math.Abs(ly - m_ly);
							int x = m_lx - width;
							int y = m_ly - height;
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.Rectangle, x, y, x + (width * 2), y + (height * 2));
							md.FillStyle = WELRONEX.MetaDraw.FillStyle.Transparent;
							imageRegion = md.Current;
							md.LineStyle = WELRONEX.MetaDraw.LineStyle.Dot;
							md.LineColor = Color.Lime;
							// Disarming stops further clicks from counting, so the committed
							// outline stays until Set Region is pressed again or drawShape
							// rebuilds the canvas.
							setRegion = false;
						}

						// The count resets even when no region is being set, so the next click
						// starts a new anchor.
						mClickcount = 0;
					}
				}
			} catch {
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e) {
			// An empty name keeps the dialog open.
			if (tName.Text == "") {
				MessageBox.Show("Please enter an object name!");
				return;
			}
			// A size that does not parse keeps the dialog open too; Symbol has told the user.
			if (this.Symbol == null) return;
			// Setting DialogResult closes a form that was opened with ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Cancel does not undo anything already written into the caller's symbol by an earlier OK
		/// attempt, a Save or an Open.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
		}

		private void cmbScale_EditValueChanged(object sender, System.EventArgs e) {
		}

		private void cmbType_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
			// This rebuilds the preview and updates the two tool buttons for the new type.
			drawShape();
		}

		private void cmbDisplayType_SelectedIndexChanged(object sender, System.EventArgs e) {
			// Index 5 is Bitmap in this combo, because it has no Image Region entry.
			btnDisplayBitmap.Enabled = (cmbDisplayType.SelectedIndex == 5);
		}

		private void btnZoomIn_Click(System.Object sender, System.EventArgs e) {
			ZoomIn();
		}

		private void btnZoomOut_Click(object sender, System.EventArgs e) {
			ZoomOut();
		}

		private void cmbScale_TextChanged(object sender, System.EventArgs e) {
		}

		private void cmbScale_Properties_EditValueChanged(object sender, EventArgs e) {
			try {
				// "300%" becomes "300 ", which Convert.ToInt32 accepts because trailing white
				// space is allowed. Text that does not parse is ignored.
				int percent = Convert.ToInt32(cmbScale.EditValue.ToString().Replace('%', ' '));
				// For example, 100% fits the picture to the window, while 300% on a 640-pixel-wide
				// image gives a width of 1920.
				ZoomValue(percent);
			} catch {
			}
		}

		/// <summary>
		/// Arms drawing: the next two left clicks on the image define a new region.
		/// </summary>
		private void btnSetRegion_Click(object sender, System.EventArgs e) {
			// Resetting the count restarts a half-finished gesture, and the next left click
			// becomes the new anchor.
			setRegion = true;
			mClickcount = 0;
		}

		private void btnLoadBitmap_Click(object sender, System.EventArgs e) {
			try {
				// The loaded image becomes the symbol's bitmap, with white made transparent, and
				// is shown in place of the preview.
				cdlOpen.Filter = "All supported image files|*.BMP;*.JPG;*PNG";
				cdlOpen.FileName = "";
				if (cdlOpen.ShowDialog() == DialogResult.OK) {
					// This replaces the detection bitmap straight away, before OK, so Cancel does
					// not bring the old bitmap back.
					_symbol.Bitmap = new Bitmap(cdlOpen.FileName);
					_symbol.Bitmap.MakeTransparent(Color.White);
					// The loaded picture stays on the canvas until drawShape runs again, for
					// example on a change of type.
					md.LoadPicture(_symbol.Bitmap, WELRONEX.MetaDraw.PictureSource.EmbeddedImage);
				}
			} catch {
			}
		}

		private void btnOpen_Click(object sender, System.EventArgs e) {
			try {
				cdlOpen.FileName = "";
				cdlOpen.Filter = "SDS Shape Files (*.SDSSHP)|*.SDSSHP";
				if (cdlOpen.ShowDialog() == DialogResult.OK) {
					// The file is read into the held symbol, and Initialize is run again so that
					// every control reflects it.
					_symbol.ReadFromFile(cdlOpen.FileName);
					// This passes the same instance back, so _symbol is unchanged and only the
					// controls and the preview are refreshed. Errors from reading the file are
					// swallowed.
					Initialize(_sourceImage, _symbol);
				}
			} catch {
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e) {
			try {
				cdlSave.FileName = "";
				cdlSave.Filter = "SDS Shape Files (*.SDSSHP)|*.SDSSHP";
				if (cdlSave.ShowDialog() == DialogResult.OK) {
					// Goes through the Symbol property so the file holds the current control
					// values, not the last loaded state; a size that does not parse gives null
					// there, so nothing is written.
					this.Symbol.WriteToFile(cdlSave.FileName);
				}
			} catch { }
		}


		private void chkMaxWidth_CheckedChanged(object sender, System.EventArgs e) {
			// This handler and chkMinWidth_CheckedChanged also fire from the Checked assignments
			// in Initialize whenever the value changes.
			tMax.Enabled = chkMaxWidth.Checked;
		}

		private void chkMinWidth_CheckedChanged(object sender, System.EventArgs e) {
			tMin.Enabled = chkMinWidth.Checked;
		}

		private void chkSizeRange_CheckedChanged(object sender, System.EventArgs e) {
			// The three range boxes are enabled and disabled together with the checkbox.
			tStartSize.Enabled = chkSizeRange.Checked;
			tEndSize.Enabled = chkSizeRange.Checked;
			tIncrementSize.Enabled = chkSizeRange.Checked;
		}

		public bool UserSizeRange {
			get { return chkSizeRange.Checked; }
			// Setting the value goes through chkSizeRange_CheckedChanged, so the range boxes
			// follow it.
			set { chkSizeRange.Checked = value; }
		}

		/// <summary>
		/// Text that does not parse gives 0. EndSize and IncrementSize follow the same rule.
		/// </summary>
		public int StartSize {
			get {
				try {
					// This reads the live text without touching _symbol and without checking
					// chkSizeRange, so it can differ from what the Symbol property last stored.
					return Convert.ToInt32(tStartSize.Text);
				} catch {
					return 0;
				}
			}
		}

		public int EndSize {
			get {
				try {
					return Convert.ToInt32(tEndSize.Text);
				} catch {
					return 0;
				}
			}
		}

		public int IncrementSize {
			get {
				try {
					return Convert.ToInt32(tIncrementSize.Text);
				} catch {
					return 0;
				}
			}
		}

		private void panel5_Paint(object sender, PaintEventArgs e) {
		}

		private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e) {
		}

		private void btnDisplayBitmap_Click(object sender, EventArgs e) {
			try {
				cdlOpen.Filter = "All supported image files|*.BMP;*.JPG;*PNG";
				cdlOpen.FileName = "";
				// The button is enabled only while the display combo is on Bitmap, as set in
				// cmbDisplayType_SelectedIndexChanged.
				if (cdlOpen.ShowDialog() == DialogResult.OK) {
					// The display bitmap is kept separate from the detection bitmap and is only
					// previewed here, with white made transparent.
					_symbol.DisplayBitmap = new Bitmap(cdlOpen.FileName);
					_symbol.DisplayBitmap.MakeTransparent(Color.White);
					picDisplayBitmap.Image = _symbol.DisplayBitmap;
				}
			} catch {
			}
		}
	}
}
