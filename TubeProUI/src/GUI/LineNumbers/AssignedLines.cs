/*
 * Draws row and column annotations for a tube-layout section onto a MetaDraw surface, as text
 * labels with dashed leader lines, and measures how wide and tall those annotations make the plot.
 * DrawRowLines_Horz and DrawColLines_Horz first style a shared text block: they make
 * TextBlockHandle current, set font, alignment and colours, then restore the previous current
 * handle. They then loop over the section's rows or over the tubes of its top and bottom rows,
 * picking which to annotate by interval. For each pick, drawRow_Horz or drawCol_Horz computes
 * scaled and optionally mirrored coordinates and gets its text from getRowText_Horz,
 * getRowText_HorzRear or getColText_Horz. GetMaxWidth and GetMaxHeight reuse the same geometry to
 * report the extents.
 */
using System;
using WELRONEX.MetaDraw;
using RENREDOR.TubePro.Classes;
using RENREDOR.TubePro;
using GUI.Views;

namespace GUI.LineNumbers
{
	public class AssignedLines
	{
		/// <summary>
		/// Handle of the MetaDraw object made current while text and line styles are set; each draw
		/// method saves md.Current before switching to it and restores it afterwards.
		/// </summary>
		private const int TextBlockHandle = 4;

		/// <summary>
		/// Scaled, truncated origin of the section: the leftmost tube X and topmost tube Y times
		/// dscale, refreshed on every DrawRowLines_Horz call. Example: X 2.5 with dscale 100 gives
		/// 250.
		/// </summary>
		public int sectionX;
		public int sectionY;
		private int TopRowIndex;
		private int BottomRowIndex;

		#region minmax calculations 

		/// <summary>
		/// These start at opposite extremes, so any finite value is below the starting MinX and
		/// MinY and above the starting MaxX and MaxY.
		/// </summary>
		public double MinX = double.MaxValue;
		public double MaxX = double.MinValue;
		public double MinY = double.MaxValue;
		public double MaxY = double.MinValue;

		/// <summary>
		/// Measures the row annotations across the whole section by passing its leftmost and
		/// rightmost tubes, so getPlotWidth's short-line and full-line branches end at the same
		/// right tube.
		/// </summary>
		public double GetMaxWidth(MetaDraw md, View2D layout)
		{
			return getPlotWidth(md, layout, layout.Section.LeftMostTube, layout.Section.RightMostTube);
		}

		#endregion

		#region Horz Rows 

		public void DrawRowLines_Horz(MetaDraw md, View2D layout, bool drawAsVisible = true, bool calcMinMax = false)
		{
			// Both branches give 1.5, so the font size becomes Font.Size × PicWidth /
			// FontScaleWidth × 1.5. Example: size 10, PicWidth 2000, FontScaleWidth 1000 gives 30.
			double multiplier = (layout.MultiView == null ? 1.5 : 1.5);

			int rowIndex = 0;
			double topTubeY = layout.Section.TopMostTube.Y;

			double leftX = layout.Section.LeftMostTube.X;
			sectionX = (int)(leftX * layout.dscale);
			sectionY = (int)(topTubeY * layout.dscale);
			double rightX = layout.Section.RightMostTube.X;

			// AssignedRows is read in both loops below, so it must be collected first.
			layout.Section.CollectAssignedRows();
			
			#region row lines left
			ObjHandle saveH = md.Current;
			md.Current = (ObjHandle)TextBlockHandle;
			md.FontName = layout.Font.Name;
			md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * multiplier);
			md.FontItalic = layout.Font.Italic;
			md.FontBold = layout.Font.Bold;
			md.FontUnderline = layout.Font.Underline;
			md.FontStrikethru = layout.Font.Strikeout;
			md.TextStyle = TextStyle.Vector;
			md.LineStyle = LineStyle.Solid;
			md.FillStyle = FillStyle.None;
			// With View Direction "Rear", x coordinates are mirrored in drawRow_Horz. The left
			// labels therefore flip from right-aligned, ending at the line tip, to left-aligned,
			// and the right pass below mirrors this.
			bool isViewReversed = layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear" ? true : false;
			if (!isViewReversed)
			{
				md.TextHAlign = TextHAlign.Right;
			}
			else
			{
				md.TextHAlign = TextHAlign.Left;
			}
			md.TextVAlign = TextVAlign.Center;
			md.TextColor = layout.RowTextColor;
			md.set_LinkStyle(LinkIndex.ModificationFlags, LinkStyle.Manual);
			md.LineColor = layout.RowLineColor;
			md.Modifications = ModificationFlags.Line;
			md.Current = saveH;

