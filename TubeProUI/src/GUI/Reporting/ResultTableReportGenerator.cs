/*
 * Renders a ResultTable's legend as a Windows metafile using MetaDraw. GetImage copies the
 * database name and data source onto the legend and recalculates it. It then flags items to hide
 * when only counted items are wanted, and chooses drawVert or drawHorz by the legend's
 * orientation. Both layouts turn font measurements in pixels into twips, draw a bold header of
 * description, symbol and quantity captions, then add one row per item through insertCounterRow or
 * insertMacroRow. Those row methods place text at the column offsets lx1–lx3, which the layout
 * must set first. The drawing is saved as WMF in memory, loaded into a Metafile, and flagged as
 * the up-to-date report image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.IO;
using WELRONEX.MetaDraw;
using RENREDOR.TubePro.Classes;
using RENREDOR.Classes.Objects;
using Globals = TubeProUI.Globals;

namespace GUI.Reporting
{
	public class ResultTableReportGenerator
	{
		/// <summary>
		/// Twips per inch. Picture coordinates here are in twips; a measured pixel width becomes
		/// twips as px / 96 * INCH, so 192 px is 2880 twips.
		/// </summary>
		private const float INCH = 1440.0f;
		/// <summary>
		/// Left offsets, in twips, of the description, symbol and quantity columns for the block
		/// being drawn; the layout methods set them before each row call and the row methods only
		/// read them.
		/// </summary>
		private int lx1;
		private int lx2;
		private int lx3;

		/// <summary>
		/// Returns the legend image, or null if any step throws.
		/// </summary>
		public System.Drawing.Image GetImage(ResultTable table)
		{
			try
			{
				Image image = null;
				Legend legend = table.Legend;

				legend.InspectionName = table.BaseProperties.CustomProperty("Database").Value;

				//DATASOURCE
				legend.BaseProperties.CustomProperties["DATA SOURCE"].Value = table.BaseProperties.CustomProperty("Data Source").Value;
				// The legend is calculated before the visibility pass below reads its counter and
				// macro values.
				legend.Calculate();			
				legend.Inspection.CalculateNumberInspected();

				// With "Yes", a counter is hidden when its value converts to 0, and a macro when
				// its value converts to an empty or null string; otherwise every flag is cleared
				// so hiding from an earlier call does not carry over.
				if (table.BaseProperties.CustomProperty("Display Only Counted Items").Value == "Yes")
				{
					foreach (Legend.BaseItem i in legend.BaseItems)
					{
						if (i.Item is Counter)
						{
                            i.HiddenNoCount = Convert.ToInt32(legend.GetTubeCounterValue(i.Item.Name)) == 0;
						}
						else if (Convert.ToString(legend.GetMacroValue(i.Item.Name)) == "" ||
							Convert.ToString(legend.GetMacroValue(i.Item.Name)) == null)
						{
							i.HiddenNoCount = true;
						}
						else
						{
							i.HiddenNoCount = false;
						}
					}
				}
				else
				{
					foreach (Legend.BaseItem i in legend.BaseItems)
					{
						i.HiddenNoCount = false;
					}
				}

				// The MetaDraw instance is disposed once the chosen layout has produced its
				// Metafile.
				using (MetaDraw md = new MetaDraw())
				{
					md.CreateControl();
					md.CreateGraphics();

					if (legend.Vertical)
					{
						image = drawVert(md, table);
					}
					else
					{
						image = drawHorz(md, table);
					}
				}

				// Reached only when drawing returned normally, after both layouts have read
				// counter values.
				legend.Inspection.ReturnCalculatedNumberInspected = false;

				return image;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Lays the rows out in "Number of Blocks" side-by-side blocks of perBlock rows, filling
		/// each block top to bottom before moving right.
		/// </summary>
		private System.Drawing.Image drawHorz(MetaDraw md, ResultTable table)
		{
			int h = 250;

			// Holds the classifying, unhidden items in legend order; both branches apply the same
			// test.
			List<Legend.BaseItem> items = new List<Legend.BaseItem>();
			int visibleCount = 0;

			foreach (Legend.BaseItem i in table.Legend.BaseItems)
			{
				if (i.Item is Counter)
				{
					if (!i.Item.NonClassifying && !i.HiddenNoCount)
					{
						visibleCount += 1;
						items.Add(i);
					}
				}
				else
				{
					if (!i.Item.NonClassifying && !i.HiddenNoCount)
					{
						visibleCount += 1;
						items.Add(i);
					}
				}
			}

			int blocks = Convert.ToInt32(table.BaseProperties.CustomProperty("Number of Blocks").Value);

			// Seven visible items in 3 blocks gives ceil(7/3) = 3 rows per block; with no visible
			// items the 0 is raised to 1 so column measuring and height still work.
			int perBlock = (int)(Math.Ceiling((double)visibleCount / blocks));

			if (perBlock == 0)
			{
				perBlock = 1;
			}

			int x = 0;

			List<float> colWidths = calculateColumnWidths(md, table, perBlock);

			int sum = 0;
			int max = 0;
			float symbolWidth = stringWidth(md, table, table.BaseProperties.CustomProperty("Symbol Text").Value);
			// sum collects every block's pixel width, plus the symbol header width where a block
			// will be widened; max keeps the widest block.
			foreach (float i in colWidths)
			{
				int columnWidth = (int)i;
				sum += columnWidth;
				max = Math.Max(max, columnWidth);
				// As the auto layout below grows a block whose symbol header is wider than the gap
				// before the quantity column.
				if ((int)((i / 96) * INCH * 0.7f) - (int)((i / 96) * INCH / 2 + 200) < (int)((symbolWidth / 96) * INCH))
				{
					sum += (int)symbolWidth;
				}
			}
			// Each block is followed by the 300-twip gap the layout below steps by; after the last
			// one it is the 150-twip left inset plus slack on the right.
			int PicWidth = (int)(((double)sum / 96) * INCH + 300 * blocks);
			int PicHeight = (h * perBlock + 900); // as drawVert: 900 for the header (rows start at 550) and margins

			// Fixed width is given in inches, so it is converted straight to twips, and the picture
			// holds every block at that width. Auto uses the widest measured block.
			if (table.BaseProperties.CustomProperty("Column Sizing").Value == "Fixed")
			{
				// Fixed width is in inches, so 2.5 becomes 3600 twips; with 3 blocks the picture
				// is 3 * (3600 + 300) = 11700 twips wide.
				max = (int)(Convert.ToDouble(table.BaseProperties.CustomProperty("Column Width").Value) * 1440);
				PicWidth = blocks * (max + 300);
			}
			else
			{
				max = (int)(((double)max / 96) * INCH);
			}

			// Same sequence as drawVert: clear, then set the original, picture and display sizes
			// to the computed twips, with the width zeroed first.
			md.Clear();
			md.PicWidth = 0;
			md.OrigHeight = PicHeight;
			md.OrigWidth = PicWidth;
			md.PicXSize = PicWidth;
			md.PicYSize = PicHeight;
			md.PicWidth = PicWidth;
			md.PicHeight = PicHeight;
			md.Current = ObjHandle.mdCurObjParent;

			md.AddObject(ObjectTypes.mdDraw, 0, 0, PicWidth, PicHeight);
			md.FillStyle = FillStyle.mdTransparent;

			// The line style chosen here applies to the header underline drawn after the blocks.
			if (table.BaseProperties.CustomProperty("Display Only Counted Items").Value == "Yes")
			{
				md.LineStyle = LineStyle.mdLineTransparent;
				md.LineColor = Color.White;
			}
			else
			{
				md.LineStyle = LineStyle.mdDashDotDot;
			}

			int counter = 0;

			// x is the left edge of the current block in twips and advances by the block's width
			// plus a 300-twip gap.
			for (int i = 0; i < blocks; i++)
			{
				if (table.BaseProperties.CustomProperty("Column Sizing").Value == "Auto")
				{
					lx1 = x;
					// A 192 px block is 2880 twips, so lx2 = x + 1640 and lx3 = x + 2016. A 48 px
					// symbol header is 720 twips, which exceeds the 376 between them, so lx3 moves
					// to x + 2510 and the block grows by 48 px, which the advance below includes.
					lx2 = (x + (int)((colWidths[i] / 96) * INCH / 2 + 200));
					lx3 = (x + (int)((colWidths[i] / 96) * INCH * 0.7f));

					float width = stringWidth(md, table, table.BaseProperties.CustomProperty("Symbol Text").Value);
					float picw = (int)((width / 96) * INCH);
					if (lx3 - lx2 < picw)
					{
						lx3 = lx2 + (int)picw + 150;
						colWidths[i] += (int)(width);
					}
				}
				else
				{
					lx1 = x;
					// With a 3600-twip fixed width the symbol column starts at 1800 and the
					// quantity column at 2880.
					lx2 = x + max / 2;
					lx3 = x + (int)(max * 0.8f);
				}

				md.Current = ObjHandle.mdCurObjParent;
				md.Current = ObjHandle.mdCurObjNew;
				mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, table.BaseProperties.CustomProperty("Font Color").Color);
				md.Current = ObjHandle.mdCurObjParent;
				// Header texts sit at y = 300, inset 150 twips from the block edge.
				md.AddObject(ObjectTypes.mdText, 150 + lx1, 300, 150 + lx1, 300);
				md.Text = table.BaseProperties.CustomProperty("Description Text").Value;
				md.FontBold = true;
				md.set_ObjTags("HEAD_DESC_TEXT", true);

				md.AddObject(ObjectTypes.mdText, 150 + lx2, 300, 150 + lx2, 300);
				md.Text = table.BaseProperties.CustomProperty("Symbol Text").Value;
				md.FontBold = true;
				md.set_ObjTags("HEAD_SYMBOL_TEXT", true);

				md.AddObject(ObjectTypes.mdText, 150 + lx3, 300, 150 + lx3, 300);
				md.Text = table.BaseProperties.CustomProperty("Quantity Text").Value;
				md.FontBold = true;
				md.set_ObjTags("HEAD_QTY_TEXT", true);

				// Rows start at 550 and step 250 twips. counter runs across blocks, so items
				// continue in the next block, and the break leaves the last block short when items
				// run out.
				int t = h + 300;
				for (int j = 0; j < perBlock; j++)
				{
					if (counter >= items.Count)
					{
						break;
					}

					Legend.BaseItem item = items[counter];

					if (item.Item is Counter)
					{
						insertCounterRow(md, t, table, (Counter)item.Item);
					}
					else
					{
						insertMacroRow(md, t, table, (Macro)item.Item);
					}


					t += h;
					counter += 1;
				}

				if (table.BaseProperties.CustomProperty("Column Sizing").Value == "Auto")
				{
					x += (int)((colWidths[i] / 96) * INCH + 300);
				}
				else
				{
					x += max + 300;
				}
			}

			// One underline spans every block: x has stepped past the last block, so x - 300
			// removes the trailing gap.
			md.AddObject(ObjectTypes.mdLineTo, 150, 320, x - 300, 320);
			md.Current = ObjHandle.mdCurObjParent;
			md.set_ObjTags("LEGEND", table.Name);

			// The stream is rewound so the Metafile reads the WMF from its start.
			MemoryStream stream = new MemoryStream();
			md.SavePicture(stream, PictureSource.mdSaveNormal, PictureType.mdSaveFormatWMF);
			stream.Position = 0;

			Metafile meta = new Metafile(stream);
			stream.Dispose();

            table.ReportImageUpToDate = true;
            table.ReportImageWasUpdated = true;

			return meta;
		}
		/// <summary>
		/// Applies drawHorz's filter, records twice the widest caption of each run of rowsPerColumn
		/// items in pixels, then pads the list to the block count with the current width. With 5
		/// items, 2 per column and 3 blocks, the third entry comes from item 5 alone; with 4 items
		/// it is 0, because width was reset after the second full run.
		/// </summary>
		private List<float> calculateColumnWidths(MetaDraw md, ResultTable table, int rowsPerColumn)
		{
            int items = table.Legend.ClassifyingItemsCount;

			List<float> colWdiths = new List<float>();

			float width = 0;
			int blocks = table.BaseProperties.CustomProperty("Number of Blocks").IValue;
			int count = 0;
			using (Graphics g = md.CreateGraphics())
			{
				Font f = table.BaseProperties.CustomProperty("Font").Font;
				int row = 0;
				foreach (Legend.BaseItem item in table.Legend.BaseItems)
				{
					bool added = false;

					if (item.Item is Counter)
					{
						if (!item.Item.NonClassifying && !item.HiddenNoCount)
						{
							added = true;
						}
					}
					else
					{
						if (!item.Item.NonClassifying && !item.HiddenNoCount)
						{
							added = true;
						}
					}

					if (added)
					{
						width = Math.Max(g.MeasureString(item.Item.Caption, f).Width, width);
						row += 1;

						if (row >= rowsPerColumn)
						{
							colWdiths.Add(width * 2);
							width = 0;
							row = 0;
							count += 1;
						}
					}
				}

				while (colWdiths.Count < blocks)
				{
					colWdiths.Add(width * 2);
				}
			}

			return colWdiths;
		}
		/// <summary>
		/// Width in pixels of s in the table font, which callers convert assuming 96 per inch;
		/// returns 0 if measuring throws.
		/// </summary>
		private float stringWidth(MetaDraw md, ResultTable table, string s)
		{
			try
			{
				using (Graphics g = md.CreateGraphics())
				{
					Font f = table.BaseProperties.CustomProperty("Font").Font;
					SizeF strSize = g.MeasureString(s, f);

					return strSize.Width;
				}
			}
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Single-column layout; counter counts all classifying items, hidden or not, and sets the
		/// picture height.
		/// </summary>
		private System.Drawing.Image drawVert(MetaDraw md, ResultTable table)
		{
			Legend legend = table.Legend;
			int h = 250;

			int counter = 0;
			foreach (Legend.BaseItem i in legend.BaseItems)
			{
				if (!i.Item.NonClassifying)
				{
					counter += 1;
				}
			}

			double colWidth = table.BaseProperties.CustomProperty("Column Width").DValue;
			if (legend.ColumnWidth == 0 || legend.ColumnWidth == -1) //Auto column width.
			{
				float colWidth0 = 0.00f;

				using (Graphics g = md.CreateGraphics())
				{
					// Auto width measures captions in the legend font's name and size, not in the
					// table's "Font" property.
					Font f = new Font(legend.Font.Name, legend.Font.Size);
					foreach (Legend.BaseItem i in legend.BaseItems)
					{
						if (!i.Item.NonClassifying)
						{
							colWidth0 = Math.Max(g.MeasureString(i.Item.Caption, f).Width, colWidth0);
						}
					}
				}

				// The measured width (96 DPI pixels) plus a 300-twip margin, in inches like the fixed
				// width.
				colWidth = colWidth0 / 96 + 300 / INCH;

				// A widest caption of 144 px gives 1.5 + 0.208 ≈ 1.708 in, that is 2460 twips, so
				// lx2 = 1230 and lx3 = 1722.
				lx1 = 0;
				lx2 = (int)(colWidth * INCH / 2);
				lx3 = (int)(colWidth * INCH * 0.7f);
			}
			else //Fixed column width
			{
				// "Column Width" is in inches: 2 gives lx2 = 1440 and lx3 = 2016.
				lx1 = 0;
				lx2 = (int)(colWidth * INCH / 2);
				lx3 = (int)(colWidth * INCH * 0.7f);
			}

			// Width adds a 300-twip margin; height gives 250 twips per counted item plus 900 for
			// the header and margins.
			int PicWidth = (int)(colWidth * INCH + 300);
			int PicHeight = h * counter + 900;

			md.Clear();
			md.PicWidth = 0;
			md.OrigHeight = PicHeight;
			md.OrigWidth = PicWidth;
			md.PicXSize = PicWidth;
			md.PicYSize = PicHeight;
			md.PicWidth = PicWidth;
			md.PicHeight = PicHeight;
			md.Current = ObjHandle.mdCurObjParent;

			md.AddObject(ObjectTypes.mdDraw, 0, 0, PicWidth, PicHeight);

			// Only the non-"Yes" branch copies Visible into VisibleInLegend. The rows below test
			// VisibleInLegend and NonClassifying, not HiddenNoCount.
			if (table.BaseProperties.CustomProperty("Display Only Counted Items").Value == "Yes")
			{
				md.LineStyle = LineStyle.mdLineTransparent;
				md.LineColor = Color.White;
			}
			else
			{
				md.LineStyle = LineStyle.mdDashDotDot;

				foreach (Legend.BaseItem i in legend.BaseItems)
				{
					i.VisibleInLegend = i.Visible;
				}
			}

			//DRAW LINE
			md.AddObject(ObjectTypes.mdLineTo, 150, 320, PicWidth - 150, 320);

			//HEADERS

			md.Current = ObjHandle.mdCurObjNew;
			mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, table.BaseProperties.CustomProperty("Font Color").Color);
			md.Current = ObjHandle.mdCurObjParent;
			md.AddObject(ObjectTypes.mdText, 150, 300, 150, 300);
			md.Text = table.BaseProperties.CustomProperty("Description Text").Value;
			md.FontBold = true;
			md.set_ObjTags("HEAD_DESC_TEXT", true);

			md.AddObject(ObjectTypes.mdText, 150 + lx2, 300, 150 + lx2, 300);
			md.Text = table.BaseProperties.CustomProperty("Symbol Text").Value;
			md.FontBold = true;
			md.set_ObjTags("HEAD_SYMBOL_TEXT", true);

			md.AddObject(ObjectTypes.mdText, 150 + lx3, 300, 150 + lx3, 300);
			md.Text = table.BaseProperties.CustomProperty("Quantity Text").Value;
			md.FontBold = true;
			md.set_ObjTags("HEAD_QTY_TEXT", true);

			// Rows start at 400 twips here, against 550 in drawHorz.
			int t = h + 150;
			foreach (Legend.BaseItem i in legend.BaseItems)
			{
				if (i.VisibleInLegend && !i.Item.NonClassifying)
				{
					if (i.Item is Counter)
					{
						insertCounterRow(md, t, table, (Counter)i.Item);
					}
					else
					{
						insertMacroRow(md, t, table, (Macro)i.Item);
					}
					t += h;
				}
			}

			md.Current = ObjHandle.mdCurObjParent;
			md.set_ObjTags("LEGEND", legend.Name);

			MemoryStream stream = new MemoryStream();
			md.SavePicture(stream, PictureSource.mdSaveNormal, PictureType.mdSaveFormatWMF);
			stream.Position = 0;

			Metafile meta = new Metafile(stream);
			stream.Dispose();

			legend.ReportImageUpToDate = true;
			legend.ReportImageWasUpdated = true;

			return meta;
		}

		/// <summary>
		/// Adds a row at height t: caption text, or the name when the caption is empty, at lx1; a
		/// 200-twip symbol picture at lx2 when one exists; and the quantity at lx3. The tags are
		/// set after the quantity text is added.
		/// </summary>
		private void insertCounterRow(MetaDraw md, int t, ResultTable table, Counter counter)
		{
			//Name
			md.AddObject(ObjectTypes.mdText, 150 + lx1, t + 210, 150 + lx1, t + 210);
			md.TextVAlign = TextVAlign.mdAlignVTop;
			if (!string.IsNullOrEmpty(counter.Caption))
			{
				md.Text = counter.Caption;
			}
			else
			{
				md.Text = counter.Name;
			}
			// mSetFont also resets vertical alignment to bottom, replacing the top alignment set
			// just above.
			mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, table.BaseProperties.CustomProperty("Font Color").Color);

			//Symbol
			if (counter.Symbol.Image != null)
			{
				md.LoadPicture(counter.Symbol.Image, PictureSource.mdLoadFromObject);
				md.AddObject(ObjectTypes.mdPicture, 150 + lx2, t + 10, 150 + lx2 + 200, t + 210);
			}

			//Qty
			md.AddObject(ObjectTypes.mdText, 150 + lx3, t + 210, 150 + lx3, t + 210);
			md.TextHAlign = TextHAlign.mdAlignHLeft;
			// A percentage is appended only when the property exists and is "Yes"; the bool passed
			// is true when "QTY Percentage" is "Number Inspected".
			if (table.BaseProperties.CustomPropertyExists("Display QTY Percentage".ToUpper()))
			{
				if (table.BaseProperties.CustomProperties["Display QTY Percentage".ToUpper()].Value == "Yes")
				{
					md.Text = table.Legend.GetTubeCounterValue(counter.Name, false).ToString() + " (" + table.Legend.GetTubeCounterPercent(counter.Name, table.BaseProperties.CustomProperty("QTY Percentage").Value == "Number Inspected") + "%)";
				}
				else
				{
					md.Text = table.Legend.GetTubeCounterValue(counter.Name, false).ToString();
				}
			}
			else
			{
				md.Text = table.Legend.GetTubeCounterValue(counter.Name, false).ToString();
			}

			// Black counter text means the table's "QTY Color" is used; any other colour is used
			// as given.
			if (counter.TextColor.ToArgb() == Color.Black.ToArgb())
			{
				mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, table.BaseProperties.CustomProperty("QTY Color").Color);
			}
			else
			{
				mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, counter.TextColor);
			}

			md.set_ObjTags("DOCVARIABLE", counter.Name);
			md.set_ObjTags("DATASOURCE", table.Name);
			md.set_ObjTags("ISLEGEND", true);
			md.set_ObjTags("COUNTER", true);
			md.set_ObjTags("COUNTERTYPE", table.Legend.BaseProperties.CustomProperty("Counter Type").Value);
		}
		/// <summary>
		/// Builds a macro row with the same layout and tags as insertCounterRow, but its quantity
		/// text depends on the macro's script, format string and the legend's counter type.
		/// </summary>
		private void insertMacroRow(MetaDraw md, int t, ResultTable table, Macro macro)
		{
			//Name
			md.AddObject(ObjectTypes.mdText, 150 + lx1, t + 210, 150 + lx1, t + 210);

			if (!string.IsNullOrEmpty(macro.Caption))
			{
				md.Text = macro.Caption;
			}
			else
			{
				md.Text = macro.Name;
			}

			mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, table.BaseProperties.CustomProperty("Font Color").Color);

			//Symbol
			if (macro.Symbol.Image != null)
			{
				md.LoadPicture(macro.Symbol.Image, PictureSource.mdLoadFromObject);
				md.AddObject(ObjectTypes.mdPicture, 150 + lx2, t + 10, 150 + lx2 + 200, t + 210);
			}

			//Qty
			md.AddObject(ObjectTypes.mdText, 150 + lx3, t + 210, 150 + lx3, t + 210);
			md.TextHAlign = TextHAlign.mdAlignHLeft;
			if (table.BaseProperties.CustomPropertyExists("Display QTY Percentage".ToUpper()))
			{
				if (table.BaseProperties.CustomProperties["Display QTY Percentage".ToUpper()].Value == "Yes")
				{
					// A script mentioning LENGTH shows the value with "km" for SI units and "mi"
					// otherwise; a format containing "%" shows the bare value; anything else gets
					// the value plus its percentage.
					if (macro.Script.ToUpper().Contains("LENGTH"))
					{
						string u = "mls";
						if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
						{
							u = "km";
						}
						else
						{
							u = "mi";
						}

						md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString() + " " + u;
					}
					else if (macro.FormatString.Contains("%"))
					{
						md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
					}
					else
					{
						md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString() + " (" + table.Legend.GetTubeCounterPercent(macro.Name) + "%)";
					}
				}
				else
				{
					md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
				}
			}
			else
			{
				md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
			}
			// mSetFont at the end sets the text colour again.
			md.TextColor = macro.TextColor;

			// For "Indications" the text chosen above is replaced: the listed count-style
			// expressions show the value with an optional percentage, and any other expression
			// shows GetMacroValue. Other counter types repeat the first choice.
			if (table.Legend.BaseProperties.CustomProperty("Counter Type").Value == "Indications")
			{
				string script = macro.Expression;
				switch (script)
				{
					case "LEGEND_TUBECOUNT":
					case "LEGEND_INSPECTED":
					case "LEGEND INSPECTED":
					case "TUBE COUNT":
					case "TUBECOUNT":
					case "TOTAL":
					case "COUNT":
					case "NUMBERINSPECTED":
					case "NUMINSP":
					case "INSPECTED":
						if (table.BaseProperties.CustomPropertyExists("Display QTY Percentage".ToUpper()))
						{
							if (table.BaseProperties.CustomProperties["Display QTY Percentage".ToUpper()].Value == "Yes")
							{
								md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString() + " (" + table.Legend.GetTubeCounterPercent(macro.Name) + "%)";
							}
							else
							{
								md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
							}
						}
						else
						{
							md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
						}
						break;
					default:
						md.Text = table.Legend.GetMacroValue(macro.Name).ToString();
						break;
				}
			}
			else
			{
				if (table.BaseProperties.CustomPropertyExists("Display QTY Percentage".ToUpper()))
				{
					if (table.BaseProperties.CustomProperties["Display QTY Percentage".ToUpper()].Value == "Yes")
					{
						if (macro.Script.ToUpper().Contains("LENGTH"))
						{
							string u2 = "mls";
							if (Globals.Project.Layout.UnitSet == TubeLayout.UnitSetEnum.SI)
							{
								u2 = "km";
							}
							else
							{
								u2 = "mi";
							}

							md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString() + " " + u2;
						}
						else if (macro.FormatString.Contains("%"))
						{
							md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
						}
						else
						{
							md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString() + " (" + table.Legend.GetTubeCounterPercent(macro.Name) + "%)";
						}
					}
					else
					{
						md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
					}
				}
				else
				{
					md.Text = table.Legend.GetTubeCounterValue(macro.Name, false).ToString();
				}
			}

			if (macro.TextColor.ToArgb() == Color.Black.ToArgb())
			{
				mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, table.BaseProperties.CustomProperty("QTY Color").Color);
			}
			else
			{
				mSetFont(md, table.BaseProperties.CustomProperty("Font").Font, macro.TextColor);
			}

			md.set_ObjTags("DOCVARIABLE", macro.Name);
			md.set_ObjTags("DATASOURCE", table.Name);
			md.set_ObjTags("ISLEGEND", true);
			md.set_ObjTags("MACRO", true);
			md.set_ObjTags("COUNTERTYPE", table.Legend.BaseProperties.CustomProperty("Counter Type").Value);
		}

		/// <summary>
		/// Copies the font's name, size and style and the given colour onto the current MetaDraw
		/// object, and sets bottom vertical alignment on every call.
		/// </summary>
		private void mSetFont(MetaDraw md, Font font, Color color)
		{
			md.TextColor = color;
			md.FontName = font.Name;
			md.FontSize = font.Size;
			md.FontBold = font.Bold;
			md.FontItalic = font.Italic;
			md.FontUnderline = font.Underline;
			md.TextVAlign = TextVAlign.mdAlignVBottom;
		}
	}
}
