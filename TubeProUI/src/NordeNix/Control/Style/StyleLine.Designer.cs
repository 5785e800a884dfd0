using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.Utils;                  
using DevExpress.XtraBars;


namespace NordeNix.Control.Style
{
    public class StyleLine : StandardProperties
    {
        private System.ComponentModel.IContainer components;
        private LabelControl labelControl1;
        private NumericUpDown udBottom;
        private LabelControl labelControl54;
        private LabelControl labelControl55;
        private NumericUpDown udLeft;
        private NumericUpDown udRight;
        private NumericUpDown udTop;
        private ColorPickEdit clrBorder;
        private LabelControl labelControl10;
        private LabelControl labelControl15;
        private LabelControl labelControl11;
        private LabelControl labelControl20;
        private LabelControl labelControl14;
        private CheckEdit chkLocked;
        private ImageComboBoxEdit cmbWeight;
        private ImageComboBoxEdit cmbEnd;
        private ImageComboBoxEdit cmbStart;
        private ImageComboBoxEdit cmbLineType;
        private RadioGroup optDirection;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private LabelControl labelControl4;
        private DevExpress.Utils.ImageCollection imlLineStart;
        private DevExpress.Utils.ImageCollection imlLineEnd;
        private DevExpress.Utils.ImageCollection imlWeight;
        private DevExpress.Utils.ImageCollection imlLineType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        
        public StyleLine()
        {
            InitializeComponent();
        }
        
        #region Master Functions
        public void InitAllProperties(bool mm, WELRONEX.MetaDraw.MetaDraw _md)
        {
            md = _md;
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                cancelEvents = true;
                clrBorder.Color = md.LineColor;

                // Select appropriate line type
                switch (md.LineStyle)
                {
                    case WELRONEX.MetaDraw.LineStyle.mdDashDotDot:
                        cmbLineType.SelectedIndex = 4;
                        break;
                    case WELRONEX.MetaDraw.LineStyle.mdSolidLineStyle:
                        cmbLineType.SelectedIndex = 0;
                        break;
                    case WELRONEX.MetaDraw.LineStyle.mdDashLineStyle:
                        cmbLineType.SelectedIndex = 1;
                        break;
                    case WELRONEX.MetaDraw.LineStyle.mdDotLineStyle:
                        cmbLineType.SelectedIndex = 2;
                        break;
                    case WELRONEX.MetaDraw.LineStyle.mdDashDot:
                        cmbLineType.SelectedIndex = 3;
                        break;
                    case WELRONEX.MetaDraw.LineStyle.mdDashDotDotLineStyle:
                        cmbLineType.SelectedIndex = 4;
                        break;
                }

                // Select appropriate line width
                try
                {
                    cmbWeight.SelectedIndex = Control.Style.SupportClasses.Dimensions.GetLineWidthIndex(md.LineWidth);
                }
                catch { }

                // Select start and end type.
                try
                {
                    cmbStart.SelectedIndex = getLineEndListIndex(md.get_LinkStyle(WELRONEX.MetaDraw.LinkIndex.mdFirstLink));
                    cmbEnd.SelectedIndex = getLineEndListIndex(md.get_LinkStyle(WELRONEX.MetaDraw.LinkIndex.mdLastLink));
                }
                catch { }

                // Determine dimensional data.
                System.Drawing.Point[] pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.mdPaper);

                InitUpDownUnits(udTop, mm, pts[0].Y); // Start - Y
                InitUpDownUnits(udLeft, mm, pts[0].X); // Start - X
                InitUpDownUnits(udRight, mm, pts[1].X); // End - X
                InitUpDownUnits(udBottom, mm, pts[1].Y); // End - Y

                optDirection.SelectedIndex = Convert.ToInt32(md.get_ObjTags("linedirection"));

                chkLocked.Checked = isLocked;

                md.EditFlags = WELRONEX.MetaDraw.EditFlags.mdAllEditFlags;

                if (chkLocked.Checked == true)
                {
                    md.EditFlags -= WELRONEX.MetaDraw.EditFlags.mdEditSize;
                    md.EditFlags -= WELRONEX.MetaDraw.EditFlags.mdEditMove;
                    md.EditFlags -= WELRONEX.MetaDraw.EditFlags.mdEditRect;
                }