			for (int i = 0; i < layout.Section.AssignedRows.Count; i++)
			{
				Row row = layout.Section.AssignedRows[i];
				rowIndex = layout.Section.AssignedRows[i].AssignedRowIndex;

				// A row is labelled when its AssignedRowIndex is a multiple of RowNumberInterval,
				// is 1, or is the last row. RowNumberInterval must be nonzero because it is used
				// as a modulus. Example: 12 rows with interval 5 label rows 1, 5, 10 and 12.
				if (rowIndex % layout.RowNumberInterval == 0 || rowIndex == 1 || (rowIndex == layout.Section.AssignedRows.Count) || layout.RowNumberInterval == 1)
				{
					if (rowIndex == layout.Section.AssignedRows.Count)
					{
						if (layout.RowAddNumberForLastRow == false)
						{
							// break ends the whole loop rather than skipping one row, so no row
							// after the last-numbered one is drawn when RowAddNumberForLastRow is
							// false.
							break;
						}
					}
					// row.RowIndex, not AssignedRowIndex, goes in as cnt, and only the cnt-based
					// text cases use it.
					drawRow_Horz(md, layout, row, row.RowIndex, leftX, rightX, true, true);
				}
			}
			#endregion

			#region row lines right
			// Only alignment, colours and modification flags are reset here, so the right pass
			// reuses the font settings applied to the same text block in the left pass.
			saveH = md.Current;
			md.Current = (ObjHandle)TextBlockHandle;

			if (!isViewReversed)
			{
				md.TextHAlign = TextHAlign.Left;
			}
			else
			{
				md.TextHAlign = TextHAlign.Right;
			}
			md.TextVAlign = TextVAlign.Center;
			md.TextColor = layout.RowTextColor;
			md.set_LinkStyle(LinkIndex.ModificationFlags, LinkStyle.Manual);
			md.LineColor = layout.RowRightLineColor;
			md.Modifications = ModificationFlags.Line;
			md.Current = saveH;
			
			rowIndex = 0;
			for (int i = 0; i < layout.Section.AssignedRows.Count; i++)
			{
				Row row = layout.Section.AssignedRows[i];
				rowIndex = layout.Section.AssignedRows[i].AssignedRowIndex;

				if (rowIndex % layout.RowNumberInterval == 0 || rowIndex == 1 || (rowIndex == layout.Section.AssignedRows.Count) || layout.RowNumberInterval == 1)
				{
					if (rowIndex == layout.Section.AssignedRows.Count)
					{
						if (layout.RowAddNumberForLastRow == false)
						{
							break;
						}
					}
					drawRow_Horz(md, layout, row, row.RowIndex, leftX, rightX, true, false);
				}
			}
			#endregion
		}

		/// <summary>
		/// Returns the horizontal span from the left end of the left leader lines to the right end
		/// of the right ones, in scaled units. Example: TubeOD 1, RowLineLength 2, dscale 100,
		/// PlotAreaLeft 50, PlotTubeCompX 10, t1.X 0, t2.X 10 with short lines gives startX −160,
		/// endX 1290 and a span of 1450.
		/// </summary>
		private double getPlotWidth(MetaDraw md, View2D layout, Tube t1, Tube t2)
		{
			try
			{
				double lineLength = layout.Section.TubeOD * layout.RowLineLength * layout.dscale;
				double tPitch = layout.Section.TubeOD * layout.dscale;

				int startX;
				int endX;

				int startY = (int)layout.PlotAreaLeft - (int)layout.PlotTubeCompX + (int)(t1.X * layout.dscale);
				if (layout.RowDrawShortLines)
				{
					startX = (int)(startY - lineLength);
				}
				else
				{
					// In full-length mode the start is fixed at minus one line length instead of
					// being measured from t1.
					startX = -(int)(lineLength);
				}

				int endY = (int)((tPitch / 2) + layout.PlotAreaLeft + t2.X * layout.dscale - (int)layout.PlotTubeCompX);
				if (layout.RowDrawShortLines)
				{
					endX = (int)(endY + lineLength);
				}
				else
				{
					// Full-length mode uses the section's rightmost tube rather than t2, so only
					// short-line mode depends on t2.
					endX = (int)((tPitch / 2) + layout.PlotAreaLeft + layout.Section.RightMostTube.X * layout.dscale + lineLength - (int)layout.PlotTubeCompX);
				}

				int Length = endX - startX;

				return Length;
			}
			catch
			{
				// Any failure in the geometry falls back to the plot area width.
				return layout.plotAreaWidth;
			}
		}

