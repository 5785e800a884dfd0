/*
 * Builds export images of a tube layout in three ways. ExportToMetafileRaster draws each tube
 * straight into an EMF+ metafile with GDI+. The two MakeMetafileMD overloads (one for a
 * multi-view, one for a single View2D) build a MetaDraw object scene and save it to a memory
 * stream as a metafile. ProcessMetaFileToBitMap loads a metafile, keeps only its ellipses and
 * group objects, and saves the result as a bitmap. Both MetaDraw paths add each tube's shape or
 * symbol through drawTube and their grid lines through drawRowLines. drawTube relies on
 * lastCategoryIndex and drawRowLines on MinX to MaxY, and these fields keep their values from one
 * call to the next on the same instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using WELRONEX.MetaDraw;
using GUI.LineNumbers;
using GUI.Views;
using RENREDOR.TubePro.Classes;
using TubeProUI;

namespace GUI
{
    /// <summary>
    /// Holds no per-export data except the symbol-image cache index and the line-bound fields, so
    /// one instance can be reused, but those fields carry over between exports.
    /// </summary>
    public class MetaFileExport
    {
        /// <summary>
        /// Reads the horizontal DPI from a Graphics made for the zero window handle, and disposes
        /// it straight after reading.
        /// </summary>
        public float DpiX()
        {
            try
            {
                using (Graphics g = Graphics.FromHwndInternal(IntPtr.Zero))
                    return g.DpiX;
            }
            catch
            {
                // On any failure the result is 1, so a caller that multiplies inches by this value
                // gets one device unit per inch.
                return 1;
            }
        }

        /// <summary>
        /// Scales the layout so its longer side spans exportWidthSizeInches at screen DPI. With
        /// Width 200, Height 100, 4 inches and 96 DPI, scale = 4 * 96 / 200 = 1.92 units per layout
        /// unit.
        /// </summary>
        public Metafile ExportToMetafileRaster(TubeLayout l, double exportWidthSizeInches)
        {
            Graphics g;
            Metafile mf;
            double dpi_X = 1;


			// Target stream that the metafile records into while the drawing below runs.
			MemoryStream metafileStream = new MemoryStream();
            {
                using (g = Graphics.FromHwndInternal(IntPtr.Zero))
                {
                    dpi_X = g.DpiX;
                    // The device context only serves as the reference device for the new metafile.
                    // It is released before any drawing, and EmfPlusOnly limits the recording to
                    // GDI+ records.
                    IntPtr hdc = g.GetHdc();
                    mf = new Metafile(metafileStream, hdc, EmfType.EmfPlusOnly);
                    g.ReleaseHdc();
                }
            }

            // Taking the larger dimension keeps the whole layout inside the requested size whether
            // it is wider or taller.
            double maxSize = Math.Max(l.Height, l.Width);

            double scale = exportWidthSizeInches * dpi_X / maxSize;

            // Offsets shift the layout's Left/Top corner to the origin. Left = 10 with scale 1.92
            // gives xOff = -19.2, so a tube at X = 10 lands at x = 0.
            double xOff = -l.Left * scale;
            double yOff = -l.Top * scale;

            // All drawing goes through a Graphics made from the metafile, so each call becomes a
            // record in mf.
            using (Graphics graphics = Graphics.FromImage(mf))
            {                    
                // Fill screen
                graphics.Clear(Color.White);

                // One font and one brush serve every tube label.
                Font font = new Font("Arial", 8);
                SolidBrush brush = new SolidBrush(Color.Black);

                using (Pen overridePen = new Pen(Color.Black, 1f))
                {
                    foreach (Section sec in l.Sections)
                    {
                        foreach (Row row in sec.Rows)
                        {
                            foreach (Tube t in row.Tubes)
                            {
                                // Scaled positions are cut to whole units; the tube point becomes
                                // the top-left corner of its ellipse box.
                                int x = (int)(xOff + t.X * scale);
                                int y = (int)(yOff + t.Y * scale);

                                // The box side is half the scaled OD and never below 1. OD = 1 at
                                // scale 1.92 gives 0.96, which is raised to 1.
                                int od = (int)Math.Max((t.OD / 2 * scale), 1);

                                Rectangle r = new Rectangle(x, y, od, od);

                                graphics.DrawEllipse(overridePen, r);

                                // Every tube gets the same fixed label text.
                                string text = "N";

                                PointF f = new PointF();
                                // Centres the label in the ellipse box by subtracting half the
                                // measured text size from the box centre. od / 2 uses integer
                                // division, so odd sizes round down.
                                f.X = (float)(x + (od / 2) - graphics.MeasureString(text, font).Width / 2);
                                f.Y = (float)(y + (od / 2) - graphics.MeasureString(text, font).Height / 2);
                                graphics.DrawString(text, font, brush, f);
                            }
                        }
                    }
                }
            }

            return mf;
        }

        /// <summary>
        /// Loads a metafile from disk, removes every object that is neither an ellipse nor a null
        /// (group) object, and returns the picture as a Bitmap read from a temp file. Any exception
        /// gives null, so callers must check the result.
        /// </summary>
        public Bitmap ProcessMetaFileToBitMap(string fileName)
        {
            try
            {
                MetaDraw md = new MetaDraw();
                md.CreateGraphics();
                md.LoadPicture(fileName, PictureSource.MD_FROM_FILE, PictureType.METAFILE);
                int count = 0;
                ObjHandle handle = ObjHandle.ObjHandleNull;

                // Starts at the first object of the whole picture. With ObjOpened set, later moves
                // can walk into groups.
                md.Current = ObjHandle.ObjAllFirst;
                md.ObjOpened = true;
                md.ObjMove(ObjMove.ObjMoveFirstAll);

                handle = md.Current;

                List<ObjHandle> objsToRemove = new List<ObjHandle>();
                // The walk goes on while the cursor handle is above ObjAllNull. A failed move
                // leaves a handle at or below that value, which marks the end.
                while (md.Current > ObjHandle.ObjAllNull)
                {
                    count++;
                    // Ellipses and null group objects are kept; every other object type is listed
                    // for removal.
                    if (md.ObjType != ObjectTypes.MD_OBJ_ELLIPSE)
                    {
                        if (md.ObjType != ObjectTypes.MD_OBJ_NULL)
                        {
                            objsToRemove.Add(md.Current);
                        }
                    }

                    handle = md.Current;
                    // A null object holds children, so the walk goes down into it. Any other
                    // object moves on to its next sibling.
                    if (md.ObjType == ObjectTypes.MD_OBJ_NULL)
                    {
                        md.ObjMove(ObjMove.ObjMoveChild);
                    }
                    else
                    {
                        md.ObjMove(ObjMove.ObjMoveNext);
                    }

                    // When a move runs past the last sibling, the cursor goes back to the last
                    // good handle, climbs to its parent and tries the parent's next sibling. If
                    // there is no parent, the inner loop breaks and the outer condition ends the
                    // walk.
                    while (md.Current < ObjHandle.ObjAllNull)
                    {
                        md.Current = handle;
                        md.ObjMove(ObjMove.ObjMoveParent);
                        if (md.Current < ObjHandle.ObjAllNull)
                        {
                            break;
                        }

                        handle = md.Current;
                        md.ObjMove(ObjMove.ObjMoveNext);
                    }
                }

                // Objects are removed only after the walk is done, so the walk sees the tree as it
                // was loaded.
                foreach (ObjHandle h in objsToRemove)
                {
                    md.RemoveObject(h);
                }

                // GetTempFileName creates an empty file, which SavePicture then overwrites with
                // the bitmap.
                string temp = Path.GetTempFileName();
                md.SavePicture(temp, PictureSource.MD_FROM_FILE, PictureType.BITMAP);

                md.Dispose();

                // The returned Bitmap is read from the temp file path.
                return new Bitmap(temp);
            }
            catch
            {
                // Every failure, including a load or save error, is reported only as a null
                // return.
                return null;
            }
        }

		/// <summary>
		/// Makes a MetaDraw control, fills it through makeMetafileMDMV2D, saves it to a metafile
		/// stream and returns a Metafile read from that stream. Hot spots are switched on only when
		/// addHitSpots is true.
		/// </summary>
		public System.Drawing.Imaging.Metafile MakeMetafileMD(GUI.Views.MultiView2D mv, double exportWidthSizeInches, Legend legend, bool addHitSpots = false, bool bypassTubeClassification = false)
		{
			WELRONEX.MetaDraw.MetaDraw md;
			md = new WELRONEX.MetaDraw.MetaDraw();
			// The control and its graphics are created before any property is set on it.
			md.CreateControl();
			md.CreateGraphics();

			{
				// Editing and redraw are turned off so objects can be added without screen
				// updates.
				md.EditFlags = WELRONEX.MetaDraw.EditFlags.MD_EDIT_NONE;
				md.Redraw = false;
				md.HotSpots = addHitSpots;

				makeMetafileMDMV2D(md, mv, exportWidthSizeInches, legend, addHitSpots, bypassTubeClassification);

				MemoryStream metafileStream = new MemoryStream();
				md.SavePicture(metafileStream, WELRONEX.MetaDraw.PictureSource.MD_FROM_FILE, WELRONEX.MetaDraw.PictureType.METAFILE);

				// The stream is rewound so the Metafile constructor reads from the start of what
				// was saved.
				metafileStream.Position = 0;

				Metafile mf = new Metafile(metafileStream);

				// After saving, the picture size is set to zero and all objects are cleared, so
				// the MetaDraw scene is emptied.
				md.PicWidth = 0;
				md.PicHeight = 0;
				md.Clear();

				metafileStream.Dispose();
				return mf;
			}
		}

		/// <summary>
		/// Lays out every visible view of the multi-view in one MetaDraw scene. For each view it
		/// adds an optional hot-spot group, the row lines and one shape per tube, chosen by the
		/// U-tube and override rules. It writes scale and plot-area values into mv and each view,
		/// and puts back each section's XOffset and selection list once that view is drawn.
		/// </summary>
		private void makeMetafileMDMV2D(WELRONEX.MetaDraw.MetaDraw md, GUI.Views.MultiView2D mv, double exportWidthSizeInches, Legend legend, bool addHitSpots = false, bool bypassTubeClassification = false)
		{
			// For the SI unit set, inchesFactor converts millimetres to inches (1/25.4). Otherwise
			// it stays 1.
			double inchesFactor = 1;
			if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
			{
				inchesFactor = (1 / 25.4);
			}

			// A dscale still at 1 after CalculateDScale is replaced by 5760 divided by the width
			// plus both row-line margins. Width 90, RowLineLength 2, TubeOD 1 and factor 1 give
			// 5760 / 94, about 61.3.
			mv.CalculateDScale();
			if (mv.dscale == 1)
			{
				mv.dscale = 5760 / (mv.Width + (mv.ViewList[0].RowLineLength * mv.ViewList[0].Section.TubeOD * 2 * inchesFactor));
			}

			// The view width is kept here and used later as the base for one font size.
			double exportWidth = mv.Width;

			mv.ViewList[0].CalculateDScale();

			// Both OrigWidth and OrigHeight are taken from VisibleWidth, so the canvas is square
			// while drawing. The end of the method sets the height from VisibleHeight.
			md.OrigWidth = (float)((mv.VisibleWidth) * mv.dscale);
			md.OrigHeight = (float)((mv.VisibleWidth) * mv.dscale);
			md.PicWidth = (int)md.OrigWidth;
			md.PicHeight = (int)md.OrigHeight;


			// Picture offsets are the visible left/top in scaled units.
			md.PicLeft = (int)(mv.VisibleLeft * mv.dscale);
			md.PicTop = (int)(mv.VisibleTop * mv.dscale);


			// Properties set while Current is ObjDefault are the styles this file relies on for
			// objects that AddObject creates later.
			md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
			md.FontName = mv.ViewList[0].Font.Name;
			// The font size follows the picture width. Size 8, PicWidth 6000 and FontScaleWidth
			// 1000 give 8 * 6 = 48.
			md.FontSize = (float)((mv.ViewList[0].Font.Size * (md.PicWidth / mv.ViewList[0].FontScaleWidth)) * 1);

			// Holds the scaled visible width. Rear views later mirror tube positions around this
			// value.
			double visLeft = (float)((mv.VisibleWidth) * mv.dscale);
			md.FontItalic = mv.ViewList[0].Font.Italic;
			md.FontBold = mv.ViewList[0].Font.Bold;
			md.FontUnderline = mv.ViewList[0].Font.Underline;
			md.FontStrikethru = mv.ViewList[0].Font.Strikeout;

			md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNBOTTOM;
			md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
			md.LineWidth = 0.1f;
			md.TextColor = mv.ViewList[0].FontColor;


			// The first object handle is kept so the cursor can go back to it at the end.
			md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;
			WELRONEX.MetaDraw.ObjHandle firstObj = md.Current;
			md.ObjOpened = true;


			int left = 0;
			int top = 0;

			left = 0;


			mv.plotAreaLeft = left;

			mv.plotAreaTop = top;

			// Scaled positions of the left-most and top-most tubes become the compensation values
			// copied into each view.
			mv.PlotTubeCompX = mv.LeftMostTube.X * mv.dscale;
			mv.PlotTubeCompY = mv.TopMostTube.Y * mv.dscale;



			// Starting at 0 and taking the minimum gives the most negative section YOffset, or 0
			// if none is negative. YOffsets 0, -3 and 2 give -3.
			double maxBendExtension = 0;
			foreach (View2D v in mv.ViewList)
			{
				maxBendExtension = Math.Min(v.Section.YOffset, maxBendExtension);
			}



			// With the value -3 and dscale 10, plotAreaTop becomes 30.
			mv.plotAreaTop = Math.Abs(maxBendExtension * mv.dscale);


			top = (int)mv.plotAreaTop;

			using (Pen p = new Pen(Color.Black, 1f))
			{

				foreach (KeyValuePair<string, GUI.Views.MultiView2D.ViewItem> vi in mv.Views)
				{
					// Each view is linked back to this multi-view before it is drawn, whether it
					// is visible or not.
					vi.Value.View.MultiView = mv;

					if (vi.Value.Visible)
					{
						GUI.Views.View2D v = vi.Value.View;

						// With highlighting on, the inspection selection list is loaded before
						// drawing. It is restored after this view's tubes are drawn.
						if (v.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value == "Yes")
						{
							v.LoadInspectionSelectionList();
						}

						v.dscale = mv.dscale;

						// The row-line margin on each side is RowLineLength tube diameters, in
						// inches. Both plot dimensions add it twice: TotalWidth 50 with inset 2
						// and dscale 10 gives PlotWidth 540.
						double inset = v.RowLineLength * v.Section.TubeOD * inchesFactor;

						double totalWidth = v.Section.TotalWidth + inset * 2;

						double totalHeight = v.Section.TotalHeight + inset * 2;


						double PlotWidth = (totalWidth) * v.dscale;
						double PlotHeight = (totalHeight) * v.dscale;

						md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;
						md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLTRANSPARENT;

						v.plotAreaHeight = PlotHeight;

						v.PlotDisplacementTop = 0;
						v.PlotDisplacementLeft = 0;

						// The cursor handle is saved so it can be restored after this view.
						WELRONEX.MetaDraw.ObjHandle lastHandle = md.Current;

						// A view's own legend wins; the legend argument is used only when the view
						// has none.
						Legend l = v.Legend;
						if (l == null)
						{
							l = legend;
						}

						// The section XOffset is held at 0 while this view is drawn and is put
						// back after its tubes.
						double offsetx = v.Section.XOffset;
						v.Section.XOffset = 0;

						WELRONEX.MetaDraw.ObjHandle objHandle = WELRONEX.MetaDraw.ObjHandle.ObjHandleNull;

						v.PlotTubeCompX = mv.PlotTubeCompX;
						v.PlotTubeCompY = mv.PlotTubeCompY;
						v.PlotAreaLeft = 0;
						v.PlotAreaTop = 0;




						v.plotAreaWidth = PlotWidth;
						v.plotAreaHeight = PlotHeight;



						bool rowShortLines = v.RowDrawShortLines;

						// A hot-spot group is added only when asked for and when the first row has
						// at least one tube.
						if (addHitSpots && v.Section.Rows[0].Tubes.Count > 0)
						{

							// The area starts at the first tube's scaled position minus the
							// compensation. The top also moves down by a quarter of that tube's
							// OD.
							int AreaLeft = (int)(v.PlotAreaLeft + (-(int)v.PlotTubeCompX) + (int)(v.Section.Rows[0].Tubes[0].X * v.dscale));
							int AreaTop = (int)(v.PlotAreaTop + (v.Section.Rows[0].Tubes[0].Y * v.dscale) + ((v.Section.Rows[0].Tubes[0].OD / 4.0) * v.dscale)) - (int)v.PlotTubeCompY;


							// A null object tagged with the view and section names acts as the
							// group. It is opened here and closed after this view's tubes are
							// drawn.
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_NULL, AreaLeft, AreaTop,
								AreaLeft + (int)(v.Section.Width * v.dscale), AreaTop + (int)(v.Section.Height * v.dscale));

							md.set_ObjTags("VIEW", v.Name);
							md.set_ObjTags("SECTION", v.Section.Name);


							objHandle = md.Current;
							md.ObjOpened = true;

							// A filled, borderless rectangle with the same tags is sent to the
							// back and given an adjacent hot spot.
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_RECTANGLE, AreaLeft, AreaTop,
								AreaLeft + (int)(v.Section.Width * v.dscale), AreaTop + (int)(v.Section.Height * v.dscale));

							md.set_ObjTags("VIEW", v.Name);
							md.set_ObjTags("SECTION", v.Section.Name);

							md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
							md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;

							md.ObjHotSpot = WELRONEX.MetaDraw.ObjHotSpot.MD_HOTSPOT_ADJACENT;
							md.SendToBack();
							md.HotSpots = true;

						}


						// The plot-area origin is set from this section's own left-most and
						// top-most tubes, scaled by the multi-view dscale.
						v.PlotAreaLeft = (v.Section.LeftMostTube.X * mv.dscale);
						v.PlotAreaTop = (v.Section.TopMostTube.Y * mv.dscale);

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;
						md.EditFlags = WELRONEX.MetaDraw.EditFlags.MD_EDIT_NONE;
						md.Redraw = false;
						md.HotSpots = false;

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
						md.Font = mv.ViewList[0].Font;
						md.FontName = mv.ViewList[0].Font.Name;
						// This font size is twice the one set at the start for the same view.
						md.FontSize = (float)((mv.ViewList[0].Font.Size * (md.PicWidth / mv.ViewList[0].FontScaleWidth)) * 2);
						md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNBOTTOM;
						md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_NONE;
						md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLTRANSPARENT;
						md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;
						md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLHORIZONTAL;
						md.LineWidth = 0.1f;
						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;

						WELRONEX.MetaDraw.ObjHandle lastObj = md.Current;

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
						md.LineColor = v.RowLineColor;

						md.Current = lastObj;


						v.FontScaleWidth = mv.ViewList[0].FontScaleWidth;

						// A "View Direction" of "Rear" mirrors the view horizontally.
						bool reverseLines = v.BaseProperties.CustomProperty("View Direction", true).Value == "Rear" ? true : false;

						if (reverseLines)
						{
							// For rear views the plot width is the visible width minus one scaled
							// tube OD.
							v.plotAreaWidth = visLeft - (Convert.ToInt32(v.Section.TubeOD * v.dscale * inchesFactor));
						}

						// Row lines are added before the tubes, so the tube objects come after
						// them in the object list.
						drawRowLines(md, v, vi.Value.Visible, false);
						md.Current = lastObj;

						md.LineColor = Color.Black;

						WELRONEX.MetaDraw.ObjHandle lastHandle2;
						// Puts back the RowDrawShortLines value read before the row lines were
						// drawn.
						v.RowDrawShortLines = rowShortLines;
						lastHandle2 = md.Current;
						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
						if (vi.Value.Visible)
						{
							md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_SOLID;
						}
						else
						{
							md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;

						}
						md.Current = lastHandle2;

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;
						md.EditFlags = WELRONEX.MetaDraw.EditFlags.MD_EDIT_NONE;
						md.Redraw = false;
						md.HotSpots = false;

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
						md.Font = mv.ViewList[0].Font;
						md.FontName = mv.ViewList[0].Font.Name;
						// This font size is based on the width kept earlier and the first view's
						// dscale, divided by FontScaleWidth.
						md.FontSize = (float)(mv.ViewList[0].Font.Size * ((float)(exportWidth * mv.ViewList[0].dscale) / mv.ViewList[0].FontScaleWidth));
						md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_NONE;
						md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNCENTER;
						md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.MD_TEXT_HALIGNCENTER;
						md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
						md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_SOLID;



						md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLHORIZONTAL;
						md.LineWidth = 0.1f;
						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;

						// U-tube matching needs all three: "Match U-Tube Defects" set to "Yes", a
						// flexible-probe U-bend inspection type, and BendToSelf. replaceColor
						// needs only the first and the last.
						bool matchUTubeCategories = v.Section.BaseProperties.CustomProperty("Match U-Tube Defects", false).Value == "Yes" && v.Section.BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" && v.Section.BendToSelf;
						bool replaceColor = v.Section.BaseProperties.CustomProperty("Match U-Tube Defects", false).Value == "Yes" && v.Section.BendToSelf;

						// overrideIndex is the index of the legend item with code "PLG", or -1
						// when there is no legend or no such item.
						int overrideIndex = -1;
						if (legend != null)
						{
							Legend.BaseItem li = legend.GetBaseItemByCode("PLG");
							if (li != null)
							{
								overrideIndex = li.Index;
							}
						}
						lastObj = md.Current;

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;

						// The text size is the first tube's scaled diameter divided by 40, using
						// integer division. A diameter of 64 gives 1. The first row must hold a
						// tube, or this line throws.
						int firstTubeDiam = (int)(v.Section.Rows[0].Tubes[0].OD * v.dscale);

						md.FontSize = firstTubeDiam / 40;
						md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_3D;
						md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNCENTER;
						md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.MD_TEXT_HALIGNCENTER;

						md.Current = lastObj;


						foreach (Row row in v.Section.Rows)
						{
							foreach (Tube t in row.Tubes)
							{
								// The box is centred on the tube point. X = 10, dscale 64 and od
								// 64 give left1 = 640 - 32 = 608.
								int od = Convert.ToInt32(t.OD * v.dscale);
								int left1 = (Convert.ToInt32(t.X * v.dscale)) - (od / 2);
								int top1 = (Convert.ToInt32(t.Y * v.dscale)) - (od / 2);


								// For rear views the scaled X is mirrored around visLeft. With
								// visLeft 6000 the tube above gets left1 = 6000 - 640 - 32 = 5328.
								if (reverseLines)
								{
									left1 = (((int)visLeft) - Convert.ToInt32(t.X * v.dscale)) - (od / 2);
								}


								// Bypass passes category -1, so drawTube takes its plain outline
								// path for every tube.
								if (bypassTubeClassification)
								{
									Rectangle r = new Rectangle(left1, top1, od, od);
									drawTube(md, r, v, l, t, -1);
									continue;
								}



								Rectangle rmd = new Rectangle(left1, top1, od, od);


								// A tube bent to a partner is drawn with the higher of the two
								// classifications, so both legs of a U-tube show the same
								// category.
								if (matchUTubeCategories && t.BendFromTube != null)
								{
									// draw as u-tube
									if (t.BendFromTube.Classification > t.Classification)
									{
										drawTube(md, rmd, v, l, t, t.BendFromTube.Classification);
									}
									else
									{
										drawTube(md, rmd, v, l, t, t.Classification);
									}

								}
								else if (matchUTubeCategories && t.BendToTube != null)
								{
									// draw as u-tube
									if (t.BendToTube.Classification > t.Classification)
									{
										drawTube(md, rmd, v, l, t, t.BendToTube.Classification);
									}
									else
									{
										drawTube(md, rmd, v, l, t, t.Classification);
									}
								}
								else if (replaceColor)
								{
									// draw as u-tube
									if (t.Classification == overrideIndex)
									{
										drawTube(md, rmd, v, legend, t, t.Classification);
									}
									else
									{
										if (t.BendFromTube != null)
										{
											if (t.BendFromTube.Classification == overrideIndex)
											{
												drawTube(md, rmd, v, legend, t, overrideIndex);
											}
											else
											{
												drawTube(md, rmd, v, legend, t, t.Classification);
											}
										}
										else if (t.BendToTube != null)
										{
											if (t.BendToTube.Classification == overrideIndex)
											{
												drawTube(md, rmd, v, legend, t, overrideIndex);
											}
											else
											{
												drawTube(md, rmd, v, legend, t, t.Classification);
											}
										}
										else
										{
											drawTube(md, rmd, v, legend, t, t.Classification);
										}
									}

								}
								else
								{
									drawTube(md, rmd, v, l, t, t.Classification);
								}

							}
						}

						// The section's XOffset is put back once this view's tubes are drawn.
						v.Section.XOffset = offsetx;

						// A hot-spot group opened for this view is closed so later views are not
						// added into it.
						if (objHandle != WELRONEX.MetaDraw.ObjHandle.ObjHandleNull)
						{
							md.Current = objHandle;
							md.ObjOpened = false;
						}
						md.Current = lastHandle;

						// Marks the view's report image as current and updated.
						v.ReportImageUpToDate = true;
						v.ReportImageWasUpdated = true;
						if (v.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value == "Yes")
						{
							v.RestoreCurrentSelectionList();
						}
					}
				}
			}

			// The cursor goes back to the first object, and the final picture size uses the real
			// visible height.
			md.Current = firstObj;
			md.OrigWidth = (float)((mv.VisibleWidth) * mv.dscale);
			md.OrigHeight = (float)((mv.VisibleHeight) * mv.dscale);
			md.PicWidth = (int)md.OrigWidth;
			md.PicHeight = (int)md.OrigHeight;

		}

		/// <summary>
		/// Draws one View2D into a MetaDraw scene and returns it as a Metafile. An empty section
		/// gives a placeholder. Otherwise tubes are drawn in category order when a legend is given,
		/// or all with their own classification when it is not. Tube coordinates are shifted during
		/// drawing and shifted back afterwards.
		/// </summary>
		public Metafile MakeMetafileMD(GUI.Views.View2D sv, Legend legend, double exportWidthSizeInches, bool bypassTubeClassification = false)
		{
			MetaDraw md;
			md = new MetaDraw();
			md.CreateControl();
			md.CreateGraphics();

			{
				md.Current = ObjHandle.ObjDefault;
				md.FontName = sv.Font.Name;
				// PicWidth is read before any picture size is set here, so this size depends on
				// the control's starting width.
				md.FontSize = (float)(sv.Font.Size * (md.PicWidth / (float)sv.FontScaleWidth));
				md.TextColor = sv.FontColor;
				md.FontItalic = sv.Font.Italic;
				md.FontBold = sv.Font.Bold;
				md.FontUnderline = sv.Font.Underline;
				md.FontStrikethru = sv.Font.Strikeout;
				md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.MD_TEXT_HALIGNLEFT;
				md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNBOTTOM;
				md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
				md.Current = ObjHandle.ObjAllFirst;
				// Updates are deferred and undo is turned off while objects are added.
				md.Repaint = RepaintType.MD_DEFER_UPDATES;
				md.UndoLevels = 0;


				// A section without tubes gets a square frame and the text "[PLOT AREA]". The
				// sides are exportWidthSizeInches cut to an int, so 6.5 gives 6.
				if (sv.Section.TubeCount == 0)
				{
					md.AddObject(ObjectTypes.MD_OBJ_RECTANGLE, new Rectangle(0, 0, (int)exportWidthSizeInches, (int)exportWidthSizeInches));
					md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;
					md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLTRANSPARENT;
					md.AddObject(ObjectTypes.MD_OBJ_SCALABLE_TEXT, (int)exportWidthSizeInches / 2, (int)exportWidthSizeInches / 2, (int)exportWidthSizeInches / 2, (int)exportWidthSizeInches / 2);
					md.Text = "[PLOT AREA]";

					MemoryStream ms2 = new MemoryStream();
					md.SavePicture(ms2, PictureSource.MD_FROM_FILE, PictureType.METAFILE);
					ms2.Position = 0;
					Metafile ret2 = new Metafile(ms2);
					ms2.Dispose();
					return ret2;

				}
				double inchesFactor = 1;
				if (sv.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
				{
					inchesFactor = (1 / 25.4);
				}

				// Same fallback scale as the multi-view path, but based on Section.Width.
				if (sv.dscale == 1)
				{
					sv.dscale = 5760 / (sv.Section.Width + (sv.RowLineLength * sv.Section.TubeOD * 2 * inchesFactor));
				}
				double totalWidth = sv.Section.TotalWidth;

				double totalHeight = sv.Section.TotalHeight;


				double PlotWidth = (totalWidth) * sv.dscale;
				double PlotHeight = (totalHeight) * sv.dscale;

				// Plot-area origin and tube compensation are both set to half the scaled section
				// size.
				sv.PlotAreaLeft = (PlotWidth / 2);
				sv.PlotAreaTop = (PlotHeight / 2);

				sv.PlotTubeCompX = (sv.Section.TotalWidth / 2) * sv.dscale;
				sv.PlotTubeCompY = (sv.Section.TotalHeight / 2) * sv.dscale;

				// The canvas is square, from totalWidth, while drawing. The end of the method sets
				// the height from totalHeight.
				md.OrigWidth = (float)((totalWidth) * sv.dscale);
				md.OrigHeight = (float)((totalWidth) * sv.dscale);
				md.PicWidth = (int)md.OrigWidth;
				md.PicHeight = (int)md.OrigHeight;


				sv.plotAreaWidth = PlotWidth;
				sv.plotAreaHeight = PlotHeight;



				bool reverseLines = sv.BaseProperties.CustomProperty("View Direction", true).Value == "Rear" ? true : false;


				// Offsets are the left-most and top-most tube coordinates cut to ints. Every tube
				// is moved by them so drawing starts near the origin. The matching loop below must
				// undo this, so nothing between the two loops may return early.
				int offsetX = (int)sv.Section.LeftMostTube.X;
				int offsetY = (int)sv.Section.TopMostTube.Y;


				foreach (Tube t in sv.Section.GetAllTubes())
				{
					t.X -= offsetX;
					t.Y -= offsetY;
				}

				// An outer rectangle covers the plot area and is opened as the container. Its
				// handle is kept so it can be closed at the end.
				md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_RECTANGLE, 0, 0, (int)(PlotWidth), (int)(PlotHeight));

				md.ObjOpened = true;

				ObjHandle rh = md.Current;



				md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;
				md.EditFlags = WELRONEX.MetaDraw.EditFlags.MD_EDIT_NONE;
				md.Redraw = false;
				md.HotSpots = false;

				md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
				md.Font = sv.Font;
				md.FontName = sv.Font.Name;
				md.FontSize = (float)((sv.Font.Size * (md.PicWidth / sv.FontScaleWidth)) * 1);
				md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNBOTTOM;
				md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_NONE;
				md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLTRANSPARENT;
				md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;
				md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLHORIZONTAL;
				md.LineWidth = 0.1f;
				md.Current = WELRONEX.MetaDraw.ObjHandle.ObjAllFirst;

				// Lines other than a full grid are added before the tubes. A full grid is added
				// after them, further down.
				if (sv.RowLineType != View2D.RowLineTypeEnum.FullGrid)
				{
					WELRONEX.MetaDraw.ObjHandle lastObj = md.Current;

					md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
					md.LineColor = sv.RowLineColor;
					md.Current = lastObj;

					this.drawRowLines(md, sv, true, false);

					md.Current = lastObj;

					md.LineColor = Color.Black;
				}

				md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
				md.Font = sv.Font;
				md.FontName = sv.Font.Name;
				md.FontSize = sv.Font.Size;
				md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_SOLID;
				md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_RAISED;
				md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
				md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNCENTER;
				md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.MD_TEXT_HALIGNCENTER;


				// TubeImages starts empty; drawTube appends one entry for each call.
				sv.TubeImages = new List<View2D.TubeImage>();

				if (sv.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value == "Yes")
				{
					sv.LoadInspectionSelectionList();
				}

				// With a legend, tubes are drawn one category pass at a time from -1 upward, so
				// objects are added grouped by category, unclassified tubes first.
				if (legend != null)
				{
					bool matchUTubeCategories = sv.Section.BaseProperties.CustomProperty("Match U-Tube Defects", false).Value == "Yes" && sv.Section.BaseProperties.CustomProperty("U-Bend Inspection Type", true).Value == "Flexible Probe" && sv.Section.BendToSelf;
					bool replaceColor = sv.Section.BaseProperties.CustomProperty("Match U-Tube Defects", false).Value == "Yes" && sv.Section.BendToSelf;

					int overrideIndex = -1;
					Legend.BaseItem li = legend.GetBaseItemByCode("PLG");
					if (li != null)
					{
						overrideIndex = li.Index;
					}

					using (Pen p = new Pen(Color.Black, 1f))
					{
						WELRONEX.MetaDraw.ObjHandle lastObj = md.Current;

						md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;

						int firstTubeDiam = (int)(sv.Section.Rows[0].Tubes[0].OD * sv.dscale);

						md.FontSize = firstTubeDiam / 40;
						md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_3D;
						md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNCENTER;
						md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.MD_TEXT_HALIGNCENTER;

						md.Current = lastObj;

						for (int i = -1; i < legend.BaseItems.Count; i++)
						{
							foreach (Row row in sv.Section.Rows)
							{
								foreach (Tube t in row.Tubes)
								{
									// Every tube takes the legend's InspectionIndex before its
									// classification is checked.
									t.InspectionIndex = legend.InspectionIndex;
									if (t.Classification == i || t.Classification >= legend.BaseItems.Count)
									{
										int od = Convert.ToInt32(t.OD * sv.dscale);
										int left1 = (Convert.ToInt32(t.X * sv.dscale)) - (od / 2);
										int top1 = (Convert.ToInt32(t.Y * sv.dscale)) - (od / 2);

										if (reverseLines)
										{
											// Mirrors against the plot width. PlotWidth 1000 and
											// left1 200 give 800.
											left1 = ((int)PlotWidth) - left1;
										}

										Rectangle r = new Rectangle(left1, top1, od, od);


										if (matchUTubeCategories && t.BendFromTube != null)
										{
											// draw as u-tube
											if (t.BendFromTube.Classification > t.Classification)
											{
												drawTube(md, r, sv, legend, t, t.BendFromTube.Classification);
											}
											else
											{
												drawTube(md, r, sv, legend, t, t.Classification);
											}

										}
										else if (matchUTubeCategories && t.BendToTube != null)
										{
											// draw as u-tube
											if (t.BendToTube.Classification > t.Classification)
											{
												drawTube(md, r, sv, legend, t, t.BendToTube.Classification);
											}
											else
											{
												drawTube(md, r, sv, legend, t, t.Classification);
											}
										}
										else if (replaceColor)
										{
											// draw as u-tube
											if (t.Classification == overrideIndex)
											{
												drawTube(md, r, sv, legend, t, t.Classification);
											}
											else
											{
												if (t.BendFromTube != null)
												{
													if (t.BendFromTube.Classification == overrideIndex)
													{
														drawTube(md, r, sv, legend, t, overrideIndex);
													}
													else
													{
														drawTube(md, r, sv, legend, t, t.Classification);
													}
												}
												else if (t.BendToTube != null)
												{
													if (t.BendToTube.Classification == overrideIndex)
													{
														drawTube(md, r, sv, legend, t, overrideIndex);
													}
													else
													{
														drawTube(md, r, sv, legend, t, t.Classification);
													}
												}
												else
												{
													drawTube(md, r, sv, legend, t, t.Classification);
												}
											}

										}
										else
										{
											drawTube(md, r, sv, legend, t, t.Classification);
										}
									}
								}
							}
						}
					}
				}
				else
				{
					// Without a legend the fill is transparent and each tube goes to drawTube with
					// its own classification; drawTube then uses its plain path.
					WELRONEX.MetaDraw.ObjHandle lastObj = md.Current;

					md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
					md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLTRANSPARENT;

					int firstTubeDiam = (int)(sv.Section.Rows[0].Tubes[0].OD * sv.dscale);

					md.FontSize = firstTubeDiam / 40;
					md.TextStyle = WELRONEX.MetaDraw.TextStyle.MD_TEXT3D_3D;
					md.TextVAlign = WELRONEX.MetaDraw.TextVAlign.MD_TEXT_VALIGNCENTER;
					md.TextHAlign = WELRONEX.MetaDraw.TextHAlign.MD_TEXT_HALIGNCENTER;

					md.Current = lastObj;

					using (Pen p = new Pen(Color.Black, 1f))
					{
						foreach (Row row in sv.Section.Rows)
						{
							foreach (Tube t in row.Tubes)
							{
								int od = Convert.ToInt32(t.OD * sv.dscale);
								int left1 = (Convert.ToInt32(t.X * sv.dscale)) - (od / 2);
								int top1 = (Convert.ToInt32(t.Y * sv.dscale)) - (od / 2);

								if (reverseLines)
								{
									left1 = ((int)PlotWidth) - left1;
								}

								Rectangle r = new Rectangle(left1, top1, od, od);
								drawTube(md, r, sv, legend, t, t.Classification);
							}
						}
					}
				}



				// Undoes the coordinate shift made before drawing.
				foreach (Tube t in sv.Section.GetAllTubes())
				{
					t.X += offsetX;
					t.Y += offsetY;
				}


				if (sv.BaseProperties.CustomProperty("Highlight Selected Tubes", true).Value == "Yes")
				{
					sv.RestoreCurrentSelectionList();
				}


				// A full grid is drawn after the tubes.
				if (sv.RowLineType == View2D.RowLineTypeEnum.FullGrid)
				{
					WELRONEX.MetaDraw.ObjHandle lastObj = md.Current;

					md.Current = WELRONEX.MetaDraw.ObjHandle.ObjDefault;
					md.LineColor = sv.RowLineColor;
					md.Current = lastObj;

					this.drawRowLines(md, sv, true, false);
					md.LineColor = Color.Black;
				}

				// Closes the outer rectangle and makes it borderless and transparent.
				md.Current = rh;
				md.ObjOpened = false;
				md.LineStyle = WELRONEX.MetaDraw.LineStyle.MD_LINE_NONE;
				md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLTRANSPARENT;

				// Final picture size now uses the real height from totalHeight.
				md.OrigWidth = (float)((totalWidth) * sv.dscale);
				md.OrigHeight = (float)((totalHeight) * sv.dscale);
				md.PicWidth = (int)md.OrigWidth;
				md.PicHeight = (int)md.OrigHeight;

				MemoryStream ms = new MemoryStream();
				md.SavePicture(ms, PictureSource.MD_FROM_FILE, PictureType.METAFILE);
				ms.Position = 0;
				Metafile ret = new Metafile(ms);

				// After saving, the picture size is set to zero and the objects are cleared, the
				// same as in the multi-view overload.
				md.PicWidth = 0;
				md.PicHeight = 0;
				md.Clear();
				ms.Dispose();
				return ret;
			}
		}

		/// <summary>
		/// Font used for font-symbol legend items.
		/// </summary>
		private Font vfont = new Font("vtube", 8.25f);


		/// <summary>
		/// Adds the MetaDraw objects for one tube and records a TubeImage with the category used. A
		/// category is used only if a legend is present, the index is below the item count, it is
		/// not -1 and the item is visible. Otherwise the tube gets a plain ellipse with interval
		/// colours, highlight fill and optional numbers. Returns the handle of the last object
		/// added, or ObjHandleNull if anything throws.
		/// </summary>
		private WELRONEX.MetaDraw.ObjHandle drawTube(WELRONEX.MetaDraw.MetaDraw md, Rectangle rect, View2D sv, Legend legend, Tube t, int categoryIndex)
		{
			try
			{
				if (legend != null)
				{
					// An index at or past the legend's item count falls back to -1.
					if (legend.BaseItems.Count <= categoryIndex)
					{
						categoryIndex = -1;
					}
				}
				else
				{
					categoryIndex = -1;
				}
				View2D.TubeImage ti = new View2D.TubeImage();
				ti.Category = categoryIndex;
				// An entry is appended even when the plain path is taken.
				sv.TubeImages.Add(ti);

				bool valid = categoryIndex > -1;

				Color textColor = Color.Black;
				if (legend != null)
				{
					if (valid)
					{
						// A hidden legend item sends the tube to the plain path as well.
						valid = legend.BaseItems[categoryIndex].Visible;

						Elements.Symbol s = legend.BaseItems[categoryIndex].Item.Symbol;
						// The text turns white when R+G+B is below 384. Red (255,0,0) sums to 255
						// and gets white; yellow (255,255,0) sums to 510 and gets black.
						textColor = (384 - s.Color.R - s.Color.G - s.Color.B > 0 ? Color.White : Color.Black);
					}
				}
				else
				{
					categoryIndex = -1;
				}

				if (!valid || categoryIndex == -1)
				{
					md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_ELLIPSE, rect);

					ti.Handle = md.Current;



					// Row interval colour applies only when it is neither Black nor Transparent. A
					// RowNumberInterval of 0 throws here, and the catch returns ObjHandleNull.
					if (sv.RowIntervalColor != Color.Black && sv.RowIntervalColor != Color.Transparent)
					{

						if (t.Row.RowIndex % sv.RowNumberInterval == 0)
						{
							md.LineColor = sv.RowIntervalColor;
						}
					}

					if (sv.TubeIntervalColor != Color.Black && sv.TubeIntervalColor != Color.Transparent)
					{

						// An interval of 0 is tested first, so the modulo never divides by zero.
						// The first tube of a row also gets the colour.
						if (sv.TubeNumberInterval == 0 || t.TubeIndex % sv.TubeNumberInterval == 0 || t.TubeIndex == 1)
						{
							md.LineColor = sv.TubeIntervalColor;
						}
					}

					bool valid2 = false;

					if (sv.HighlightSelected)
					{
						// Selected tubes get a line width of 3 when HighlightSelected is on.
						if (t.Selected)
						{
							md.LineWidth = 3;
							valid2 = false;
						}
					}


					if (sv.TubeHighlight)
					{

						// The highlight fill marks tubes on interval rows and tubes, plus the
						// first of each. With both intervals at 5, row 1 tube 5 is filled and row
						// 2 tube 5 is not.
						if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal)
						{
							if ((t.RowIndex % sv.RowNumberInterval == 0 || t.RowIndex == 1) && (sv.TubeNumberInterval == 0 || t.TubeIndex % sv.TubeNumberInterval == 0 || sv.TubeNumberInterval == 1 || t.TubeIndex == 1))
							{
								md.FillColor = sv.HighLightColor;
								md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
							}
						}
						else if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Vertical)
						{
							// Vertical rows use column indices for the same test.
							if ((t.ColRowIndex % sv.RowNumberInterval == 0 || t.ColRowIndex == 1) &&
								(sv.TubeNumberInterval == 0 || t.ColTubeIndex % sv.TubeNumberInterval == 0 || sv.TubeNumberInterval == 1 || t.ColTubeIndex == 1))
							{

								md.FillColor = sv.HighLightColor;
								md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;
							}
						}
						else
						{
							// Other directions use the assigned indices, but the first-row test
							// still reads RowIndex.
							if ((t.AssignedRowIndex % sv.RowNumberInterval == 0 || t.RowIndex == 1))
							{
								if ((sv.TubeNumberInterval == 0 || t.AssignedTubeIndex % sv.TubeNumberInterval == 0 || sv.TubeNumberInterval == 1 || t.AssignedTubeIndex == 1))
								{
									md.FillColor = sv.HighLightColor;
									md.FillStyle = WELRONEX.MetaDraw.FillStyle.MD_FILLSOLID;

								}
							}
						}
					}


					// valid2 is still false here, so numbers come only from
					// TubeDrawNumbersInTubes.
					if (sv.TubeDrawNumbersInTubes | valid2)
					{
						if (sv.Section.RowDirection != Section.DirectionEnum.Vertical)
						{
							// Horizontal tubes are numbered by TubeIndex; other directions by
							// AssignedTubeIndex.
							int tinx = 0;
							if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal)
							{
								tinx = t.TubeIndex;
							}
							else
							{
								tinx = t.AssignedTubeIndex;
							}
							if (t.RowIndex % sv.RowNumberInterval == 0 || t.RowIndex == 1 | valid2)
							{
								if (sv.TubeNumberInterval == 0 || tinx % sv.TubeNumberInterval == 0 || sv.TubeNumberInterval == 1 || tinx == 1 || valid2)
								{

									int width = rect.Width;

									// The text box is 80% of the tube width and moved a little
									// right and down. Width 50 gives inset2 40, left + 4 and top +
									// 6.
									int inset2 = (int)(width - (width * 0.2));

									int left = rect.X + inset2 / 10;
									int top = rect.Y + inset2 / 6;

									Rectangle trect = new Rectangle(left, top, inset2, inset2);


									md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_SCALABLE_TEXT, trect);

									if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal)
									{
										// The shown number is TubeStartNumber + TubeIndex - 1.
										// Start 1 and index 3 give 3. The AABB format flag is
										// passed through.
										md.Text = SectionUtilities.GetNumber(sv.TubeStartNumber + t.TubeIndex - 1, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
										md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
										md.LineStyle = LineStyle.MD_LINE_NONE;
									}
									else if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Circular)
									{
										// Circular tubes show "row,tube" from the assigned
										// indices.
										md.Text = SectionUtilities.GetNumber(t.AssignedRowIndex, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB) + "," + SectionUtilities.GetNumber(t.AssignedTubeIndex, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
										md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
										md.LineStyle = LineStyle.MD_LINE_NONE;
									}
									else
									{
										md.Text = SectionUtilities.GetNumber(t.AssignedTubeIndex, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
										md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
										md.LineStyle = LineStyle.MD_LINE_NONE;
									}


								}
							}
						}
						else
						{
							// && binds tighter than ||, so an interval of 0 or valid2 alone is
							// enough to number the tube.
							if (sv.TubeNumberInterval == 0 || (t.ColTubeIndex % sv.TubeNumberInterval == 0 || t.ColTubeIndex == 1) && (t.ColRowIndex % sv.RowNumberInterval == 0 || t.ColRowIndex == 1) || valid2)
							{
								int width = rect.Width;

								int inset2 = (int)(width - (width * 0.2));

								int left = rect.X + inset2 / 10;
								int top = rect.Y + inset2 / 6;

								Rectangle trect = new Rectangle(left, top, inset2, inset2);

								md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_SCALABLE_TEXT, trect);
								// Vertical sections number tubes by ColTubeIndex from
								// TubeStartNumber.
								md.Text = SectionUtilities.GetNumber(sv.TubeStartNumber + t.ColTubeIndex - 1, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);

								md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
								md.LineStyle = LineStyle.MD_LINE_NONE;
							}
						}
						md.TextColor = textColor;
					}

					// The handle returned is that of the number text when one was added, otherwise
					// that of the ellipse.
					return md.Current;
				}

				if (legend == null)
				{
					md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_ELLIPSE, rect);

					ti.Handle = md.Current;
				}
				else
				{

					// valid2 is true unless exporting to PDF, so a PDF export always draws the
					// symbol as a loaded image.
					bool valid2 = !Globals.EXPORTING_TO_PDF;

					if (!Globals.EXPORTING_TO_PDF)
					{
						// Circle, rectangle or square, triangle, star and pentagon symbols become
						// the matching MetaDraw shape, filled with the symbol colour or
						// transparent.
						if (legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.Circle)
						{
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_ELLIPSE, rect);
							if (legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
							else
							{
								md.FillColor = Color.Transparent;
							}
						}
						else if (legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.Rectangle || legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.Square)
						{
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_RECTANGLE, rect);
							if (legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
							else
							{
								md.FillColor = Color.Transparent;
							}
						}
						else if (legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.Triangle)
						{
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_TRIANGLE, rect);
							if (legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
							else
							{
								md.FillColor = Color.Transparent;
							}
						}
						else if (legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.Star)
						{
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_STAR, rect);
							if (legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
							else
							{
								md.FillColor = Color.Transparent;
							}
						}
						else if (legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.Pentagon)
						{
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_PENTAGON, rect);
							if (legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
							else
							{
								md.FillColor = Color.Transparent;
							}
						}
						else if (legend.BaseItems[categoryIndex].Item.Symbol.Shape == Elements.Symbol.SymbolShape.FontSymbol)
						{
							// Font symbols are drawn as scalable text in vfont. valid2 is cleared
							// so no second text is drawn on top.
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_SCALABLE_TEXT, rect);
							md.Text = legend.BaseItems[categoryIndex].Item.Symbol.Text;
							md.Font = vfont;

							if (legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
								md.TextColor = Color.White;
								md.ForeColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
							else
							{
								md.FillColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
								md.TextColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
								md.ForeColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;

							}

							valid2 = false;
						}
						else
						{
							// An unlisted shape clears valid2 and uses the image path.
							valid2 = false;
						}

					}

					if (valid2)
					{
						// Both branches apply the same interval-colour rules, using Row.RowIndex
						// and ColTubeIndex.
						if (t.RowDirection != TubeProUI.ShapeLayout.RowDirectionEnum.Vertical)
						{
							if (sv.RowIntervalColor != Color.Black && sv.RowIntervalColor != Color.Transparent)
							{

								if (t.Row.RowIndex % sv.RowNumberInterval == 0)
								{
									md.LineColor = sv.RowIntervalColor;
								}
							}

							if (sv.TubeIntervalColor != Color.Black && sv.TubeIntervalColor != Color.Transparent)
							{

								if (sv.TubeNumberInterval == 0 || t.ColTubeIndex % sv.TubeNumberInterval == 0 || t.ColTubeIndex == 1)
								{
									md.LineColor = sv.TubeIntervalColor;
								}
							}
						}
						else
						{
							if (sv.RowIntervalColor != Color.Black && sv.RowIntervalColor != Color.Transparent)
							{

								if (t.Row.RowIndex % sv.RowNumberInterval == 0)
								{
									md.LineColor = sv.RowIntervalColor;
								}
							}

							if (sv.TubeIntervalColor != Color.Black && sv.TubeIntervalColor != Color.Transparent)
							{

								if (sv.TubeNumberInterval == 0 || t.ColTubeIndex % sv.TubeNumberInterval == 0 || t.ColTubeIndex == 1)
								{
									md.LineColor = sv.TubeIntervalColor;
								}
							}
						}


						// A symbol with its own text gets that text laid over it, in the same 80%
						// box as the tube numbers.
						if (!string.IsNullOrEmpty(legend.BaseItems[categoryIndex].Item.Symbol.Text))
						{

							int width = rect.Width;

							int inset2 = (int)(width - (width * 0.2));

							int left = rect.X + inset2 / 10;
							int top = rect.Y + inset2 / 6;

							Rectangle trect = new Rectangle(left, top, inset2, inset2);
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_SCALABLE_TEXT, trect);

							md.Text = legend.BaseItems[categoryIndex].Item.Symbol.Text;

							md.TextColor = textColor;
							md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
							md.LineStyle = LineStyle.MD_LINE_NONE;

							// For an unfilled symbol the text takes the symbol colour instead of
							// the contrast colour.
							if (!legend.BaseItems[categoryIndex].Item.Symbol.Filled)
							{
								md.TextColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
							}
						}


					}
					else if (Globals.EXPORTING_TO_PDF || legend.BaseItems[categoryIndex].Item.Symbol.Shape != Elements.Symbol.SymbolShape.FontSymbol)
					{
						// The symbol image is loaded only when the category differs from the
						// previous call, so runs of tubes in one category reuse it. The draw loops
						// that go category by category produce such runs.
						if (lastCategoryIndex != categoryIndex)
						{
							md.LoadPicture(legend.BaseItems[categoryIndex].Item.Symbol.Image, WELRONEX.MetaDraw.PictureSource.MD_FROM_OBJECT);
						}

						// The GUID object is added over the tube rectangle after the symbol image
						// has been loaded.
						md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_MSGUID, rect);
					}

					// An unfilled symbol gets a transparent fill and an outline in the symbol
					// colour.
					if (!legend.BaseItems[categoryIndex].Item.Symbol.Filled)
					{
						md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
						md.LineColor = legend.BaseItems[categoryIndex].Item.Symbol.Color;
					}

					ti.Handle = md.Current;
					// Saves the category for the image-reload check on the next call.
					lastCategoryIndex = categoryIndex;
				}


				// Tube numbers are added after the symbol only when the symbol has no text of its
				// own.
				if (sv.TubeDrawNumbersInTubes && string.IsNullOrEmpty(legend.BaseItems[categoryIndex].Item.Symbol.Text))
				{

					if (sv.Section.RowDirection != Section.DirectionEnum.Vertical)
					{
						int tinx = 0;
						if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal)
						{
							tinx = t.TubeIndex;
						}
						else
						{
							tinx = t.AssignedTubeIndex;
						}

						// With both intervals 5: tube 1 on row 5 and tube 5 on row 1 are numbered,
						// tube 3 on row 2 is not. An interval of 0 numbers every tube.
						if ((sv.TubeNumberInterval == 0) || ((tinx % sv.TubeNumberInterval == 0 && t.RowIndex % sv.RowNumberInterval == 0))
							|| (tinx == 1 && t.RowIndex % sv.RowNumberInterval == 0)
							|| (tinx == 1 && t.RowIndex == 1) || (tinx % sv.TubeNumberInterval == 0 && t.RowIndex == 1))
						{

							int width = rect.Width;

							int inset2 = (int)(width - (width * 0.2));

							int left = rect.X + inset2 / 10;
							int top = rect.Y + inset2 / 6;

							Rectangle trect = new Rectangle(left, top, inset2, inset2);
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_SCALABLE_TEXT, trect);

							if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Horizontal)
							{
								md.Text = SectionUtilities.GetNumber(sv.TubeStartNumber + t.TubeIndex - 1, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
								md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
								md.LineStyle = LineStyle.MD_LINE_NONE;
							}
							else if (t.RowDirection == TubeProUI.ShapeLayout.RowDirectionEnum.Circular)
							{
								md.Text = SectionUtilities.GetNumber(t.AssignedRowIndex, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB) + "," + SectionUtilities.GetNumber(t.AssignedTubeIndex, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
								md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
								md.LineStyle = LineStyle.MD_LINE_NONE;
							}
							else
							{
								md.Text = SectionUtilities.GetNumber(t.AssignedTubeIndex, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
								md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
								md.LineStyle = LineStyle.MD_LINE_NONE;
							}


							md.TextColor = textColor;
						}
					}
					else
					{
						// Vertical sections number a tube only when both column indices hit their
						// intervals, or when the tube interval is 0.
						if (sv.TubeNumberInterval == 0 || t.ColTubeIndex % sv.TubeNumberInterval == 0 && t.ColRowIndex % sv.RowNumberInterval == 0)
						{

							int width = rect.Width;

							int inset2 = (int)(width - (width * 0.2));

							int left = rect.X + inset2 / 10;
							int top = rect.Y + inset2 / 6;

							Rectangle trect = new Rectangle(left, top, inset2, inset2);
							md.AddObject(WELRONEX.MetaDraw.ObjectTypes.MD_OBJ_SCALABLE_TEXT, trect);
							md.Text = SectionUtilities.GetNumber(sv.TubeStartNumber + t.ColTubeIndex - 1, Globals.Project.NumberingFormat == TubeProUI.Project.NumberingFormatEnum.AABB);
							md.FillStyle = FillStyle.MD_FILLTRANSPARENT;
							md.LineStyle = LineStyle.MD_LINE_NONE;

							md.TextColor = textColor;
						}
					}
				}

				return md.Current;

			}
			catch
			{
				// On any exception, objects already added for this tube stay in the scene, and the
				// caller gets ObjHandleNull.
				return ObjHandle.ObjHandleNull;
			}
		}

		/// <summary>
		/// The line bounds start at the opposite extremes and are merged after each drawRowLines
		/// call. No method here resets them, so they build up over the instance's life.
		/// </summary>
		public double MinX = double.MaxValue;
		public double MaxX = double.MinValue;
		public double MinY = double.MaxValue;
		public double MaxY = double.MinValue;
		/// <summary>
		/// Starts at -1, so the first symbol with a real category always loads its image. It keeps
		/// its value between export calls.
		/// </summary>
		private int lastCategoryIndex = -1;

		/// <summary>
		/// Adds row and column lines for one view through a drawer chosen by the section's row
		/// direction: vertical, grid, assigned, or horizontal for any other. Radial and circular
		/// layouts get no lines. Row lines are drawn when any row line or row text type is set.
		/// Column lines are drawn when a tube line or text type is set or forceTopLine is true.
		/// </summary>
		private void drawRowLines(WELRONEX.MetaDraw.MetaDraw md, View2D layout, bool drawAsVisible, bool forceTopLine = false, int left = 0, int top = 0, bool calcMinMax = false)
		{
			if (layout.Section.LayoutType != Section.LayoutTypeEnum.Radial && layout.Section.LayoutType != Section.LayoutTypeEnum.Circular)
			{
				if (layout.Section.RowDirection == Section.DirectionEnum.Vertical)
				{
					// A new drawer is made on each call, so the bounds it reports cover only this
					// call.
					VerticalLines l = new VerticalLines();

					if (layout.RowLineType != View2D.RowLineTypeEnum.None || layout.RowLeftTextType != View2D.RowTextTypeEnum.None || layout.RowRightTextType != View2D.RowTextTypeEnum.None)
					{
						l.DrawRowLines_Vert(md, layout, drawAsVisible, calcMinMax);

					}

					if (layout.TubeTopLineType != View2D.TubeLineTypeEnum.None || layout.TubeTopTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomTextType != View2D.TubeTextTypeEnum.None || forceTopLine)
					{

						l.DrawColLines_Vert(md, layout, drawAsVisible, calcMinMax);

					}
					// The drawer's bounds are merged into the instance fields.
					MinX = System.Math.Min(MinX, l.MinX);
					MaxX = System.Math.Min(MaxX, l.MaxX);
					MinY = System.Math.Min(MinY, l.MinY);
					MaxX = System.Math.Min(MaxX, l.MaxX);
				}
				else if (layout.Section.RowDirection == Section.DirectionEnum.Grid)
				{
					GridLines l = new GridLines();
					if (layout.RowLineType != View2D.RowLineTypeEnum.None || layout.RowLeftTextType != View2D.RowTextTypeEnum.None || layout.RowRightTextType != View2D.RowTextTypeEnum.None)
					{
						l.DrawRowLines_Horz(md, layout, drawAsVisible, calcMinMax);
					}

					// Grid and assigned directions also draw column lines whenever the row line
					// type is FullGrid.
					if (layout.TubeTopLineType != View2D.TubeLineTypeEnum.None || layout.TubeTopTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomLineType != View2D.TubeLineTypeEnum.None || forceTopLine || layout.RowLineType == View2D.RowLineTypeEnum.FullGrid)
					{

						l.DrawColLines_Horz(md, layout, drawAsVisible, calcMinMax);
					}
					MinX = System.Math.Min(MinX, l.MinX);
					MaxX = System.Math.Min(MaxX, l.MaxX);
					MinY = System.Math.Min(MinY, l.MinY);
					MaxX = System.Math.Min(MaxX, l.MaxX);
				}
				else if (layout.Section.RowDirection == Section.DirectionEnum.Assigned)
				{
					AssignedLines l = new AssignedLines();

					if (layout.RowLineType != View2D.RowLineTypeEnum.None || layout.RowLeftTextType != View2D.RowTextTypeEnum.None || layout.RowRightTextType != View2D.RowTextTypeEnum.None)
					{
						l.DrawRowLines_Horz(md, layout, drawAsVisible, calcMinMax);

					}

					if (layout.TubeTopLineType != View2D.TubeLineTypeEnum.None || layout.TubeTopTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomLineType != View2D.TubeLineTypeEnum.None || forceTopLine || layout.RowLineType == View2D.RowLineTypeEnum.FullGrid)
					{

						l.DrawColLines_Horz(md, layout, drawAsVisible);
					}
					MinX = System.Math.Min(MinX, l.MinX);
					MaxX = System.Math.Min(MaxX, l.MaxX);
					MinY = System.Math.Min(MinY, l.MinY);
					MaxX = System.Math.Min(MaxX, l.MaxX);
				}
				else if (layout.Section.RowDirection != Section.DirectionEnum.Vertical)
				{
					// Horizontal row lines are always drawn with calcMinMax false; the column
					// lines use the argument.
					HorizontalLines l = new HorizontalLines();
					if (layout.RowLineType != View2D.RowLineTypeEnum.None || layout.RowLeftTextType != View2D.RowTextTypeEnum.None || layout.RowRightTextType != View2D.RowTextTypeEnum.None)
					{
						l.DrawRowLines_Horz(md, layout, drawAsVisible, false);
					}

					if (layout.TubeTopLineType != View2D.TubeLineTypeEnum.None || layout.TubeTopTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomTextType != View2D.TubeTextTypeEnum.None || layout.TubeBottomLineType != View2D.TubeLineTypeEnum.None || forceTopLine)
					{

						l.DrawColLines_Horz(md, layout, drawAsVisible, calcMinMax);

					}
					MinX = System.Math.Min(MinX, l.MinX);
					MaxX = System.Math.Min(MaxX, l.MaxX);
					MinY = System.Math.Min(MinY, l.MinY);
					MaxX = System.Math.Min(MaxX, l.MaxX);
				}
			}


		}

	}
}
