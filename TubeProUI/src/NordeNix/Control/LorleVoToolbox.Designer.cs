namespace NordeNix.Control
{
    partial class LorleVoToolbox 
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LorleVoToolbox));
            this.tbx = new DevExpress.XtraToolbox.ToolboxControl();
            this.tbgAll = new DevExpress.XtraToolbox.ToolboxGroup();
            this.tbx2DSection = new DevExpress.XtraToolbox.ToolboxItem();
            this.txb2DMultiSections = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbx3DSnapshot = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxLegend = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxLine = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxLineArrow = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxEllipse = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxCircle = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxRectangle = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxRoundRectangle = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxTriangle = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxImage = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxSmallText = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxMediumText = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxLargeText = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxMultilineText = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxDrawing = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxTables = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxBarChart = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxHealthDiagrams = new DevExpress.XtraToolbox.ToolboxItem();
            this.tbxCardinalPoint = new DevExpress.XtraToolbox.ToolboxItem();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.toolboxItem52 = new DevExpress.XtraToolbox.ToolboxItem();
            this.cdlOpen = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // tbx
            // 
            this.tbx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbx.Groups.Add(this.tbgAll);
            this.tbx.Location = new System.Drawing.Point(0, 0);
            this.tbx.Name = "tbx";
            this.tbx.OptionsMinimizing.AllowMinimizing = false;
            this.tbx.OptionsView.ItemImageSize = new System.Drawing.Size(24, 24);
            this.tbx.OptionsView.MenuButtonCaption = "All Groups";
            this.tbx.OptionsView.MenuButtonViewMode = DevExpress.XtraToolbox.ToolboxItemViewModeEx.VerticalWithSmallImage;
            this.tbx.OptionsView.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Normal;
            this.tbx.OptionsView.ShowMenuButton = false;
            this.tbx.OptionsView.ShowSearchPanel = false;
            this.tbx.SelectedGroup = this.tbgAll;
            this.tbx.SelectedGroupIndex = 0;
            this.tbx.Size = new System.Drawing.Size(236, 901);
            this.tbx.TabIndex = 0;
            this.tbx.ToolTip = "Drag and drop a shape onto the drawing.";
            this.tbx.ToolTipController = this.toolTipController1;
            this.tbx.ToolTipTitle = "Shapes";
            this.tbx.DragItemDrop += new DevExpress.XtraToolbox.ToolboxDragItemDropEventHandler(this.tbx_DragItemDrop);
            this.tbx.DragItemStart += new DevExpress.XtraToolbox.ToolboxDragItemStartEventHandler(this.tbx_DragItemStart);
            this.tbx.DragItemMove += new DevExpress.XtraToolbox.ToolboxDragItemMoveEventHandler(this.tbx_DragItemMove);
            this.tbx.MouseHover += new System.EventHandler(this.tbx_MouseHover);
            this.tbx.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tbx_MouseMove);
            // 
            // tbgAll
            // 
            this.tbgAll.Caption = "Drag & Drop Items";
            this.tbgAll.Items.Add(this.tbx2DSection);
            this.tbgAll.Items.Add(this.txb2DMultiSections);
            this.tbgAll.Items.Add(this.tbx3DSnapshot);
            this.tbgAll.Items.Add(this.tbxLegend);
            this.tbgAll.Items.Add(this.tbxLine);
            this.tbgAll.Items.Add(this.tbxLineArrow);
            this.tbgAll.Items.Add(this.tbxEllipse);
            this.tbgAll.Items.Add(this.tbxCircle);
            this.tbgAll.Items.Add(this.tbxRectangle);
            this.tbgAll.Items.Add(this.tbxRoundRectangle);
            this.tbgAll.Items.Add(this.tbxTriangle);
            this.tbgAll.Items.Add(this.tbxImage);
            this.tbgAll.Items.Add(this.tbxSmallText);
            this.tbgAll.Items.Add(this.tbxMediumText);
            this.tbgAll.Items.Add(this.tbxLargeText);
            this.tbgAll.Items.Add(this.tbxMultilineText);
            this.tbgAll.Items.Add(this.tbxDrawing);
            this.tbgAll.Items.Add(this.tbxTables);
            this.tbgAll.Items.Add(this.tbxBarChart);
            this.tbgAll.Items.Add(this.tbxHealthDiagrams);
            this.tbgAll.Items.Add(this.tbxCardinalPoint);
            this.tbgAll.Name = "tbgAll";
            // 
            // tbx2DSection
            // 
            this.tbx2DSection.BeginGroup = true;
            this.tbx2DSection.BeginGroupCaption = "Tube Maps";
            this.tbx2DSection.Caption = "2D - Single Section";
            this.tbx2DSection.ImageOptions.SvgImage = TubeProUI.Properties.Resources.SingleSectionB2;
            this.tbx2DSection.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 20);
            this.tbx2DSection.Name = "tbx2DSection";
            this.tbx2DSection.Tag = "101";
            // 
            // txb2DMultiSections
            // 
            this.txb2DMultiSections.Caption = "2D - All Sections";
            this.txb2DMultiSections.ImageOptions.SvgImage = TubeProUI.Properties.Resources.MultiplSectionsB2;
            this.txb2DMultiSections.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
            this.txb2DMultiSections.Name = "txb2DMultiSections";
            this.txb2DMultiSections.Tag = "102";
            // 
            // tbx3DSnapshot
            // 
            this.tbx3DSnapshot.Caption = "3D - Model";
            this.tbx3DSnapshot.ImageOptions.SvgImage = TubeProUI.Properties.Resources.cube_3d_svgrepo_com;
            this.tbx3DSnapshot.Name = "tbx3DSnapshot";
            this.tbx3DSnapshot.Tag = "103";
            // 
            // tbxLegend
            // 
            this.tbxLegend.BeginGroup = true;
            this.tbxLegend.BeginGroupCaption = "Result Tables";
            this.tbxLegend.Caption = "Tube Map Result Table";
            this.tbxLegend.ImageOptions.SvgImage = TubeProUI.Properties.Resources.showlegend1;
            this.tbxLegend.Name = "tbxLegend";
            this.tbxLegend.Tag = "104";
            // 
            // tbxLine
            // 
            this.tbxLine.BeginGroup = true;
            this.tbxLine.BeginGroupCaption = "Basic Shapes";
            this.tbxLine.Caption = "Line";
            this.tbxLine.ImageOptions.SvgImage = TubeProUI.Properties.Resources.line_svgrepo_com;
            this.tbxLine.Name = "tbxLine";
            this.tbxLine.Tag = "0";
            // 
            // tbxLineArrow
            // 
            this.tbxLineArrow.Caption = "Line-Arrow";
            this.tbxLineArrow.ImageOptions.SvgImage = TubeProUI.Properties.Resources.arrow_right_long_svgrepo_com__1_;
            this.tbxLineArrow.Name = "tbxLineArrow";
            this.tbxLineArrow.Tag = "37";
            // 
            // tbxEllipse
            // 
            this.tbxEllipse.Caption = "Ellipse";
            this.tbxEllipse.ImageOptions.SvgImage = TubeProUI.Properties.Resources.ellipse_outline_shape_variant_svgrepo_com;
            this.tbxEllipse.Name = "tbxEllipse";
            this.tbxEllipse.Tag = "3";
            // 
            // tbxCircle
            // 
            this.tbxCircle.Caption = "Circle";
            this.tbxCircle.ImageOptions.SvgImage = TubeProUI.Properties.Resources.circle_svgrepo_com;
            this.tbxCircle.Name = "tbxCircle";
            this.tbxCircle.Tag = "23";
            // 
            // tbxRectangle
            // 
            this.tbxRectangle.Caption = "Rectangle";
            this.tbxRectangle.ImageOptions.SvgImage = TubeProUI.Properties.Resources.rectangle_svgrepo_com__1_;
            this.tbxRectangle.Name = "tbxRectangle";
            this.tbxRectangle.Tag = "1";
            // 
            // tbxRoundRectangle
            // 
            this.tbxRoundRectangle.Caption = "Round Rectangle";
            this.tbxRoundRectangle.ImageOptions.SvgImage = TubeProUI.Properties.Resources.rectangle_svgrepo_com__2_;
            this.tbxRoundRectangle.Name = "tbxRoundRectangle";
            this.tbxRoundRectangle.Tag = "2";
            // 
            // tbxTriangle
            // 
            this.tbxTriangle.BeginGroupCaption = "";
            this.tbxTriangle.Caption = "Triangle";
            this.tbxTriangle.ImageOptions.SvgImage = TubeProUI.Properties.Resources.triangle_svgrepo_com;
            this.tbxTriangle.Name = "tbxTriangle";
            this.tbxTriangle.Tag = "13";
            // 
            // tbxImage
            // 
            this.tbxImage.Caption = "Image from file...";
            this.tbxImage.ImageOptions.SvgImage = TubeProUI.Properties.Resources.insertimage;
            this.tbxImage.Name = "tbxImage";
            this.tbxImage.Tag = "10";
            // 
            // tbxSmallText
            // 
            this.tbxSmallText.BeginGroup = true;
            this.tbxSmallText.BeginGroupCaption = "Text";
            this.tbxSmallText.Caption = "Small Text";
            this.tbxSmallText.ImageOptions.SvgImage = TubeProUI.Properties.Resources.text_svgrepo_com;
            this.tbxSmallText.Name = "tbxSmallText";
            this.tbxSmallText.Tag = "26";
            // 
            // tbxMediumText
            // 
            this.tbxMediumText.Caption = "Medium Text";
            this.tbxMediumText.ImageOptions.SvgImage = TubeProUI.Properties.Resources.text_svgrepo_com1;
            this.tbxMediumText.Name = "tbxMediumText";
            this.tbxMediumText.Tag = "29";
            // 
            // tbxLargeText
            // 
            this.tbxLargeText.Caption = "Large Text";
            this.tbxLargeText.ImageOptions.SvgImage = TubeProUI.Properties.Resources.text_style_1210_svgrepo_com;
            this.tbxLargeText.Name = "tbxLargeText";
            this.tbxLargeText.Tag = "32";
            // 
            // tbxMultilineText
            // 
            this.tbxMultilineText.Caption = "Multiline Text";
            this.tbxMultilineText.ImageOptions.SvgImage = TubeProUI.Properties.Resources.form_field_multiline_svgrepo_com;
            this.tbxMultilineText.Name = "tbxMultilineText";
            this.tbxMultilineText.Tag = "35";
            // 
            // tbxDrawing
            // 
            this.tbxDrawing.BeginGroup = true;
            this.tbxDrawing.BeginGroupCaption = "Drawings";
            this.tbxDrawing.Caption = "Drawing";
            this.tbxDrawing.ImageOptions.SvgImage = TubeProUI.Properties.Resources.KeyboardRightDock;
            this.tbxDrawing.Name = "tbxDrawing";
            this.tbxDrawing.Tag = "110";
            // 
            // tbxTables
            // 
            this.tbxTables.BeginGroup = true;
            this.tbxTables.BeginGroupCaption = "Tables";
            this.tbxTables.Caption = "New Table";
            this.tbxTables.ImageOptions.SvgImage = TubeProUI.Properties.Resources.textbox;
            this.tbxTables.Name = "tbxTables";
            this.tbxTables.Tag = "52";
            // 
            // tbxBarChart
            // 
            this.tbxBarChart.BeginGroup = true;
            this.tbxBarChart.BeginGroupCaption = "Charts";
            this.tbxBarChart.Caption = "Result Chart";
            this.tbxBarChart.ImageOptions.SvgImage = TubeProUI.Properties.Resources.chart1;
            this.tbxBarChart.Name = "tbxBarChart";
            this.tbxBarChart.Tag = "105";
            // 
            // tbxHealthDiagrams
            // 
            this.tbxHealthDiagrams.Caption = "Health Diagram";
            this.tbxHealthDiagrams.ImageOptions.SvgImage = TubeProUI.Properties.Resources.createexplodeddoughnutchart;
            this.tbxHealthDiagrams.Name = "tbxHealthDiagrams";
            this.tbxHealthDiagrams.Tag = "108";
            // 
            // tbxCardinalPoint
            // 
            this.tbxCardinalPoint.BeginGroup = true;
            this.tbxCardinalPoint.BeginGroupCaption = "Symbols";
            this.tbxCardinalPoint.Caption = "Cardinal Point";
            this.tbxCardinalPoint.ImageOptions.SvgImage = TubeProUI.Properties.Resources.navigation;
            this.tbxCardinalPoint.Name = "tbxCardinalPoint";
            this.tbxCardinalPoint.Tag = "109";
            // 
            // toolTipController1
            // 
            this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // toolboxItem52
            // 
            this.toolboxItem52.Caption = "Blank Legend";
            this.toolboxItem52.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("toolboxItem52.ImageOptions.SvgImage")));
            this.toolboxItem52.Name = "toolboxItem52";
            // 
            // cdlOpen
            // 
            this.cdlOpen.Filter = "All image files|*.png;*.wmf;*.jpg;*.jpeg;*.emf";
            // 
            // LorleVoToolbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbx);
            this.Name = "LorleVoToolbox";
            this.Size = new System.Drawing.Size(236, 901);
            this.Tag = "18";
            this.ResumeLayout(false);

        }
        

        #endregion

        private DevExpress.XtraToolbox.ToolboxControl tbx;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraToolbox.ToolboxItem toolboxItem52;
        private DevExpress.XtraToolbox.ToolboxGroup tbgAll;
        private DevExpress.XtraToolbox.ToolboxItem tbxLine;
        private DevExpress.XtraToolbox.ToolboxItem tbxEllipse;
        private DevExpress.XtraToolbox.ToolboxItem tbxCircle;
        private DevExpress.XtraToolbox.ToolboxItem tbxRectangle;
        private DevExpress.XtraToolbox.ToolboxItem tbxRoundRectangle;
        private DevExpress.XtraToolbox.ToolboxItem tbxSmallText;
        private DevExpress.XtraToolbox.ToolboxItem tbxMediumText;
        private DevExpress.XtraToolbox.ToolboxItem tbxLargeText;
        private DevExpress.XtraToolbox.ToolboxItem tbxMultilineText;
        private DevExpress.XtraToolbox.ToolboxItem tbxTables;
        private DevExpress.XtraToolbox.ToolboxItem tbxTriangle;
        private DevExpress.XtraToolbox.ToolboxItem tbx2DSection;
        private DevExpress.XtraToolbox.ToolboxItem txb2DMultiSections;
        private DevExpress.XtraToolbox.ToolboxItem tbx3DSnapshot;
        private DevExpress.XtraToolbox.ToolboxItem tbxImage;
        private System.Windows.Forms.OpenFileDialog cdlOpen;
        private DevExpress.XtraToolbox.ToolboxItem tbxLegend;
        private DevExpress.XtraToolbox.ToolboxItem tbxBarChart;
        private DevExpress.XtraToolbox.ToolboxItem tbxCardinalPoint;
        private DevExpress.XtraToolbox.ToolboxItem tbxHealthDiagrams;
        private DevExpress.XtraToolbox.ToolboxItem tbxLineArrow;
        private DevExpress.XtraToolbox.ToolboxItem tbxDrawing;

        public event System.EventHandler<ItemAddeddEventArgs> ItemAdded;


    }


}