		/// <summary>
		/// Draws one row's label and, when drawVisible is set, its leader line, for either the left
		/// side or the right side depending on drawLeft. The same row is drawn once per pass, so
		/// line types that span the row draw only on the left pass.
		/// </summary>
		private void drawRow_Horz(MetaDraw md, View2D view, Row r, int cnt, double leftX, double rightX, bool drawVisible, bool drawLeft)
		{
			try
			{
				string lString;
				string rString;

				#region compute positions
				double scale = 1;
				// For the SI unit set, lengths derived from TubeOD are divided by 25.4. Tube X and
				// Y positions are not scaled by this factor.
				if (view.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
				{
					scale = 1 / 25.4;
				}

				double LineLength = view.Section.TubeOD * view.RowLineLength * view.dscale * scale;
				double LineRightLength = view.Section.TubeOD * view.RowRightLineLength * view.dscale * scale;

				Tube leftT = r.LeftMostTube;
				Tube rightT = r.RightMostTube;

				double tPitch = view.Section.TubeOD * view.dscale * scale;
				int startY = 0;
				int endY = 0;
				int startYStart = 0;
				int startYEnd = 0;
				int endYStart = 0;
				int endYEnd = 0;

				// Here the "Y" variables hold x coordinates. startYStart is the left edge of the
				// row's first tube. Example: leftT.X 2, dscale 100, tPitch 100 gives 150.
				startYStart = (int)(leftT.X * view.dscale * 1 - tPitch / 2);

				if (view.RowDrawShortLines)
				{
					// Short lines start at the row's own left tube. Otherwise all rows start from
					// the section's leftmost X, so the label column lines up. Example: leftT.X 2,
					// dscale 100, LineLength 300, tPitch 100 gives 200 − 300 − 50 = −150.
					startYEnd = (int)((leftT.X * view.dscale * 1) - LineLength - (tPitch / 2));
				}
				else
				{
					startYEnd = (int)((leftX * view.dscale * 1) - LineLength - (tPitch / 2));
				}

				if (view.RowDrawShortLinesRight)
				{
					endYEnd = (int)((rightT.X * view.dscale * 1) + LineRightLength + (tPitch / 2));
				}
				else
				{
					endYEnd = (int)((rightX * view.dscale * 1) + LineRightLength + (tPitch / 2));
				}

				// Right edge of the row's last tube, where the right leader line starts.
				endYStart = (int)((rightT.X * view.dscale * 1) + (tPitch / 2));

				// Vertical positions come from the row's end tubes, so the left and right ends of
				// a sloped row can differ.
				startY = (int)(leftT.Y * view.dscale * 1);
				endY = (int)(rightT.Y * view.dscale * 1);

				#endregion
				bool isViewReverse = view.BaseProperties.CustomProperty("View Direction", true).Value == "Rear" ? true : false;
				int plusMinus1 = 1;
				if (isViewReverse)
				{

					// Mirroring maps x to plotAreaWidth − x + tPitch. Example: plotAreaWidth 1000,
					// startYStart 150, tPitch 100 gives 950.
					startYEnd = (int)view.plotAreaWidth - startYEnd + (int)tPitch;
					startYStart = (int)view.plotAreaWidth - startYStart + (int)tPitch;
					endYEnd = (int)view.plotAreaWidth - endYEnd + (int)tPitch;
					endYStart = (int)view.plotAreaWidth - endYStart + (int)tPitch;
					// plusMinus1 flips the half-pitch label offset so labels stay outside the line
					// ends after mirroring.
					plusMinus1 = -1;
				}
			

				#region write left row labels
				if (drawLeft)
				{
					lString = getRowText_Horz(cnt, r, leftT, view, view.RowLeftTextType);
					if (lString != string.Empty)
					{
						// The label is a zero-length object placed half a pitch beyond the leader
						// line's end, and its text is assigned right after it is added. An empty
						// string adds no label.
						md.AddObject(ObjectTypes.Label, (int)(startYEnd - tPitch / 2 * plusMinus1), startY, (int)(startYEnd - tPitch / 2 * plusMinus1), startY);
						md.Text = lString;
					}
				}
				else
				{
					rString = getRowText_HorzRear(cnt, r, rightT, view, view.RowRightTextType);
					if (rString != string.Empty)
					{
						md.AddObject(ObjectTypes.Label, (int)(endYEnd + tPitch / 2 * plusMinus1), endY, (int)(endYEnd + tPitch / 2 * plusMinus1), endY);
						md.Text = rString;
					}
				}

				#endregion

				#region write lines
				if (drawVisible)
				{
					// The line type decides the pass. Left draws only a left stub. LeftMiddle and
					// LeftRightMiddle both draw one line from the left tube edge to the far right
					// end on the left pass. LeftRight draws a stub on each pass. Right draws only
					// on the right pass. Any exception ends this row only.
					switch (view.RowLineType)
					{
						case View2D.RowLineTypeEnum.Left:
							if (drawLeft)
							{
								md.AddObject(ObjectTypes.Line, startYStart, startY, startYEnd, startY);
								md.LineStyle = LineStyle.Dashed;
							}
							break;
						case View2D.RowLineTypeEnum.LeftMiddle:
							if (drawLeft)
							{
								md.AddObject(ObjectTypes.Line, startYStart, startY, endYEnd, endY);
								md.LineStyle = LineStyle.Dashed;
							}
							break;
						case View2D.RowLineTypeEnum.LeftRightMiddle:
							if (drawLeft)
							{
								md.AddObject(ObjectTypes.Line, startYStart, startY, endYEnd, endY);
								md.LineStyle = LineStyle.Dashed;
							}
							break;
						case View2D.RowLineTypeEnum.LeftRight:
							if (drawLeft)
							{
								md.AddObject(ObjectTypes.Line, startYStart, startY, startYEnd, startY);
								md.LineStyle = LineStyle.Dashed;
							}
							else
							{
								md.AddObject(ObjectTypes.Line, endYStart, endY, endYEnd, endY);
								md.LineStyle = LineStyle.Dashed;
							}
							break;
						case View2D.RowLineTypeEnum.Right:
							if (!drawLeft)
							{
								md.AddObject(ObjectTypes.Line, endYStart, endY, endYEnd, endY);
								md.LineStyle = LineStyle.Dashed;
							}
							break;
					}
				}
				#endregion
			}
			catch
			{
			}
		}

		/// <summary>
		/// Builds the left-side row label for tType. It also sets r.DisplayIndex from cnt − 1 +
		/// RowStartNumber, e.g. cnt 3 with RowStartNumber 1 numbers it 3, whatever tType is.
		/// </summary>
		public string getRowText_Horz(int cnt, Row r, Tube t, View2D layout, View2D.RowTextTypeEnum tType)
		{
			string retValue = "";
			r.DisplayIndex = SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowLeftRowNumbersAsLetters);
			switch (tType)
			{
				case View2D.RowTextTypeEnum.Row:
					{
						// The row number here is the tube's AssignedRowIndex, not cnt, so
						// RowStartNumber does not shift it.
						retValue = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters);
					}
					break;

				case View2D.RowTextTypeEnum.RowTube:
					{
						retValue = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", "
							+ layout.RowLeftTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowLeftRowNumbersAsLetters);
					}
					break;

