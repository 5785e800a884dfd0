/*
 * Binds a set of DevExpress and WinForms editors to the style of the current shape in a MetaDraw
 * drawing held in md. InitAllProperties reads border colour, line style and width, fill colour and
 * pattern, bounds, shadow, rotation and lock state from md into the editors. It raises
 * cancelEvents while doing so, so the change handlers that fire do not write back. Each change
 * handler saves md.EventMask, sets it to 0, writes its editor's value to md inside a try with an
 * empty catch, and then restores the mask. InitializeComponent builds the editors and their item
 * lists and wires the handlers, so the item orders and values set there must agree with the
 * switches in the load and change code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using UtilitiesCS;
using NordeNix.Control.Style.SupportClasses;

namespace NordeNix.Control.Style
{
	/// <summary>
	/// Style panel for the selected shape in a MetaDraw drawing. Each editor writes straight to md,
	/// and InitAllProperties loads the editors from md with cancelEvents set so that loading does
	/// not write back.
	/// </summary>
	public class StyleShape : StandardProperties
	{
		/// <summary>
		/// Created first in InitializeComponent and passed to each ImageCollection constructor, so
		/// disposing it also releases those collections.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private ColorPickEdit clrFill;
        /// <summary>
        /// The position and size editors, udRotation, chkLocked and their labels are created hidden
        /// in InitializeComponent. InitAllProperties still loads them, and their handlers still
        /// write to md.
        /// </summary>
        private NumericUpDown udWidth;
        private NumericUpDown udLeft;
        private DevExpress.XtraEditors.LabelControl labelControl55;
        private DevExpress.XtraEditors.LabelControl labelControl54;
        private NumericUpDown udTop;
        private NumericUpDown udHeight;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private ColorPickEdit clrBorder;
        private CheckEdit chkLocked;
        /// <summary>
        /// The item order of each combo is read by index in InitAllProperties, and the item values
        /// are read in the change handlers. Reordering items therefore means changing both places.
        /// </summary>
        private ImageComboBoxEdit cmbLineType;
        private ImageComboBoxEdit cmbWeight;
        private ImageComboBoxEdit cmbPattern;
        private ImageComboBoxEdit cmbShadow;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        /// <summary>
        /// Shows the shadow distance. md stores ten times this number as the offset, and the
        /// designer default is 5.
        /// </summary>
        private NumericUpDown udShadow;
        private NumericUpDown udRotation;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        /// <summary>
        /// Image lists for the combo items. The third argument of each ImageComboBoxItem is an
        /// index into its list, and -1 means no image.
        /// </summary>
        private DevExpress.Utils.ImageCollection imlPattern;
        private DevExpress.Utils.ImageCollection imlLineType;
        private DevExpress.Utils.ImageCollection imlWeight;
        /// <summary>
        /// Holds the visible editors in an 11-row, two-column grid, with labels in column 0 and
        /// editors in column 1.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;

		/// <summary>
		/// The editors hold their designer defaults until InitAllProperties loads them from a
		/// drawing.
		/// </summary>
		public StyleShape()
		{
			//This call is required by the Windows.Forms Designer.
		    InitializeComponent();
		}

        #region Member Functions

        /// <summary>
        /// Loads every editor from the current object in _md and stores _md in md for the handlers.
        /// mm is passed to InitUpDownUnits for the position and size fields.
        /// </summary>
        public void InitAllProperties(bool mm, MetaDraw _md)
        {
            // The change handlers write through this field, so it must be set before any editor
            // change can reach the drawing.
            md = _md;

            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            // The mask is saved and cleared so MetaDraw raises no events while the panel is
            // loading. If md is null, the saved value stays -1, and the first md access below
            // throws into the catch.
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            // One try covers the whole load, so a failing md read stops the remaining editors from
            // loading. Only the inner try around the weight lets a single step fail on its own.
            try
            {
                // While this is true, every handler except rotation skips its write to md, so
                // setting the editors below does not change the drawing.
                cancelEvents = true;

				clrBorder.Color = md.LineColor;

                // The SelectedIndex values here must match the item order in cmbLineType. "None"
                // is last, at index 5, so msNull maps to 5 and not 0. A style not listed leaves
                // the previous selection.
                switch (md.LineStyle)
                {
                    // For example, a shape with msDash selects index 1, the "Dash" item whose
                    // value is 1. cmbLineType_SelectedIndexChanged maps that value back to msDash.
                    case LineStyle.msNull:
                        cmbLineType.SelectedIndex = 5;
                        break;
                    case LineStyle.msSolid:
                        cmbLineType.SelectedIndex = 0;
                        break;
                    case LineStyle.msDash:
                        cmbLineType.SelectedIndex = 1;
                        break;
                    case LineStyle.msDot:
                        cmbLineType.SelectedIndex = 2;
                        break;
                    case LineStyle.msDashDot:
                        cmbLineType.SelectedIndex = 3;
                        break;
                    case LineStyle.msDashDotDot:
                        cmbLineType.SelectedIndex = 4;
                        break;
                }
                // GetLineWidthIndex may throw for a width it cannot match. The empty catch leaves
                // the previous weight selected and lets the rest of the load go on.
                try
                {
                    // The returned index selects one of the six cmbWeight items, so it has to be 0
                    // to 5. Those items hold the widths 0.1, 1, 2, 4, 6 and 8.
                    cmbWeight.SelectedIndex = Dimensions.GetLineWidthIndex(md.LineWidth);
                }
                catch { }

				clrFill.Color = md.FillColor;

                // Index 0 is "Transparent", whose item value is "1".
                // cmbPattern_SelectedIndexChanged maps that value back to msTransparent, so these
                // indexes and the 1-to-8 item values must shift together.
                switch (md.FillStyle)
                {
                    // For example, msSolid selects index 1, whose item value is "2", and
                    // cmbPattern_SelectedIndexChanged maps "2" back to msSolid.
                    case FillStyle.msTransparent:
                        cmbPattern.SelectedIndex = 0;
                        break;
                    case FillStyle.msSolid:
                        cmbPattern.SelectedIndex = 1;
                        break;
                    case FillStyle.msHorizontal:
                        cmbPattern.SelectedIndex = 2;
                        break;
                    case FillStyle.msVertical:
                        cmbPattern.SelectedIndex = 3;
                        break;
                    case FillStyle.msForward:
                        cmbPattern.SelectedIndex = 4;
                        break;
                    case FillStyle.msBackward:
                        cmbPattern.SelectedIndex = 5;
                        break;
                    case FillStyle.msDiagonalCross:
                        cmbPattern.SelectedIndex = 6;
                        break;
                    case FillStyle.msCross:
                        cmbPattern.SelectedIndex = 7;
                        break;
                }

			    // Bounds are read in logical units, the same CoordType the position handlers write
			    // back with.
			    Rectangle rect = md.ObjGetBounds(CoordType.mmLP);
                // InitUpDownUnits receives mm and the raw logical value. The handlers later
                // multiply the displayed value by DrawingProperties.PaperUnitMultiplier, so a
                // round trip leaves the bounds unchanged only if both sides use the same factor.
                InitUpDownUnits(udTop, mm, rect.Top);
                InitUpDownUnits(udLeft, mm, rect.Left);
                InitUpDownUnits(udHeight, mm, rect.Height);
                InitUpDownUnits(udWidth, mm, rect.Width);
				
                // The shadow enum value is used directly as the index, so the cmbShadow items must
                // stay in enum order from 0 to 3.
                cmbShadow.SelectedIndex = (int) md.ObjShadow;
                // The stored offset is ten times the displayed distance. Integer division drops
                // the remainder, so an offset of 57 shows as 5. Only X is read, because the
                // handlers always write X and Y as the same value.
                udShadow.Value = md.ObjShadowOfsX/10;
				
                // Setting a NumericUpDown value outside its Minimum and Maximum throws
                // ArgumentOutOfRangeException. An angle beyond 360 or below -360 therefore jumps
                // to the catch and skips the lock setup below.
                udRotation.Value = System.Convert.ToDecimal(md.ObjRotation);

			    // While cancelEvents is true, setting Checked does not let
			    // chkLocked_CheckedChanged change md. The edit flags are therefore set here
			    // directly from the same rule that handler uses.
			    chkLocked.Checked = isLocked;
                // Casting -1 sets every flag. Subtracting three of them is valid only because each
                // bit is known to be set at this point. Subtracting a flag that is already clear
                // would borrow into other bits.
                md.EditFlags = EditFlags.All;
                if (chkLocked.Checked)
                {
                    md.EditFlags -= (int) EditFlags.efGrabRotate;
                    md.EditFlags -= (int) EditFlags.efShapeChange;
                    md.EditFlags -= (int) EditFlags.efGrabResize;
                }

				cancelEvents = false;
			}
                catch
			{
				// Any failure during loading still clears cancelEvents. Otherwise every later edit
				// would be ignored.
				cancelEvents = false;
			}

            // restore MetaDraw events
            if (md != null)
            {
                // The mask is restored even after a failure, because the catch above swallows the
                // exception.
                md.EventMask = eventMask;
            }
        }

        /// <summary>
        /// Has no body, because each handler below writes its change to md as it happens.
        /// </summary>
        public void SetAllProperties()
        {
        }

		#endregion

        /// <summary>
        /// Replaces only the top edge. Left, width and height are read back from the current
        /// bounds, so the shape is moved without being resized.
        /// </summary>
        private void udTop_ValueChanged(object sender, System.EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            // Uses the same save, clear and restore of md.EventMask as InitAllProperties, so
            // moving the shape raises no MetaDraw events while the handler runs. If md is null,
            // the first md access throws and the empty catch swallows it, so the handler does
            // nothing.
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                // InitAllProperties sets udTop.Value while cancelEvents is true, so loading a
                // shape does not move it.
                if (!cancelEvents)
                {
                    Rectangle rect = md.ObjGetBounds(CoordType.mmLP);
                    // Converts the displayed value to logical units with PaperUnitMultiplier. The
                    // cast to int truncates. For example, a value of 12.5 with a multiplier of 10
                    // gives 125.
                    int nTop = (int)(Convert.ToDouble(udTop.Value) * DrawingProperties.PaperUnitMultiplier);

                    // The bounds are written back in the same CoordType.mmLP they were read in, so
                    // the three unchanged values pass straight through.
                    md.ObjSetBounds(new Rectangle(rect.Left, nTop, rect.Width, rect.Height), CoordType.mmLP);
                }
            }
                catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

        /// <summary>
        /// Replaces only the left edge. Top, width and height are read from the current bounds, so
        /// the shape moves sideways and keeps its size.
        /// </summary>
        private void udLeft_ValueChanged(object sender, EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    Rectangle rect = md.ObjGetBounds(CoordType.mmLP);
                    // The cast truncates toward zero. For example, 7.25 with a multiplier of 10
                    // gives 72.5 and is stored as 72.
                    int nLeft = (int)(Convert.ToDouble(udLeft.Value) * DrawingProperties.PaperUnitMultiplier);

                    md.ObjSetBounds(new Rectangle(nLeft, rect.Top, rect.Width, rect.Height), CoordType.mmLP);
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }
    
        /// <summary>
        /// Replaces only the height. Left, top and width come from the current bounds, so the top
        /// edge stays where it is.
        /// </summary>
        private void udHeight_ValueChanged(object sender, EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    Rectangle rect = md.ObjGetBounds(CoordType.mmLP);
                    // Uses the same conversion as the other position handlers. A height of 4 with
                    // a multiplier of 10 becomes 40 logical units.
                    int nHeight = (int)(Convert.ToDouble(udHeight.Value) * DrawingProperties.PaperUnitMultiplier);

                    md.ObjSetBounds(new Rectangle(rect.Left, rect.Top, rect.Width, nHeight), CoordType.mmLP);
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

        /// <summary>
        /// Same pattern as udTop_ValueChanged, but only the width is replaced.
        /// </summary>
        private void upWidth_ValueChanged(object sender, EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    Rectangle rect = md.ObjGetBounds(CoordType.mmLP);
                    // udWidth is the editor read here. InitializeComponent wires its ValueChanged
                    // event to upWidth_ValueChanged.
                    int nWidth = (int)(Convert.ToDouble(udWidth.Value) * DrawingProperties.PaperUnitMultiplier);
                    
                    md.ObjSetBounds(new Rectangle(rect.Left, rect.Top, nWidth, rect.Height), CoordType.mmLP);
                }
            }
                catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

        /// <summary>
        /// Writes the width held in the chosen item's value, not its caption. For example, the
        /// fourth item, captioned "4", gives a width of 4, and the second, captioned "2", gives 1.
        /// If SelectedIndex is -1, indexing Items throws and the empty catch leaves md unchanged,
        /// which also holds for the other combo handlers.
        /// </summary>
        private void cmbWeight_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    // md.Current is set to msNew before each style property is written in these
                    // handlers.
                    md.Current = ObjHandle.msNew;
                    // The item Value holds the line width as a string, from "0.1" to "8". The
                    // caption shown to the user is only the rank, from "1" to "6".
                    md.LineWidth = Convert.ToSingle(cmbWeight.Properties.Items[cmbWeight.SelectedIndex].Value);
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

		/// <summary>
		/// Writes the line style chosen in cmbLineType. For example, choosing "None" at index 5
		/// reads the int value 5 and sets msNull, which InitAllProperties maps back to index 5.
		/// </summary>
		private void cmbLineType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

		    try
		    {
		        if (!cancelEvents)
		        {
		            // This is the fallback if the item value matches no case.
		            var lineStyle = LineStyle.msSolid;
				
		            // The switch matches on the boxed item value. The cmbLineType items hold int
		            // values, so the int constants match. A string value would fall through and
		            // leave the style solid.
		            switch (cmbLineType.Properties.Items[cmbLineType.SelectedIndex].Value)
		            {
		                case 0:
		                    lineStyle = LineStyle.msSolid;
		                    break;
		                case 1:
		                    lineStyle = LineStyle.msDash;
		                    break;
		                case 2:
		                    lineStyle = LineStyle.msDot;
		                    break;
		                case 3:
		                    lineStyle = LineStyle.msDashDot;
		                    break;
		                case 4:
		                    lineStyle = LineStyle.msDashDotDot;
		                    break;
		                case 5:
		                    lineStyle = LineStyle.msNull;
		                    break;
		            }

		            md.LineStyle = lineStyle;
		        }
		    }
		        catch{}
		
            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
		}

        /// <summary>
        /// The border colour editor maps to md.LineColor, which is the same property
        /// InitAllProperties reads into clrBorder.
        /// </summary>
        private void clrBorder_ColorChanged(object sender, EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    md.Current = ObjHandle.msNew;
                    md.LineColor = clrBorder.Color;
                }
            }
            catch{}

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }
    
        /// <summary>
        /// Writes the chosen fill pattern. For example, "Forward" at index 4 holds the value "5",
        /// which becomes msForward. If Convert.ToInt32 cannot parse the value, it throws and the
        /// catch skips both the Current and FillStyle writes.
        /// </summary>
        private void cmbPattern_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    // This is the fallback if the item value is outside 1 to 8.
                    var fillStyle = FillStyle.msTransparent;

                    // The pattern item values are strings, so they are converted before the
                    // switch. They run from 1 to 8, one above the item index.
                    switch (Convert.ToInt32(cmbPattern.Properties.Items[cmbPattern.SelectedIndex].Value))
                    {
                        case 1:
                            fillStyle = FillStyle.msTransparent;
                            break;
                        case 2:
                            fillStyle = FillStyle.msSolid;
                            break;
                        case 3:
                            fillStyle = FillStyle.msHorizontal;
                            break;
                        case 4:
                            fillStyle = FillStyle.msVertical;
                            break;
                        case 5:
                            fillStyle = FillStyle.msForward;
                            break;
                        case 6:
                            fillStyle = FillStyle.msBackward;
                            break;
                        case 7:
                            fillStyle = FillStyle.msDiagonalCross;
                            break;
                        case 8:
                            fillStyle = FillStyle.msCross;
                            break;
                    }
                    md.Current = ObjHandle.msNew;
                    md.FillStyle = fillStyle;
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

        /// <summary>
        /// Fill colour and fill pattern are separate md properties, and this handler changes only
        /// the colour.
        /// </summary>
        private void clrFill_ColorChanged(object sender, EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    md.Current = ObjHandle.msNew;
                    md.FillColor = clrFill.Color;
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

        private void chkLocked_CheckedChanged(object sender, System.EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    // The lock state is stored on the object as the "locked" tag, separate from
                    // the edit flags below.
                    md.set_ObjTags("locked", chkLocked.Checked);
 
                    // Each change resets the edit flags to all set. The three grab and shape flags
                    // are removed only when the box is checked, so unchecking restores them.
                    md.EditFlags = EditFlags.All;
                    if (chkLocked.Checked)
                    {
                        md.EditFlags -= (int) EditFlags.efGrabRotate;
                        md.EditFlags -= (int) EditFlags.efShapeChange;
                        md.EditFlags -= (int) EditFlags.efGrabResize;
                    }
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }		
		}

        /// <summary>
        /// For example, choosing "Light" (value "1") with a distance of 5 sets ObjShadow to 1 and
        /// both offsets to 50.
        /// </summary>
        private void cmbShadow_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    // The item value is the ObjShadow enum number as a string. Changing the type
                    // also rewrites the offset from the current distance.
                    md.ObjShadow = (ObjShadow) Convert.ToInt32(cmbShadow.Properties.Items[cmbShadow.SelectedIndex].Value);
                    // The cast binds before the multiplication, so the displayed distance is taken
                    // as a whole number and scaled by ten. The default of 5 gives an offset of 50
                    // on both axes.
                    md.ObjShadowOfsX = (int) udShadow.Value*10;
                    md.ObjShadowOfsY = (int)udShadow.Value * 10;
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }		
		}

		/// <summary>
		/// Rewrites only the offsets and leaves the shadow type as cmbShadow set it. For example, a
		/// distance of 3 gives offsets of 30 on both axes.
		/// </summary>
		private void udShadow_ValueChanged(object sender, System.EventArgs e)
		{
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                if (!cancelEvents)
                {
                    // X and Y always get the same offset, which is what InitAllProperties relies
                    // on when it reads only X.
                    md.ObjShadowOfsX = (int) udShadow.Value*10;
                    md.ObjShadowOfsY = (int)udShadow.Value * 10;
                }
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }		
		}

        /// <summary>
        /// This handler has no cancelEvents check. When InitAllProperties loads udRotation, the
        /// angle read from md is therefore written back to md after a float-to-decimal-to-float
        /// round trip.
        /// </summary>
        private void udRotation_ValueChanged(object sender, EventArgs e)
        {
            // temporarily disable MetaDraw events so we won't be trying to update this while we're loading it!
            EventMasks eventMask = EventMasks.All;
            if (md != null)
            {
                eventMask = md.EventMask;
                md.EventMask = 0;
            }

            try
            {
                // udRotation allows values from -360 to 360. The value is passed to MetaDraw as a
                // float.
                md.ObjRotation = (float) udRotation.Value;
            }
            catch { }

            // restore MetaDraw events
            if (md != null)
            {
                md.EventMask = eventMask;
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing components also disposes the three image collections that were created
			// with it.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Creates each control, fills the combo item lists, loads the image collections from the
		/// resource file, places the visible editors in tableLayoutPanel1 and wires every change
		/// handler. The item values are mixed: cmbLineType holds ints, while cmbPattern, cmbWeight
		/// and cmbShadow hold strings. This is why cmbLineType_SelectedIndexChanged switches on the
		/// boxed value, while the other combo handlers convert it first.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StyleShape));
            this.udWidth = new System.Windows.Forms.NumericUpDown();
            this.udLeft = new System.Windows.Forms.NumericUpDown();
            this.labelControl55 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl54 = new DevExpress.XtraEditors.LabelControl();
            this.udTop = new System.Windows.Forms.NumericUpDown();
            this.udHeight = new System.Windows.Forms.NumericUpDown();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.cmbPattern = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlPattern = new DevExpress.Utils.ImageCollection(this.components);
            this.cmbLineType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlLineType = new DevExpress.Utils.ImageCollection(this.components);
            this.cmbWeight = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.imlWeight = new DevExpress.Utils.ImageCollection(this.components);
            this.chkLocked = new DevExpress.XtraEditors.CheckEdit();
            this.clrFill = new DevExpress.XtraEditors.ColorPickEdit();
            this.clrBorder = new DevExpress.XtraEditors.ColorPickEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbShadow = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.udShadow = new System.Windows.Forms.NumericUpDown();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.udRotation = new System.Windows.Forms.NumericUpDown();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPattern.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlPattern)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLineType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWeight.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlWeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrFill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrBorder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShadow.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udShadow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRotation)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // udWidth
            // 
            this.udWidth.Location = new System.Drawing.Point(88, 268);
            this.udWidth.Name = "udWidth";
            this.udWidth.Size = new System.Drawing.Size(101, 20);
            this.udWidth.TabIndex = 28;
            this.udWidth.Visible = false;
            this.udWidth.ValueChanged += new System.EventHandler(this.upWidth_ValueChanged);
            // 
            // udLeft
            // 
            this.udLeft.Location = new System.Drawing.Point(88, 190);
            this.udLeft.Name = "udLeft";
            this.udLeft.Size = new System.Drawing.Size(101, 20);
            this.udLeft.TabIndex = 27;
            this.udLeft.Visible = false;
            this.udLeft.ValueChanged += new System.EventHandler(this.udLeft_ValueChanged);
            // 
            // labelControl55
            // 
            this.labelControl55.Appearance.Options.UseTextOptions = true;
            this.labelControl55.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl55.Location = new System.Drawing.Point(5, 247);
            this.labelControl55.Name = "labelControl55";
            this.labelControl55.Size = new System.Drawing.Size(38, 13);
            this.labelControl55.TabIndex = 26;
            this.labelControl55.Text = "Height:";
            this.labelControl55.Visible = false;
            // 
            // labelControl54
            // 
            this.labelControl54.Appearance.Options.UseTextOptions = true;
            this.labelControl54.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl54.Location = new System.Drawing.Point(5, 273);
            this.labelControl54.Name = "labelControl54";
            this.labelControl54.Size = new System.Drawing.Size(35, 13);
            this.labelControl54.TabIndex = 25;
            this.labelControl54.Text = "Width:";
            this.labelControl54.Visible = false;
            // 
            // udTop
            // 
            this.udTop.Location = new System.Drawing.Point(88, 216);
            this.udTop.Name = "udTop";
            this.udTop.Size = new System.Drawing.Size(101, 20);
            this.udTop.TabIndex = 24;
            this.udTop.Visible = false;
            this.udTop.ValueChanged += new System.EventHandler(this.udTop_ValueChanged);
            // 
            // udHeight
            // 
            this.udHeight.Location = new System.Drawing.Point(88, 242);
            this.udHeight.Name = "udHeight";
            this.udHeight.Size = new System.Drawing.Size(101, 20);
            this.udHeight.TabIndex = 23;
            this.udHeight.Visible = false;
            this.udHeight.ValueChanged += new System.EventHandler(this.udHeight_ValueChanged);
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl10.Location = new System.Drawing.Point(6, 221);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(23, 13);
            this.labelControl10.TabIndex = 22;
            this.labelControl10.Text = "Top:";
            this.labelControl10.Visible = false;
            // 
            // labelControl11
            // 
            this.labelControl11.Appearance.Options.UseTextOptions = true;
            this.labelControl11.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl11.Location = new System.Drawing.Point(5, 195);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(22, 13);
            this.labelControl11.TabIndex = 21;
            this.labelControl11.Text = "Left:";
            this.labelControl11.Visible = false;
            // 
            // labelControl13
            // 
            this.labelControl13.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl13.Appearance.Options.UseTextOptions = true;
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl13.Location = new System.Drawing.Point(8, 148);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(40, 13);
            this.labelControl13.TabIndex = 19;
            this.labelControl13.Text = "Pattern:";
            // 
            // labelControl14
            // 
            this.labelControl14.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl14.Appearance.Options.UseTextOptions = true;
            this.labelControl14.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl14.Location = new System.Drawing.Point(8, 126);
            this.labelControl14.Name = "labelControl14";
            this.labelControl14.Size = new System.Drawing.Size(31, 13);
            this.labelControl14.TabIndex = 18;
            this.labelControl14.Text = "Color:";
            // 
            // labelControl15
            // 
            this.labelControl15.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl15.Appearance.Options.UseTextOptions = true;
            this.labelControl15.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl15.Location = new System.Drawing.Point(8, 81);
            this.labelControl15.Name = "labelControl15";
            this.labelControl15.Size = new System.Drawing.Size(41, 13);
            this.labelControl15.TabIndex = 17;
            this.labelControl15.Text = "Weight:";
            // 
            // labelControl20
            // 
            this.labelControl20.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl20.Location = new System.Drawing.Point(8, 56);
            this.labelControl20.Name = "labelControl20";
            this.labelControl20.Size = new System.Drawing.Size(27, 13);
            this.labelControl20.TabIndex = 16;
            this.labelControl20.Text = "Type:";
            // 
            // cmbPattern
            // 
            this.cmbPattern.EditValue = "2";
            this.cmbPattern.Location = new System.Drawing.Point(120, 148);
            this.cmbPattern.Name = "cmbPattern";
            this.cmbPattern.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPattern.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Transparent", "1", 29),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Solid", "2", 6),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Horizontal", "3", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Vertical", "4", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Forward", "5", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Backward", "6", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Diagonal Cross", "7", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Cross", "8", 5)});
            this.cmbPattern.Properties.SmallImages = this.imlPattern;
            this.cmbPattern.Size = new System.Drawing.Size(161, 20);
            this.cmbPattern.TabIndex = 111;
            this.cmbPattern.SelectedIndexChanged += new System.EventHandler(this.cmbPattern_SelectedIndexChanged);
            // 
            // imlPattern
            // 
            this.imlPattern.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlPattern.ImageStream")));
            this.imlPattern.Images.SetKeyName(0, "barButtonItem5Glyph.png");
            this.imlPattern.Images.SetKeyName(1, "barButtonItem6Glyph.png");
            this.imlPattern.Images.SetKeyName(2, "barButtonItem7_Glyph.png");
            this.imlPattern.Images.SetKeyName(3, "barButtonItem8Glyph.png");
            this.imlPattern.Images.SetKeyName(4, "barButtonItem9Glyph.png");
            this.imlPattern.Images.SetKeyName(5, "barButtonItem10Glyph.png");
            this.imlPattern.Images.SetKeyName(6, "barButtonItem7GlyphSolid.png");
            // 
            // cmbLineType
            // 
            this.cmbLineType.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbLineType.EditValue = 0;
            this.cmbLineType.Location = new System.Drawing.Point(120, 53);
            this.cmbLineType.Name = "cmbLineType";
            this.cmbLineType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbLineType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Solid", 0, 5),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dash", 1, 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dot", 2, 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dash Dot", 3, 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Dash Dot Dot", 4, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", 5, -1)});
            this.cmbLineType.Properties.SmallImages = this.imlLineType;
            this.cmbLineType.Size = new System.Drawing.Size(161, 20);
            this.cmbLineType.TabIndex = 109;
            this.cmbLineType.SelectedIndexChanged += new System.EventHandler(this.cmbLineType_SelectedIndexChanged);
            // 
            // imlLineType
            // 
            this.imlLineType.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlLineType.ImageStream")));
            this.imlLineType.Images.SetKeyName(0, "btnDrawLineStyleDashDotDotGlyphb11.png");
            this.imlLineType.Images.SetKeyName(1, "btnDrawLineStyleDashDotGlyphb11.png");
            this.imlLineType.Images.SetKeyName(2, "btnDrawLineStyleDashDotGlyph1b11.png");
            this.imlLineType.Images.SetKeyName(3, "btnDrawLineStyleDashGlyphb11.png");
            this.imlLineType.Images.SetKeyName(4, "btnDrawLineStyleDotGlyphb11.png");
            this.imlLineType.Images.SetKeyName(5, "btnDrawLineStyleSolidGlyphb11.png");
            // 
            // cmbWeight
            // 
            this.cmbWeight.Dock = System.Windows.Forms.DockStyle.Top;
            this.cmbWeight.EditValue = "1";
            this.cmbWeight.Location = new System.Drawing.Point(120, 78);
            this.cmbWeight.Name = "cmbWeight";
            this.cmbWeight.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbWeight.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("1", "0.1", 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("2", "1", 1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("3", "2", 2),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("4", "4", 3),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("5", "6", 4),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("6", "8", 5)});
            this.cmbWeight.Properties.SmallImages = this.imlWeight;
            this.cmbWeight.Size = new System.Drawing.Size(161, 20);
            this.cmbWeight.TabIndex = 108;
            this.cmbWeight.SelectedIndexChanged += new System.EventHandler(this.cmbWeight_SelectedIndexChanged);
            // 
            // imlWeight
            // 
            this.imlWeight.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imlWeight.ImageStream")));
            this.imlWeight.Images.SetKeyName(0, "btnLineWeight1Glyphb11.png");
            this.imlWeight.Images.SetKeyName(1, "btnLineWeight2Glyphb11.png");
            this.imlWeight.Images.SetKeyName(2, "btnLineWeight3Glyphb11.png");
            this.imlWeight.Images.SetKeyName(3, "btnLineWeight4Glyphb11.png");
            this.imlWeight.Images.SetKeyName(4, "btnLineWeight5Glyphb11.png");
            this.imlWeight.Images.SetKeyName(5, "btnLineWeight6Glyphb11.png");
            // 
            // chkLocked
            // 
            this.chkLocked.Location = new System.Drawing.Point(18, 325);
            this.chkLocked.Name = "chkLocked";
            this.chkLocked.Properties.Caption = "Lock Position";
            this.chkLocked.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.chkLocked.Size = new System.Drawing.Size(171, 19);
            this.chkLocked.TabIndex = 46;
            this.chkLocked.Visible = false;
            this.chkLocked.CheckedChanged += new System.EventHandler(this.chkLocked_CheckedChanged);
            // 
            // clrFill
            // 
            this.clrFill.Dock = System.Windows.Forms.DockStyle.Top;
            this.clrFill.EditValue = System.Drawing.Color.Empty;
            this.clrFill.Location = new System.Drawing.Point(120, 123);
            this.clrFill.Name = "clrFill";
            this.clrFill.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.clrFill.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrFill.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
            this.clrFill.Size = new System.Drawing.Size(161, 20);
            this.clrFill.TabIndex = 30;
            this.clrFill.ColorChanged += new System.EventHandler(this.clrFill_ColorChanged);
            // 
            // clrBorder
            // 
            this.clrBorder.Dock = System.Windows.Forms.DockStyle.Top;
            this.clrBorder.EditValue = System.Drawing.Color.Empty;
            this.clrBorder.Location = new System.Drawing.Point(120, 28);
            this.clrBorder.Name = "clrBorder";
            this.clrBorder.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.clrBorder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.clrBorder.Size = new System.Drawing.Size(161, 20);
            this.clrBorder.TabIndex = 3;
            this.clrBorder.ColorChanged += new System.EventHandler(this.clrBorder_ColorChanged);
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl1.Location = new System.Drawing.Point(8, 191);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(27, 13);
            this.labelControl1.TabIndex = 112;
            this.labelControl1.Text = "Type:";
            // 
            // cmbShadow
            // 
            this.cmbShadow.EditValue = "0";
            this.cmbShadow.Location = new System.Drawing.Point(120, 188);
            this.cmbShadow.Name = "cmbShadow";
            this.cmbShadow.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbShadow.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("None", "0", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Light", "1", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Normal", "2", -1),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Solid", "3", -1)});
            this.cmbShadow.Size = new System.Drawing.Size(161, 20);
            this.cmbShadow.TabIndex = 113;
            this.cmbShadow.SelectedIndexChanged += new System.EventHandler(this.cmbShadow_SelectedIndexChanged);
            // 
            // udShadow
            // 
            this.udShadow.Dock = System.Windows.Forms.DockStyle.Top;
            this.udShadow.Location = new System.Drawing.Point(120, 213);
            this.udShadow.Name = "udShadow";
            this.udShadow.Size = new System.Drawing.Size(161, 20);
            this.udShadow.TabIndex = 114;
            this.udShadow.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udShadow.ValueChanged += new System.EventHandler(this.udShadow_ValueChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl2.Appearance.Options.UseTextOptions = true;
            this.labelControl2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl2.Location = new System.Drawing.Point(8, 216);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(47, 13);
            this.labelControl2.TabIndex = 115;
            this.labelControl2.Text = "Distance:";
            // 
            // udRotation
            // 
            this.udRotation.Location = new System.Drawing.Point(88, 294);
            this.udRotation.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.udRotation.Minimum = new decimal(new int[] {
            360,
            0,
            0,
            -2147483648});
            this.udRotation.Name = "udRotation";
            this.udRotation.Size = new System.Drawing.Size(101, 20);
            this.udRotation.TabIndex = 117;
            this.udRotation.Visible = false;
            this.udRotation.ValueChanged += new System.EventHandler(this.udRotation_ValueChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Options.UseTextOptions = true;
            this.labelControl3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl3.Location = new System.Drawing.Point(5, 299);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(48, 13);
            this.labelControl3.TabIndex = 116;
            this.labelControl3.Text = "Rotation:";
            this.labelControl3.Visible = false;
            // 
            // labelControl4
            // 
            this.labelControl4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl4.Location = new System.Drawing.Point(8, 31);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(31, 13);
            this.labelControl4.TabIndex = 118;
            this.labelControl4.Text = "Color:";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.labelControl4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelControl20, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelControl15, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.cmbLineType, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.cmbWeight, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.udShadow, 1, 9);
            this.tableLayoutPanel1.Controls.Add(this.labelControl2, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.labelControl14, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.clrBorder, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.clrFill, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.labelControl1, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.cmbShadow, 1, 8);
            this.tableLayoutPanel1.Controls.Add(this.labelControl5, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.labelControl6, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelControl7, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.labelControl13, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.cmbPattern, 1, 6);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.RowCount = 11;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(289, 289);
            this.tableLayoutPanel1.TabIndex = 119;
            // 
            // labelControl5
            // 
            this.labelControl5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl5.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl5.Appearance.Options.UseFont = true;
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl5.Location = new System.Drawing.Point(8, 168);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(42, 13);
            this.labelControl5.TabIndex = 119;
            this.labelControl5.Text = "Shadow";
            // 
            // labelControl6
            // 
            this.labelControl6.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl6.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl6.Appearance.Options.UseFont = true;
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl6.Location = new System.Drawing.Point(8, 8);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(35, 13);
            this.labelControl6.TabIndex = 120;
            this.labelControl6.Text = "Border";
            // 
            // labelControl7
            // 
            this.labelControl7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl7.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl7.Appearance.Options.UseFont = true;
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl7.Location = new System.Drawing.Point(8, 103);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(15, 13);
            this.labelControl7.TabIndex = 121;
            this.labelControl7.Text = "Fill";
            // 
            // StyleShape
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.udRotation);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.chkLocked);
            this.Controls.Add(this.labelControl55);
            this.Controls.Add(this.udWidth);
            this.Controls.Add(this.labelControl54);
            this.Controls.Add(this.udLeft);
            this.Controls.Add(this.udHeight);
            this.Controls.Add(this.udTop);
            this.Controls.Add(this.labelControl10);
            this.Controls.Add(this.labelControl11);
            this.Name = "StyleShape";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(295, 399);
            ((System.ComponentModel.ISupportInitialize)(this.udWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPattern.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlPattern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLineType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlLineType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbWeight.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imlWeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLocked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrFill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrBorder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbShadow.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udShadow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRotation)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
    
	}
}
