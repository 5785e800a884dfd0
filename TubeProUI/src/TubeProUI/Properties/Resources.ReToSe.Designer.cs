namespace TubeProUI.Properties {
    internal partial class Resources {
        internal static DevExpress.Utils.Svg.SvgImage redo2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redo2", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redo3 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redo3", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redo4 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redo4", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redo5 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redo5", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redo6 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redo6", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redo7 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redo7", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redtoblack {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redtoblack", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redtoblack1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redtoblack1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redtoblack2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redtoblack2", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redtoblack3 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redtoblack3", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redtoblack4 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redtoblack4", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage redtoblack5 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("redtoblack5", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap reference {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("reference", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage removefooter {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("removefooter", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RemoveParameters_6781 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RemoveParameters_6781", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RemovePhotoBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RemovePhotoBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RemovePhotoBl3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RemovePhotoBl3", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RemovePhotoBlb7 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RemovePhotoBlb7", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage removesheetcolumns {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("removesheetcolumns", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage removesheetrows {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("removesheetrows", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage removesheetrows1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("removesheetrows1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Rename_6779 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Rename_6779", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage renamedatasource {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("renamedatasource", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage renamedatasource1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("renamedatasource1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage renamedatasource2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("renamedatasource2", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage renamedatasource3 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("renamedatasource3", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage repeatcolumnheadersoneverypage {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("repeatcolumnheadersoneverypage", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage repeatcolumnheadersoneverypage1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("repeatcolumnheadersoneverypage1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Report_16x16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Report_16x16", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Report_Tab__4_ {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Report Tab (4)", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Report_Tab__5_ {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Report Tab (5)", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Report_Variables {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Report Variables", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap reportelement {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("reportelement", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage reportlayoutpivottable {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("reportlayoutpivottable", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage reset {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("reset", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RestoreCircularDirectionBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RestoreCircularDirectionBl1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage richeditpagemargins {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("richeditpagemargins", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage richeditpagemargins1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("richeditpagemargins1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage richeditpapersize {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("richeditpapersize", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RightInside {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RightInside", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RightInsideG {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RightInsideG", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RightOutside {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RightOutside", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RightOutsideG {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RightOutsideG", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage rotate_left90 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("rotate_left90", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage rotate_right90 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("rotate_right90", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Rotate90Bl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Rotate90Bl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RotateLeftBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RotateLeftBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RotateLeftBl3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RotateLeftBl3", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RotateManuallyBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RotateManuallyBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RotateRightBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RotateRightBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RotateRightBl3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RotateRightBl3", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateshape {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateshape", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateshape1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateshape1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateshape11 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateshape11", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateTubesBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateTubesBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateTubesBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateTubesBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateTubesBl3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateTubesBl3", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotateTubesBl4 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotateTubesBl4", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RotationResetBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RotationResetBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rotselection {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotselection", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap row {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("row", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rowcollines16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rowcollines16", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rowcollines32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rowcollines32", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowDirectionBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowDirectionBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowDirectionBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowDirectionBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rowdirectionH {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rowdirectionH", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rowdirectionRowDir {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rowdirectionRowDir", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rowdirectionV {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rowdirectionV", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap rowNumbersBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rowNumbersBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsAssignedBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsAssignedBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsDirectionalBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsDirectionalBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsHorizontalBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsHorizontalBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsHorizontalBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsHorizontalBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsOrderedBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsOrderedBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsVerticalBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsVerticalBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap RowsVerticalBl3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("RowsVerticalBl3", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage rulerhorizontal {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("rulerhorizontal", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap samesize {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("samesize", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage save {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("save", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap save_16xLG {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save_16xLG", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap save_32x32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save_32x32", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap save_32x321 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("save_32x321", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage save_as {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("save as", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage save_as1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("save as1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap Save_magnifi {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Save_magnifi", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage save1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("save1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage save2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("save2", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage save3 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("save3", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap SaveAndNew_16x16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SaveAndNew_16x16", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveandnew_32x32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveandnew_32x32", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveandnew_32x321 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveandnew_32x321", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveandnew_32x322 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveandnew_32x322", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveandnew_32x323 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveandnew_32x323", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveandnew_32x324 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveandnew_32x324", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveas {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveas", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveas_32x32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveas_32x32", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveas_32x321 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveas_32x321", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveas1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveas1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveas2 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveas2", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveas3 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveas3", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveas4 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveas4", resourceCulture)));
            }
        }
        internal static byte[] saveasBtn {
            get {
                return ((byte[])(ResourceManager.GetObject("saveasBtn", resourceCulture)));
            }
        }
        internal static byte[] SaveBtn {
            get {
                return ((byte[])(ResourceManager.GetObject("SaveBtn", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap savepagesetup_16x16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("savepagesetup_16x16", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap savepagesetup_32x32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("savepagesetup_32x32", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap savepagesetup_32x321 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("savepagesetup_32x321", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap saveto_32x32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("saveto_32x32", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveTubeMap {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveTubeMap", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage saveTubeMap1 {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("saveTubeMap1", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage screen_display_dekstop_tv_television_square_svgrepo_com {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("screen-display-dekstop-tv-television-square-svgrepo-com", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap SEC {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("SEC", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap sec1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("sec1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap sectionselect {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("sectionselect", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap sectionselectrow {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("sectionselectrow", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage security_key {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("security_key", resourceCulture)));
            }
        }
        internal static DevExpress.Utils.Svg.SvgImage security_visibility {
            get {
                return ((DevExpress.Utils.Svg.SvgImage)(ResourceManager.GetObject("security_visibility", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap select_outside {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("select_outside", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap select_outside1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("select_outside1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap select_random1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("select_random1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap select2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("select2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap select32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("select32", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAdv {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAdv", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectall {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectall", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectall16 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectall16", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAllBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAllBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAllBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAllBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAllBl3 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAllBl3", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAllBl4 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAllBl4", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAllBl5 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAllBl5", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAllBl6 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAllBl6", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAreaB7 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAreaB7", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectAreaBl {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectAreaBl", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectBlockBl {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectBlockBl", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectCircleLg {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectCircleLg", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectHorzIncrement {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectHorzIncrement", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectHorzLineBl {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectHorzLineBl", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectInsidePolyB6 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectInsidePolyB6", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectInsidePolyB7 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectInsidePolyB7", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectInsidePolyBl2 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectInsidePolyBl2", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectLeftRight {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectLeftRight", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectLine1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectLine1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectMultiple1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectMultiple1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectnone {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectnone", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectnone1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectnone1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectNoneBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectNoneBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectNonPlgBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectNonPlgBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectOuter {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectOuter", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectPercent {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectPercent", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectPlgBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectPlgBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectRowBl1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectRowBl1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectsection {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectsection", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectSection1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectSection1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectSectionb6 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectSectionb6", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectSectionb7 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectSectionb7", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectSectionb9 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectSectionb9", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectSingle {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectSingle", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectSingle1 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectSingle1", resourceCulture)));
            }
        }
        internal static System.Drawing.Bitmap selectsingle32 {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("selectsingle32", resourceCulture)));
            }
        }
    }
}
