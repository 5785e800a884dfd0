namespace TubeProUI.Properties {
    internal partial class Resources {
        
        internal static DevExpress.Utils.Svg.SvgImage bold {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("bold", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage borderleft {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("borderleft", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage bordersbox {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("bordersbox", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap BottomInside {
            get {
                object obj = ResourceManager.GetObject("BottomInside", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BottomInsideG {
            get {
                object obj = ResourceManager.GetObject("BottomInsideG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BottomOutside {
            get {
                object obj = ResourceManager.GetObject("BottomOutside", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap BottomOutsideG {
            get {
                object obj = ResourceManager.GetObject("BottomOutsideG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bringtofrontoftext_16x16 {
            get {
                object obj = ResourceManager.GetObject("bringtofrontoftext_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap bringtofrontoftext_32x32 {
            get {
                object obj = ResourceManager.GetObject("bringtofrontoftext_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnBarNew_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnBarNew_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnBarNew1 {
            get {
                object obj = ResourceManager.GetObject("btnBarNew1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddArc_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddArc_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddArrowLine_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddArrowLine_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddChord_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddChord_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddCircle_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddCircle_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddConnection_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddConnection_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddEllipse_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddEllipse_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddImageGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddImageGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddImageGlyph1 {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddImageGlyph1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddLine_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddLine_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddPie_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddPie_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddPolygon_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddPolygon_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddPolyline_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddPolyline_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddRect_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddRect_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddRectGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddRectGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddShape_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddShape_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddShapeGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddShapeGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawAddText_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawAddText_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeAlign_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeAlign_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeBack_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeBack_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeFlipHorz_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeFlipHorz_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeFlipHorz1 {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeFlipHorz1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeFlipVert_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeFlipVert_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeFlipVert1 {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeFlipVert1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeFront_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeFront_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeGroup_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeGroup_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeRotateLeft_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeRotateLeft_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeRotateRight_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeRotateRight_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeSize_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeSize_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeTile_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeTile_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawArrangeUngroup_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawArrangeUngroup_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawFillColor_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawFillColor_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndArrowLineEndGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndArrowLineEndGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndEllipseGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndEllipseGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndLineEndGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndLineEndGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndNoneGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndNoneGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndNoneGlyph1 {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndNoneGlyph1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndOctagonGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndOctagonGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLeftEndRectangleGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLeftEndRectangleGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineColor_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineColor_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineEndLeftGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineEndLeftGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineEndLeftGlyph1 {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineEndLeftGlyph1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineEndRight_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineEndRight_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineEndRightDown_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineEndRightDown_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineEndRightGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineEndRightGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineEndRightUp_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineEndRightUp_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyle_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyle_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleDashDotDotGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleDashDotDotGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleDashDotGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleDashDotGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleDashDotGlyph1 {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleDashDotGlyph1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleDashGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleDashGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleDotGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleDotGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineStyleSolidGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineStyleSolidGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineWeight_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineWeight_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawLineWeightGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawLineWeightGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawPatternGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawPatternGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndArrowGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndArrowGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndArrowLineGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndArrowLineGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndDiamond_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndDiamond.Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndDiamondGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndDiamondGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndEllipseGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndEllipseGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndLineEndGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndLineEndGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndOctagonGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndOctagonGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRightEndRectangleGlyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRightEndRectangleGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnDrawRoundRect_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnDrawRoundRect_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnEditCutGlyph {
            get {
                object obj = ResourceManager.GetObject("btnEditCutGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnFormatFontColor_Glyph {
            get {
                object obj = ResourceManager.GetObject("btnFormatFontColor_Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnInsertTOCGlyph {
            get {
                object obj = ResourceManager.GetObject("btnInsertTOCGlyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnLineWeight1Glyph {
            get {
                object obj = ResourceManager.GetObject("btnLineWeight1Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnLineWeight2Glyph {
            get {
                object obj = ResourceManager.GetObject("btnLineWeight2Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnLineWeight3Glyph {
            get {
                object obj = ResourceManager.GetObject("btnLineWeight3Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnLineWeight4Glyph {
            get {
                object obj = ResourceManager.GetObject("btnLineWeight4Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnLineWeight5Glyph {
            get {
                object obj = ResourceManager.GetObject("btnLineWeight5Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnLineWeight6Glyph {
            get {
                object obj = ResourceManager.GetObject("btnLineWeight6Glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap btnTubeMapAddView {
            get {
                object obj = ResourceManager.GetObject("btnTubeMapAddView", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage business_piechart {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("business_piechart", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage calculatesheet {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("calculatesheet", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap Camera_32xLG {
            get {
                object obj = ResourceManager.GetObject("Camera_32xLG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CancelChartsRotate_32x32 {
            get {
                object obj = ResourceManager.GetObject("CancelChartsRotate_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage changefontstyle {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("changefontstyle", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage changefontstyle1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("changefontstyle1", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage changelabel2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("changelabel2", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage chart {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("chart", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage chart1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("chart1", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage chartgridlines {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("chartgridlines", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage chartlegend_overlaylegendatleft {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("chartlegend_overlaylegendatleft", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap ChartsRotate_16x16 {
            get {
                object obj = ResourceManager.GetObject("ChartsRotate_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ChartsRotate_16x16_R {
            get {
                object obj = ResourceManager.GetObject("ChartsRotate_16x16_R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ChartsRotateL_32x32 {
            get {
                object obj = ResourceManager.GetObject("ChartsRotateL_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage charttype_pie {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("charttype_pie", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage check {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("check", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap circ_block {
            get {
                object obj = ResourceManager.GetObject("circ_block", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage circle_svgrepo_com {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("circle-svgrepo-com", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap circmeasure {
            get {
                object obj = ResourceManager.GetObject("circmeasure", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage clearall {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("clearall", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage clearall1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("clearall1", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage close {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("close", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap cogs {
            get {
                object obj = ResourceManager.GetObject("cogs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colNumbersBl1 {
            get {
                object obj = ResourceManager.GetObject("colNumbersBl1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap color_wheel_16443 {
            get {
                object obj = ResourceManager.GetObject("color_wheel_16443", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colorlegend_32x32 {
            get {
                object obj = ResourceManager.GetObject("colorlegend_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_16x16 {
            get {
                object obj = ResourceManager.GetObject("colormixer_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_16x161 {
            get {
                object obj = ResourceManager.GetObject("colormixer_16x161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_16x162 {
            get {
                object obj = ResourceManager.GetObject("colormixer_16x162", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_16x163 {
            get {
                object obj = ResourceManager.GetObject("colormixer_16x163", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_16x164 {
            get {
                object obj = ResourceManager.GetObject("colormixer_16x164", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_16x165 {
            get {
                object obj = ResourceManager.GetObject("colormixer_16x165", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap colormixer_32x32 {
            get {
                object obj = ResourceManager.GetObject("colormixer_32x32", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Colors_16x16 {
            get {
                object obj = ResourceManager.GetObject("Colors_16x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap column {
            get {
                object obj = ResourceManager.GetObject("column", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Common_SoftwareLicense {
            get {
                object obj = ResourceManager.GetObject("Common_SoftwareLicense", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Compass1png {
            get {
                object obj = ResourceManager.GetObject("Compass1png", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static byte[] Compass1svg {
            get {
                object obj = ResourceManager.GetObject("Compass1svg", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static byte[] Compass1wmf {
            get {
                object obj = ResourceManager.GetObject("Compass1wmf", resourceCulture);
                return ((byte[])(obj));
            }
        }
        
        internal static System.Drawing.Bitmap component {
            get {
                object obj = ResourceManager.GetObject("component", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage copy {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("copy", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage copy1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("copy1", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage copy2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("copy2", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage copy3 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("copy3", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage copy4 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("copy4", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage copy5 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("copy5", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap copydown {
            get {
                object obj = ResourceManager.GetObject("copydown", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CopyHS {
            get {
                object obj = ResourceManager.GetObject("CopyHS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap copyleft {
            get {
                object obj = ResourceManager.GetObject("copyleft", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap copyleft1 {
            get {
                object obj = ResourceManager.GetObject("copyleft1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap copyright {
            get {
                object obj = ResourceManager.GetObject("copyright", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap copyup {
            get {
                object obj = ResourceManager.GetObject("copyup", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage createexplodeddoughnutchart {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("createexplodeddoughnutchart", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage cube_3d_svgrepo_com {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("cube-3d-svgrepo-com", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap cube3D {
            get {
                object obj = ResourceManager.GetObject("cube3D", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage customization {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("customization", resourceCulture)));
            }
        }
        
        internal static System.Drawing.Bitmap d316161 {
            get {
                object obj = ResourceManager.GetObject("d316161", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage dashboard_gauge_measure_svgrepo_com {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("dashboard-gauge-measure-svgrepo-com", resourceCulture)));
            }
        }
        
        internal static DevExpress.Utils.Svg.SvgImage data_graphics_analysis_svgrepo_com__1_ {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("data-graphics-analysis-svgrepo-com (1)", resourceCulture)));
            }
        }
    }
}