                cancelEvents = false;

            }
            catch { cancelEvents = false; }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        private int getLineEndListIndex(WELRONEX.MetaDraw.LinkStyle style)
        {
            int style_idx = 0;
            switch (style)
            {
                case WELRONEX.MetaDraw.LinkStyle.mdNoLineStyle:
                    style_idx = 0;
                    break;
                case WELRONEX.MetaDraw.LinkStyle.mdArrowLineStyle:
                    style_idx = 1;
                    break;
                case WELRONEX.MetaDraw.LinkStyle.mdEllipseLineStyle:
                    style_idx = 2;
                    break;
                case WELRONEX.MetaDraw.LinkStyle.mdRectLineStyle:
                    style_idx = 3;
                    break;
                case WELRONEX.MetaDraw.LinkStyle.mdEndArrowLineStyle:
                    style_idx = 4;
                    break;
                case WELRONEX.MetaDraw.LinkStyle.mdEndLineLineStyle:
                    style_idx = 5;
                    break;
                case WELRONEX.MetaDraw.LinkStyle.mdOctagonStyle:
                    style_idx = 6;
                    break;
            }
            return (style_idx);
        }

        public void SetAllProperties()
        {



        }
           
        private void udTop_ValueChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    Int32 y = (Int32)(Convert.ToDouble(udTop.Value) * DrawingProperties.PaperUnitMultiplier);
                    System.Drawing.Point[] pts;
                    pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.mdPaper);
                    pts[0].Y = y;
                    md.ObjSetParams(0, 2, pts, 0);
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        private void udLeft_ValueChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    Int32 x = (Int32)(Convert.ToDouble(udLeft.Value) * DrawingProperties.PaperUnitMultiplier);
                    System.Drawing.Point[] pts;
                    pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.mdPaper);
                    pts[0].X = x;
                    md.ObjSetParams(0, 2, pts, 0);
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }
        
        private void udHeight_ValueChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    Int32 y = (Int32)(Convert.ToDouble(udBottom.Value) * DrawingProperties.PaperUnitMultiplier);
                    System.Drawing.Point[] pts;
                    pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.mdPaper);
                    pts[1].Y = y;
                    md.ObjSetParams(0, 2, pts, 0);
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        private void upWidth_ValueChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    Int32 x = (Int32)(Convert.ToDouble(udRight.Value) * DrawingProperties.PaperUnitMultiplier);
                    System.Drawing.Point[] pts;
                    pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.mdPaper);
                    pts[1].X = x;
                    md.ObjSetParams(0, 2, pts, 0);
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }  
        
        #endregion

        #region Line Ends

        private void setLineEndStyle(WELRONEX.MetaDraw.LinkIndex idx, string style)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (!cancelEvents)
                {
                    md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                    md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                    md.FillStyle = WELRONEX.MetaDraw.FillStyle.mdNoFillStyle;

                    switch (style)
                    {
                        case "None":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdNoLineStyle);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdNoLineStyle);
                            break;
                        case "End Line":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdEndLineLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkCustom);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkCustom);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdEndLineLineStyle);
                            break;
                        case "Arrow":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdArrowLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdArrowLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx) / 2);
                            break;
                        case "End Arrow":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdEndArrowLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdEndArrowLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx));
                            break;
                        case "Ellipse":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdEllipseLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdEllipseLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx));
                            break;
                        case "Diamond":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdDiamondLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdDiamondLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx));
                            break;
                        case "Octagon":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdOctagonStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdOctagonStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx));
                            break;
                        case "Rectangle":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdRectLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdRectLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx));
                            break;
                        case "Open Arrow":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdOpenArrowLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdOpenArrowLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx) / 2);
                            break;
                        case "Stealth Arrow":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdStealthArrowLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdStealthArrowLineStyle);
                            md.set_LinkWidth(idx, md.get_LinkLength(idx) / 2);
                            break;
                        case "Cross":
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdCrossLineStyle);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                            md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                            md.set_LinkStyle(idx, WELRONEX.MetaDraw.LinkStyle.mdCrossLineStyle);
                            break;
                    }

                    md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                    md.set_LinkFlags(WELRONEX.MetaDraw.LinkIndex.mdLastLink, WELRONEX.MetaDraw.LinkFlags.mdLinkLength | WELRONEX.MetaDraw.LinkFlags.mdLinkWidth);
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        private void cmbStart_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cancelEvents == false)
                {
                    setLineEndStyle(WELRONEX.MetaDraw.LinkIndex.mdFirstLink, cmbStart.SelectedItem.ToString());
                }
            }
            catch { }
        }

        private void cmbEnd_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (cancelEvents == false)
                {
                    setLineEndStyle(WELRONEX.MetaDraw.LinkIndex.mdLastLink, cmbEnd.SelectedItem.ToString());
                }
            }
            catch { }
        }
       
        #endregion

        # region Line Appearance

        private void cmbWeight_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                    md.LineWidth = Convert.ToSingle(((DevExpress.XtraEditors.Controls.ComboBoxItem)this.cmbWeight.Properties.Items[this.cmbWeight.SelectedIndex]).Value);
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        private void cmbLineType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    WELRONEX.MetaDraw.LineStyle list;

                    {
                        switch (((object)((DevExpress.XtraEditors.Controls.ComboBoxItem)this.cmbLineType.Properties.Items[this.cmbLineType.SelectedIndex]).Value))
                        {
                            case 0: list = WELRONEX.MetaDraw.LineStyle.mdSolidLineStyle; break;
                            case 1: list = WELRONEX.MetaDraw.LineStyle.mdDashLineStyle; break;
                            case 2: list = WELRONEX.MetaDraw.LineStyle.mdDotLineStyle; break;
                            case 3: list = WELRONEX.MetaDraw.LineStyle.mdDashDot; break;
                            case 4: list = WELRONEX.MetaDraw.LineStyle.mdDashDotDotLineStyle; break;
                            case 5: list = WELRONEX.MetaDraw.LineStyle.mdDashDotDot; break;
                            default: list = WELRONEX.MetaDraw.LineStyle.mdSolidLineStyle; break;
                        }
                    }

                    md.LineStyle = list;
                }
            }
            catch { }

            if (md != null)
            {
                md.EventMask = mask;
            }

        }

        private void clrBorder_ColorChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                    md.LineColor = clrBorder.Color;
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        #endregion

        #region Line Direction
        public LineDirectionEnum LineDirection
        {
            get
            {
                return (LineDirectionEnum)this.optDirection.SelectedIndex;
            }
            set
            {
                try
                {
                    if (md != null)
                    {
                        optDirection.SelectedIndex = (int)value;
                        md.Current = WELRONEX.MetaDraw.ObjHandle.mdObjFirst;
                        md.set_ObjTags("direction", (int)value);
                    }
                }
                catch { }
            }
        }

        public enum LineDirectionEnum
        {
            Free = 0,
            Vertical = 1,
            Horizontal = 2
        }

        #endregion

        private void chkLocked_CheckedChanged(object sender, EventArgs e)
        {

        }
        
        private void optDirection_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            WELRONEX.MetaDraw.EventMasks mask = WELRONEX.MetaDraw.EventMasks.mdAllEventMask;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = WELRONEX.MetaDraw.EventMasks.mdNoEvents;
            }
            try
            {
                if (cancelEvents == false)
                {
                    md.set_ObjTags("linedirection", this.optDirection.SelectedIndex);
                    System.Drawing.Point[] pts = (System.Drawing.Point[])md.ObjGetParams(0, 2, WELRONEX.MetaDraw.CoordType.mdPaper);
                    double distance = Math.Sqrt(Math.Pow(pts[1].Y - pts[0].Y, 2) + Math.Pow(pts[1].X - pts[0].X, 2));

                    if (this.optDirection.SelectedIndex == 1)
                    {
                        pts[1].X = pts[0].X;
                        pts[1].Y = pts[0].Y + (int)distance;
                        md.ObjSetParams(0, 2, pts, 0);
                    }
                    else if (this.optDirection.SelectedIndex == 2)
                    {
                        pts[1].Y = pts[0].Y;
                        pts[1].X = pts[0].X + (int)distance;
                        md.ObjSetParams(0, 2, pts, 0);
                    }
                }
            }
            catch { }
            if (md != null)
            {
                md.EventMask = mask;
            }
        }

        private void StyleLine_Load(object sender, EventArgs e)
        {

        }

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleLine));
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.optDirection = new DevExpress.XtraEditors.RadioGroup();
            this.cmbEnd = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlLineEnd = new DevExpress.Utils.ImageCollection(this.components);
            this.cmbStart = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlLineStart = new DevExpress.Utils.ImageCollection(this.components);
            this.cmbLineType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlLineType = new DevExpress.Utils.ImageCollection(this.components);
            this.cmbWeight = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlWeight = new DevExpress.Utils.ImageCollection(this.components);
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.udBottom = new System.Windows.Forms.NumericUpDown();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.udLeft = new System.Windows.Forms.NumericUpDown();
            this.udRight = new System.Windows.Forms.NumericUpDown();
            this.udTop = new System.Windows.Forms.NumericUpDown();
            this.clrBorder = new DevExpress.XtraEditors.ColorPickEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.chkLocked = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.optDirection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLineType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udBottom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrBorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl3
            // 
            this.labelControl3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(8, 136);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(46, 13);
            this.labelControl3.TabIndex = 112;
            this.labelControl3.Text = "Position:";
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(8, 261);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(77, 13);
            this.labelControl2.TabIndex = 111;
            this.labelControl2.Text = "Direction Lock:";
            // 
            // optDirection
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.optDirection, 3);
            this.optDirection.Dock = System.Windows.Forms.DockStyle.Top;
            this.optDirection.EditValue = 0;
            this.optDirection.Location = new System.Drawing.Point(8, 283);
            this.optDirection.Name = "optDirection";
            this.optDirection.Properties.Columns = 1;
            this.optDirection.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(0, "No Lock - Any Direction"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Lock Along Vertical"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Lock Along Horizontal")});
            this.optDirection.Size = new System.Drawing.Size(262, 82);
            this.optDirection.TabIndex = 110;
            this.optDirection.SelectedIndexChanged += new System.EventHandler(this.optDirection_SelectedIndexChanged);
            // 
            // cmbEnd
            // 
            this.cmbEnd.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbEnd.EditValue = "0";
            this.cmbEnd.Location = new System.Drawing.Point(120, 108);
            this.cmbEnd.Name = "cmbEnd";
            this.cmbEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbEnd.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", "0", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Arrow", "1", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ellipse", "2", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Rectangle", "3", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("End Arrow", "4", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("End Line", "5", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Octagon", "6", 6)});
            this.cmbEnd.Properties.SmallImages = this.imlLineEnd;
            this.cmbEnd.Size = new System.Drawing.Size(150, 20);
            this.cmbEnd.TabIndex = 109;
            this.cmbEnd.SelectedIndexChanged += new System.EventHandler(this.cmbEnd_SelectedIndexChanged);
            // 
            // imlLineEnd
            // 
            this.imlLineEnd.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlLineEnd.ImageStream")));
            this.imlLineEnd.Images.SetKeyName(0, "btnDrawRightEndArrowGlyphb1.png");
            this.imlLineEnd.Images.SetKeyName(1, "btnDrawRightEndArrowLineGlyphb1.png");
            this.imlLineEnd.Images.SetKeyName(2, "btnDrawRightEndDiamondGlyphb1.png");
            this.imlLineEnd.Images.SetKeyName(3, "btnDrawRightEndEllipseGlyphb1.png");
            this.imlLineEnd.Images.SetKeyName(4, "btnDrawRightEndLineEndGlyphb1.png");
            this.imlLineEnd.Images.SetKeyName(5, "btnDrawRightEndRectangleGlyphb1.png");
            this.imlLineEnd.Images.SetKeyName(6, "btnDrawRightEndOctagonGlyphb1.png");
            // 
            // cmbStart
            // 
            this.cmbStart.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbStart.EditValue = "0";
            this.cmbStart.Location = new System.Drawing.Point(120, 83);
            this.cmbStart.Name = "cmbStart";
            this.cmbStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbStart.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", "0", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Arrow", "1", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Ellipse", "2", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Rectangle", "3", 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("End Arrow", "4", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("End Line", "5", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Octagon", "6", 4)});
            this.cmbStart.Properties.SmallImages = this.imlLineStart;
            this.cmbStart.Size = new System.Drawing.Size(150, 20);
            this.cmbStart.TabIndex = 108;
            this.cmbStart.SelectedIndexChanged += new System.EventHandler(this.cmbStart_SelectedIndexChanged);
            // 
            // imlLineStart
            // 
            this.imlLineStart.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlLineStart.ImageStream")));
            this.imlLineStart.Images.SetKeyName(0, "btnDrawLeftEndArrowGlyphb1.png");
            this.imlLineStart.Images.SetKeyName(1, "btnDrawLeftEndArrowLineEndGlyphb1.png");
            this.imlLineStart.Images.SetKeyName(2, "btnDrawLeftEndEllipseGlyphb1.png");
            this.imlLineStart.Images.SetKeyName(3, "btnDrawLeftEndLineEndGlyphb1.png");
            this.imlLineStart.Images.SetKeyName(4, "btnDrawLeftEndOctagonGlyphb1.png");
            this.imlLineStart.Images.SetKeyName(5, "btnDrawLeftEndRectangleGlyphb1.png");
            // 
            // cmbLineType
            // 
            this.cmbLineType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbLineType.EditValue = 1;
            this.cmbLineType.Location = new System.Drawing.Point(120, 34);
            this.cmbLineType.Name = "cmbLineType";
            this.cmbLineType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbLineType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Solid", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dash", 1, 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dot", 2, 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dash Dot", 3, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dash Dot Dot", 4, 0)});
            this.cmbLineType.Properties.SmallImages = this.imlLineType;
            this.cmbLineType.Size = new System.Drawing.Size(150, 20);
            this.cmbLineType.TabIndex = 107;
            this.cmbLineType.SelectedIndexChanged += new System.EventHandler(this.cmbLineType_SelectedIndexChanged);
            // 
            // imlLineType
            // 
            this.imlLineType.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlLineType.ImageStream")));
            this.imlLineType.Images.SetKeyName(0, "btnDrawLineStyleDashDotDotGlyphb1.png");
            this.imlLineType.Images.SetKeyName(1, "btnDrawLineStyleDashDotGlyphb1.png");
            this.imlLineType.Images.SetKeyName(2, "btnDrawLineStyleDashDotGlyph1b1.png");
            this.imlLineType.Images.SetKeyName(3, "btnDrawLineStyleDashGlyphb1.png");
            this.imlLineType.Images.SetKeyName(4, "btnDrawLineStyleDotGlyphb1.png");
            this.imlLineType.Images.SetKeyName(5, "btnDrawLineStyleSolidGlyphb1.png");
            // 
            // cmbWeight
            // 
            this.cmbWeight.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbWeight.EditValue = "1";
            this.cmbWeight.Location = new System.Drawing.Point(120, 58);
            this.cmbWeight.Name = "cmbWeight";
            this.cmbWeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbWeight.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("1", "0.1", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("2", "1", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("3", "2", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("4", "4", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("5", "5", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("6", "8", 5)});
            this.cmbWeight.Properties.SmallImages = this.imlWeight;
            this.cmbWeight.Size = new System.Drawing.Size(150, 20);
            this.cmbWeight.TabIndex = 106;
            this.cmbWeight.SelectedIndexChanged += new System.EventHandler(this.cmbWeight_SelectedIndexChanged);
            // 
            // imlWeight
            // 
            this.imlWeight.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlWeight.ImageStream")));
            this.imlWeight.Images.SetKeyName(0, "btnLineWeight1Glyphb1.png");
            this.imlWeight.Images.SetKeyName(1, "btnLineWeight2Glyphb1.png");
            this.imlWeight.Images.SetKeyName(2, "btnLineWeight3Glyphb1.png");
            this.imlWeight.Images.SetKeyName(3, "btnLineWeight4Glyphb1.png");
            this.imlWeight.Images.SetKeyName(4, "btnLineWeight5Glyphb1.png");
            this.imlWeight.Images.SetKeyName(5, "btnLineWeight6Glyphb1.png");
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.Location = new System.Drawing.Point(8, 111);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(50, 13);
            this.labelControl1.TabIndex = 70;
            this.labelControl1.Text = "End Type:";
            // 
            // udBottom
            // 
            this.udBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.udBottom.Location = new System.Drawing.Point(120, 233);
            this.udBottom.Name = "udBottom";
            this.udBottom.Size = new System.Drawing.Size(150, 20);
            this.udBottom.TabIndex = 62;
            this.udBottom.ValueChanged += new System.EventHandler(this.udHeight_ValueChanged);
            // 
            // labelControl54
            // 
            this.labelControl54.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl54.Appearance.Options.UseTextOptions = true;
            this.labelControl54.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl54.Location = new System.Drawing.Point(8, 236);
            this.labelControl54.Name = "labelControl54";
            this.labelControl54.Size = new System.Drawing.Size(38, 13);
            this.labelControl54.TabIndex = 59;
            this.labelControl54.Text = "End - Y:";
            // 
            // labelControl55
            // 
            this.labelControl55.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl55.Appearance.Options.UseTextOptions = true;
            this.labelControl55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl55.Location = new System.Drawing.Point(8, 211);
            this.labelControl55.Name = "labelControl55";
            this.labelControl55.Size = new System.Drawing.Size(39, 13);
            this.labelControl55.TabIndex = 60;
            this.labelControl55.Text = "End - X:";
            // 
            // udLeft
            // 
            this.udLeft.DecimalPlaces = 3;
            this.udLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.udLeft.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.udLeft.Location = new System.Drawing.Point(120, 158);
            this.udLeft.Name = "udLeft";
            this.udLeft.Size = new System.Drawing.Size(150, 20);
            this.udLeft.TabIndex = 61;
            this.udLeft.Value = new decimal(new int[] {
            123,
            0,
            0,
            196608});
            this.udLeft.ValueChanged += new System.EventHandler(this.udLeft_ValueChanged);
            // 
            // udRight
            // 
            this.udRight.Dock = System.Windows.Forms.DockStyle.Top;
            this.udRight.Location = new System.Drawing.Point(120, 208);
            this.udRight.Name = "udRight";
            this.udRight.Size = new System.Drawing.Size(150, 20);
            this.udRight.TabIndex = 57;
            this.udRight.ValueChanged += new System.EventHandler(this.upWidth_ValueChanged);
            // 
            // udTop
            // 
            this.udTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.udTop.Location = new System.Drawing.Point(120, 183);
            this.udTop.Name = "udTop";
            this.udTop.Size = new System.Drawing.Size(150, 20);
            this.udTop.TabIndex = 58;
            this.udTop.ValueChanged += new System.EventHandler(this.udTop_ValueChanged);
            // 
            // clrBorder
            // 
            this.clrBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.clrBorder.EditValue = System.Drawing.Color.Black;
            this.clrBorder.Location = new System.Drawing.Point(120, 8);
            this.clrBorder.Name = "clrBorder";
            this.clrBorder.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.clrBorder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrBorder.Size = new System.Drawing.Size(150, 20);
            this.clrBorder.TabIndex = 47;
            this.clrBorder.ColorChanged += new System.EventHandler(this.clrBorder_ColorChanged);
            // 
            // labelControl10
            // 
            this.labelControl10.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl10.Location = new System.Drawing.Point(8, 186);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(42, 13);
            this.labelControl10.TabIndex = 56;
            this.labelControl10.Text = "Start - Y:";
            // 
            // labelControl15
            // 
            this.labelControl15.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.Location = new System.Drawing.Point(8, 61);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(41, 13);
            this.labelControl15.TabIndex = 52;
            this.labelControl15.Text = "Weight:";
            // 
            // labelControl11
            // 
            this.labelControl11.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.Location = new System.Drawing.Point(8, 161);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(43, 13);
            this.labelControl11.TabIndex = 55;
            this.labelControl11.Text = "Start - X:";
            // 
            // labelControl20
            // 
            this.labelControl20.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl20.Location = new System.Drawing.Point(8, 36);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(51, 13);
            this.labelControl20.TabIndex = 51;
            this.labelControl20.Text = "Line Type:";
            // 
            // labelControl14
            // 
            this.labelControl14.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl14.Location = new System.Drawing.Point(8, 86);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(54, 13);
            this.labelControl14.TabIndex = 53;
            this.labelControl14.Text = "Start Type:";
            // 
            // chkLocked
            // 
            this.chkLocked.Location = new System.Drawing.Point(4, 361);
            this.chkLocked.Name = "chkLocked";
            this.chkLocked.Properties.Caption = "Lock Position";
            this.chkLocked.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkLocked.Size = new System.Drawing.Size(169, 19);
            this.chkLocked.TabIndex = 67;
            this.chkLocked.Visible = false;
            this.chkLocked.CheckedChanged += new System.EventHandler(this.chkLocked_CheckedChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.Location = new System.Drawing.Point(8, 11);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(55, 13);
            this.labelControl4.TabIndex = 113;
            this.labelControl4.Text = "Line Color:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelControl4, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl54, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.optDirection, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.labelControl55, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.labelControl2, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.labelControl10, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.labelControl20, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelControl11, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.cmbEnd, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.udBottom, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.labelControl15, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbStart, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelControl14, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.udRight, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.udLeft, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.udTop, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.cmbWeight, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbLineType, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.clrBorder, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl3, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(278, 446);
            this.tableLayoutPanel1.TabIndex = 114;
            // 
            // StyleLine
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.chkLocked);
            this.Name = "StyleLine";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(284, 741);
            this.Load += new System.EventHandler(this.StyleLine_Load);
            ((System.ComponentModel.ISupportInitialize)(this.optDirection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLineType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udBottom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrBorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