				case View2D.RowTextTypeEnum.RowTubeCount:
					{
						retValue = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowLeftRowNumbersAsLetters) + ", "
							+ layout.RowLeftTextSuffix + SectionUtilities.GetNumber(r.TubeCount, layout.RowLeftRowNumbersAsLetters);
					}
					break;

				case View2D.RowTextTypeEnum.TubeCount:
					{
						retValue = layout.RowLeftTextPrefix + SectionUtilities.GetNumber(r.TubeCount, layout.RowLeftRowNumbersAsLetters);
					}
					break;
			}
			// The suffix is appended after whichever case ran, so RowTube and RowTubeCount carry
			// it twice, and an unmatched type returns the suffix alone.
			return retValue + layout.RowLeftTextSuffix;
		}

		/// <summary>
		/// Right-side counterpart built from the Right* settings. Each case appends its own suffix,
		/// and an unmatched type returns an empty string, so drawRow_Horz then adds no label.
		/// </summary>
		public string getRowText_HorzRear(int cnt, Row r, Tube t, View2D layout, View2D.RowTextTypeEnum tType)
		{
			switch (tType)
			{
				case View2D.RowTextTypeEnum.Row:
					{
						return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix;
					}

				case View2D.RowTextTypeEnum.RowTube:
					{

						return layout.RowRightTextPrefix + SectionUtilities.GetNumber(t.AssignedRowIndex, layout.RowRightRowNumbersAsLetters) + ", "
							+ layout.RowRightTextSuffix + SectionUtilities.GetNumber(t.AssignedTubeIndex + layout.TubeStartNumber - 1, layout.RowRightTubeNumbersAsLetters) + layout.RowRightTextSuffix;
					}

				case View2D.RowTextTypeEnum.RowTubeCount:
					{
						// Unlike the other cases, RowTubeCount numbers the row from cnt − 1 +
						// RowStartNumber rather than from the tube's AssignedRowIndex.
						return layout.RowRightTextPrefix + SectionUtilities.GetNumber(cnt - 1 + layout.RowStartNumber, layout.RowRightRowNumbersAsLetters) + ", "
							+ layout.RowRightTextSuffix + SectionUtilities.GetNumber(r.TubeCount, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix;
					}

				case View2D.RowTextTypeEnum.TubeCount:
					{
						return layout.RowRightTextPrefix + SectionUtilities.GetNumber(r.TubeCount, layout.RowRightRowNumbersAsLetters) + layout.RowRightTextSuffix;
					}
			}
			return "";
		}

		#endregion

		#region Horz Cols 

		/// <summary>
		/// Measures the column annotations from the section's topmost to its bottommost tube.
		/// </summary>
		public int GetMaxHeight(MetaDraw md, View2D layout)
		{
			return getCol_HorzHeight(md, layout, layout.Section.TopMostTube, layout.Section.BottomMostTube);
		}

		/// <summary>
		/// Column labels are drawn only for the row holding the topmost tube, above it, and the row
		/// holding the bottommost tube, below it. Nothing is drawn unless a top line type or a top
		/// or bottom text type is set.
		/// </summary>
		public void DrawColLines_Horz(MetaDraw md, View2D layout, bool drawAsVisible = true)
		{
			double multiplier = (layout.MultiView == null ? 1.5 : 1.5);

			int colIndex = 0;
			double maxSize = layout.Section.Width / 2.0;
			if (layout.TubeTopLineType != 0 || layout.TubeTopTextType != 0 || layout.TubeBottomTextType != 0)
			{
				Row r;
				Row rB;
				int number;
				// TubeNumberOrder sets the walk direction: RightToLeft walks each row's tube list
				// forward, and any other order walks it backward. colIndex counts positions from 1
				// in walk order.
				if (layout.Section.TubeNumberOrder == Section.TubeNumberOrderEnum.RightToLeft)
				{
					#region column lines -everything above that middle line
					r = layout.Section.TopMostTube.Row;	//r is the row with the topmost tube 
					rB = layout.Section.BottomMostTube.Row;
					// number is the end tube's TubeIndex. It forces a label only when that index
					// equals the tube's walk position. With RowAddNumberForLastRow off, −1 never
					// matches any colIndex.
					if(layout.RowAddNumberForLastRow)
                    {
						number = r.RightMostTube.TubeIndex;
                    } else
                    {
						number = -1;
                    }

					ObjHandle saveH = md.Current;
					md.Current = (ObjHandle)TextBlockHandle;
					md.FontName = layout.Font.Name;
					md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * multiplier);
					md.FontItalic = layout.Font.Italic;
					md.FontBold = layout.Font.Bold;
					md.FontUnderline = layout.Font.Underline;
					md.FontStrikethru = layout.Font.Strikeout;
					md.TextStyle = TextStyle.Vector;
					md.LineStyle = LineStyle.Solid;
					md.FillStyle = FillStyle.None;
					md.TextHAlign = TextHAlign.Center;
					// Bottom alignment makes top labels sit above the tip of their upward line;
					// the bottom pass switches to Top alignment for the same reason.
					md.TextVAlign = TextVAlign.Bottom;
					md.TextColor = layout.RowTextColor;
					md.set_LinkStyle(LinkIndex.ModificationFlags, LinkStyle.Manual);
					md.LineColor = layout.TubeTopLineColor;
					md.Modifications = ModificationFlags.Line;
					md.Current = saveH;

					for (int i = 0; i < r.Tubes.Count; i++)
					{
						Tube t = r.Tubes[i];
						colIndex++;
						// An interval of 0 labels every tube and is checked before the modulus, so
						// the modulus is never taken by zero. Example: 10 tubes, interval 4,
						// number 10 label positions 1, 4, 8 and 10.
						if (layout.TubeNumberInterval == 0 || colIndex % layout.TubeNumberInterval == 0 || colIndex == 1 || colIndex == number || layout.TubeNumberInterval == 1)
						{
							if (colIndex == number)
							{
								if(layout.RowAddNumberForLastRow == false)
                                {
									break;
                                }
							}
							drawCol_Horz(md, layout, t, colIndex, maxSize, true);
						}

					}
					#endregion

					#region column lines - everything below that middle line
					saveH = md.Current;
					md.Current = (ObjHandle)TextBlockHandle;

					md.TextHAlign = TextHAlign.Center;
					md.TextVAlign = TextVAlign.Top;
					md.TextColor = layout.RowTextColor;
					md.set_LinkStyle(LinkIndex.ModificationFlags, LinkStyle.Manual);
					md.LineColor = layout.TubeBottomLineColor;
					md.Modifications = ModificationFlags.Line;
					md.Current = saveH;

					// colIndex restarts so the bottom row is counted from 1 on its own.
					colIndex = 0;
					if (layout.RowAddNumberForLastRow)
                    {
						number = rB.RightMostTube.TubeIndex;
                    } else
                    {
						number = -1;
                    }
					for (int i = 0; i < rB.Tubes.Count; i++)
					{
						Tube t = rB.Tubes[i];
						colIndex++;
						if (layout.TubeNumberInterval == 0 || colIndex % layout.TubeNumberInterval == 0 || colIndex == 1 || colIndex == number || layout.TubeNumberInterval == 1)
						{
							if (colIndex == number)
							{
								if(layout.RowAddNumberForLastRow == false)
                                {
									break;
                                }
							}
							drawCol_Horz(md, layout, t, colIndex, maxSize, false);
						}
					}
					#endregion
				} else	//for low to high order of tube numbers
                {
					#region column lines -everything above that middle line
					r = layout.Section.TopMostTube.Row;	//r is the row with the topmost tube 
					rB = layout.Section.BottomMostTube.Row;
					if(layout.RowAddNumberForLastRow)
                    {
						number = r.LeftMostTube.TubeIndex;
                    } else
                    {
						number = -1;
                    }

					ObjHandle saveH = md.Current;
					md.Current = (ObjHandle)TextBlockHandle;
					md.FontName = layout.Font.Name;
					md.FontSize = (float)(layout.Font.Size * (md.PicWidth / layout.FontScaleWidth) * multiplier);
					md.FontItalic = layout.Font.Italic;
					md.FontBold = layout.Font.Bold;
					md.FontUnderline = layout.Font.Underline;
					md.FontStrikethru = layout.Font.Strikeout;
					md.TextStyle = TextStyle.Vector;
					md.LineStyle = LineStyle.Solid;
					md.FillStyle = FillStyle.None;
					md.TextHAlign = TextHAlign.Center;
					md.TextVAlign = TextVAlign.Bottom;
					md.TextColor = layout.RowTextColor;
					md.set_LinkStyle(LinkIndex.ModificationFlags, LinkStyle.Manual);
					md.LineColor = layout.TubeTopLineColor;
					md.Modifications = ModificationFlags.Line;
					md.Current = saveH;

					// Backward walk, so position 1 is the last tube in the row's list.
					for (int i = r.Tubes.Count - 1; i >= 0; i--)
					{
						Tube t = r.Tubes[i];
						colIndex++;
						if (layout.TubeNumberInterval == 0 || colIndex % layout.TubeNumberInterval == 0 || colIndex == 1 || colIndex == number)
						{
							drawCol_Horz(md, layout, t, colIndex, maxSize, true);
						}

					}
					#endregion

					#region column lines - everything below that middle line
					saveH = md.Current;
					md.Current = (ObjHandle)TextBlockHandle;

					md.TextHAlign = TextHAlign.Center;
					md.TextVAlign = TextVAlign.Top;
					md.TextColor = layout.RowTextColor;
					md.set_LinkStyle(LinkIndex.ModificationFlags, LinkStyle.Manual);
					md.LineColor = layout.TubeBottomLineColor;
					md.Modifications = ModificationFlags.Line;
					md.Current = saveH;

					colIndex = 0;
					if (layout.RowAddNumberForLastRow)
                    {
						number = rB.LeftMostTube.TubeIndex;
                    } else
                    {
						number = -1;
                    }
					for (int i = rB.Tubes.Count - 1; i >= 0; i--)
					{
						Tube t = rB.Tubes[i];
						colIndex++;
						if (layout.TubeNumberInterval == 0 || colIndex % layout.TubeNumberInterval == 0 || colIndex == 1 || colIndex == number)
						{
							drawCol_Horz(md, layout, t, colIndex, maxSize, false);
						}
					}
					#endregion
				}
			}
		}

		/// <summary>
		/// Returns the vertical span of the column annotations, or 0 on failure. The line length
		/// comes from RowLineLength, and both ends add t1's half OD. Example: t1.Y 0, t2.Y 10,
		/// dscale 100, line length 200 gives 1000 + 400 − 150 = 1250.
		/// </summary>
		private int getCol_HorzHeight(MetaDraw md, View2D layout, Tube t1, Tube t2)
		{
			try
			{
				double lineLength = layout.Section.TubeOD * layout.RowLineLength * layout.dscale;

				int top = (int)(layout.PlotAreaTop + t1.Y * layout.dscale + (t1.OD / 2) * layout.dscale) - (int)layout.PlotTubeCompY;
				int bottom = (int)(layout.PlotAreaTop + t2.Y * layout.dscale + (t1.OD / 2) * layout.dscale) - (int)layout.PlotTubeCompY;


				top = (int)(top - lineLength);

				// A fixed 150 is taken off the bottom extent before the span is computed.
				bottom = (int)(bottom + lineLength - 150);
				return bottom - top;
			}
			catch
			{
				return 0; ;
			}
		}

		/// <summary>
		/// Draws one tube's column line and label, above the tube when drawTop is set and below it
		/// otherwise. The label is placed at the line's tip even when the line type draws no line.
		/// </summary>
		private void drawCol_Horz(MetaDraw md, View2D layout, Tube t1, int cnt, double maxSize, bool drawTop)
		{
			try
			{
				double scale = 1;
				if (layout.Section.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
				{
					scale = 1 / 25.4;
				}

				double lineTopLength = layout.Section.TubeOD * layout.TubeTopLineLength * layout.dscale * scale;
				double lineBottomLength = layout.Section.TubeOD * layout.TubeBottomLineLength * layout.dscale * scale;
				int X = (int)(t1.X * layout.dscale * 1);
				int Y = (int)(t1.Y * layout.dscale * 1);
				int tOD = (int)(t1.OD * layout.dscale * 1);

				bool isViewReverse = layout.BaseProperties.CustomProperty("View Direction", true).Value == "Rear" ? true : false;

				if (isViewReverse)
				{

					// Mirrors X across the plot width, offset by one tube OD, the same way rows
					// are mirrored by tPitch.
					X = (int)layout.plotAreaWidth - X + tOD;
				}

				#region draws lines
				if (drawTop)
				{
					if (layout.TubeTopLineType == View2D.TubeLineTypeEnum.Top || layout.TubeTopLineType == View2D.TubeLineTypeEnum.TopBottom)
					{
						// The line runs from the tube's top edge upward by lineTopLength. Example:
						// Y 500, tOD 100, length 200 runs from 450 to 250. tOD / 2 is integer
						// division.
						md.AddObject(ObjectTypes.Line, X, Y - tOD / 2, X, (int)(Y - lineTopLength - tOD / 2));
						md.LineStyle = LineStyle.Dashed;
					}
				}
				else
				{
					if (layout.TubeBottomLineType == View2D.TubeLineTypeEnum.Bottom || layout.TubeBottomLineType == View2D.TubeLineTypeEnum.TopBottom)
					{
						md.AddObject(ObjectTypes.Line, X, Y + tOD / 2, X, (int)(Y + lineBottomLength + tOD / 2));
						md.LineStyle = LineStyle.Dashed;
					}
				}

				#endregion

				#region draws labels
				string topText;
				if (drawTop)
				{
					topText = getColText_Horz(cnt, t1, layout, layout.TubeTopTextType, true);

					// An empty result adds no label; the bottom branch also skips null.
					if (topText != string.Empty)
					{
						md.AddObject(ObjectTypes.Label, X, (int)(Y - lineTopLength - tOD / 2), X, (int)(Y - lineTopLength - tOD / 2));
						md.Text = topText;
					}
				}
				else
				{
					string bottomText = getColText_Horz(cnt, t1, layout, layout.TubeBottomTextType, false);
					if (!string.IsNullOrEmpty(bottomText))
					{
						md.AddObject(ObjectTypes.Label, X, (int)(Y + lineBottomLength + tOD / 2), X, (int)(Y + lineBottomLength + tOD / 2));
						md.Text = bottomText;
					}
				}
				#endregion
			}

			catch
			{
			}
		}

		/// <summary>
		/// Builds a column label. Tube numbers the tube by walk position plus TubeStartNumber − 1.
		/// RowTube pairs row and tube numbers. Other types return an empty string. All cases use
		/// TubeTopRowNumbersAsLetters, including for bottom labels.
		/// </summary>
		public string getColText_Horz(int cnt, Tube t, View2D layout, View2D.TubeTextTypeEnum tType, bool doTop)
		{
			string retValue = "";
			switch (tType)
			{
				case View2D.TubeTextTypeEnum.Tube:
					retValue = SectionUtilities.GetNumber(cnt - 1 + layout.TubeStartNumber, layout.TubeTopRowNumbersAsLetters);
					break;

				case View2D.TubeTextTypeEnum.RowTube:
					// With top-to-bottom row numbering, doTop makes no difference and both passes
					// use AssignedRowIndex.
					if (layout.Section.RowNumberOrder == Section.RowNumberOrderEnum.TopToBottom)
					{
						if (!layout.Section.UseAssignedRowIndex)
						{
							retValue = SectionUtilities.GetNumber(layout.RowStartNumber + t.AssignedRowIndex - 1, layout.TubeTopRowNumbersAsLetters)
								+ ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
						}
						else
						{
							retValue = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters)
								+ ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
						}
					}
					else
					{
						if (doTop)
						{
							if (!layout.Section.UseAssignedRowIndex)
							{
								retValue = SectionUtilities.GetNumber(layout.RowStartNumber + t.AssignedRowIndex - 1, layout.TubeTopRowNumbersAsLetters)
									+ ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
							}
							else
							{
								retValue = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters)
									+ ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
							}
						}
						else
						{
							// Only here, for bottom labels without assigned indices, is the row
							// numbered from the tube's RowIndex instead of its AssignedRowIndex.
							if (!layout.Section.UseAssignedRowIndex)
							{
								retValue = SectionUtilities.GetNumber(layout.RowStartNumber + t.RowIndex - 1, layout.TubeTopRowNumbersAsLetters)
									+ ", " + SectionUtilities.GetNumber(t.TubeIndex + layout.TubeStartNumber - 1, layout.TubeTopRowNumbersAsLetters);
							}
							else
							{
								retValue = SectionUtilities.GetNumber(t.AssignedRowIndex, layout.TubeTopRowNumbersAsLetters)
									+ ", " + SectionUtilities.GetNumber(t.AssignedTubeIndex, layout.TubeTopRowNumbersAsLetters);
							}
						}
					}
					break;
			}
			return retValue;
		}

		#endregion

	}
}
