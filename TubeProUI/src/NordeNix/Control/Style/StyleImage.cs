/*
 * Shows and edits the current MetaDraw object's device position, size, rotation, lock state and
 * picture. InitAllProperties copies the object's values into the controls while cancelEvents is
 * true, so the position, size and lock handlers it triggers skip writing back. After that, those
 * handlers push each user edit to the object. Every method saves md's EventMask, sets it to None
 * for its work and restores it after the try, so the mask returns even when an exception is
 * swallowed. InitAllProperties must run first, since it assigns md and clears cancelEvents.
 */
using WELRONEX.MetaDraw;
using System;
using System.Windows.Forms;

namespace NordeNix.Control.Style
{
    public partial class StyleImage : StandardProperties
    {
        public StyleImage()
        {
            InitializeComponent();
        }

        #region Custom Methods

        /// <summary>
        /// A locked object gets EditFlags.All with resize, delete and right-click select taken
        /// away, the same rule chkLocked_CheckedChanged applies.
        /// </summary>
        public void InitAllProperties(bool mm, MetaDraw _md)
        {
            md = _md;
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // Set before any control value changes so the ValueChanged handlers fired below do
                // nothing.
                cancelEvents = true;

                chkLocked.Checked = isLocked;
                md.EditFlags = EditFlags.All;
                if (chkLocked.Checked)
                {
                    md.EditFlags -= (int)EditFlags.ResizeObjects;
                    md.EditFlags -= (int)EditFlags.DeleteObjects;
                    md.EditFlags -= (int)EditFlags.RightClickSelect;
                }

                // Device coordinates match those the handlers pass to ObjSetBounds.
                var bounds = md.ObjGetBounds(CoordType.Device);
                InitUpDownUnits(udTop, mm, bounds.Top);
                InitUpDownUnits(udLeft, mm, bounds.Left);
                InitUpDownUnits(udHeight, mm, bounds.Height);
                InitUpDownUnits(udWidth, mm, bounds.Width);

                // udRotation_ValueChanged does not check cancelEvents, so this assignment also
                // writes the rotation back to md while events are masked.
                udRotation.Value = Convert.ToDecimal(md.ObjRotation);
                cancelEvents = false;
            }
            catch
            {
                // Cleared here too, so an exception part way through does not leave later edits
                // ignored.
                cancelEvents = false;
            }
            if (md != null)
                md.EventMask = mask;
        }

        public void SetAllProperties()
        {
        }

        #endregion Custom Methods

        #region Events

        /// <summary>
        /// Cancelling the dialog changes nothing. Otherwise the file is loaded into md,
        /// PictureStart runs only when the current object is an image, and the path is kept in the
        /// "Filename" tag.
        /// </summary>
        private void btnLoadImage_Click(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                if (cdlOpen.ShowDialog() == DialogResult.OK)
                {
                    md.LoadPicture(cdlOpen.FileName, PictureSource.File);
                    if (md.ObjType == ObjectTypes.mdImage)
                    {
                        md.Action(Actions.PictureStart);
                    }
                    md.set_ObjTags("Filename", cdlOpen.FileName);
                }
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        private void udTop_ValueChanged(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // Current bounds are reread so only the top edge moves. The box value is
                // multiplied by DrawingProperties.PaperUnitMultiplier and truncated to int; with a
                // multiplier of 1440, 2.000 becomes 2880.
                if (!cancelEvents)
                {
                    var bounds = md.ObjGetBounds(CoordType.Device);
                    int top = (int)(Convert.ToDouble(udTop.Value) * DrawingProperties.PaperUnitMultiplier);

                    md.ObjSetBounds(new System.Drawing.Rectangle(bounds.Left, top, bounds.Width, bounds.Height), CoordType.Device);

                }
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        private void udLeft_ValueChanged(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // Same pattern as the top handler; only the left edge changes, and width and
                // height are kept.
                if (!cancelEvents)
                {
                    var bounds = md.ObjGetBounds(CoordType.Device);
                    int left = (int)(Convert.ToDouble(udLeft.Value) * DrawingProperties.PaperUnitMultiplier);

                    md.ObjSetBounds(new System.Drawing.Rectangle(left, bounds.Top, bounds.Width, bounds.Height), CoordType.Device);
                }
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        private void udHeight_ValueChanged(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // Only the height changes; the top-left corner and width stay where they are.
                if (!cancelEvents)
                {
                    var bounds = md.ObjGetBounds(CoordType.Device);
                    int height = (int)(Convert.ToDouble(udHeight.Value) * DrawingProperties.PaperUnitMultiplier);

                    md.ObjSetBounds(new System.Drawing.Rectangle(bounds.Left, bounds.Top, bounds.Width, height), CoordType.Device);

                }
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        private void upWidth_ValueChanged(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // Only the width changes; the top-left corner and height stay where they are.
                if (!cancelEvents)
                {
                    var bounds = md.ObjGetBounds(CoordType.Device);
                    int width = (int)(Convert.ToDouble(udWidth.Value) * DrawingProperties.PaperUnitMultiplier);

                    md.ObjSetBounds(new System.Drawing.Rectangle(bounds.Left, bounds.Top, width, bounds.Height), CoordType.Device);

                }
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        private void chkLocked_CheckedChanged(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // The "locked" tag is what isLocked reads the next time the panel is initialised.
                if (!cancelEvents)
                {
                    md.set_ObjTags("locked", chkLocked.Checked);
                    // Resetting to All before any removal means unchecking restores every edit
                    // action.
                    md.EditFlags = EditFlags.All;
                    if (chkLocked.Checked)
                    {
                        md.EditFlags -= (int)EditFlags.ResizeObjects;
                        md.EditFlags -= (int)EditFlags.DeleteObjects;
                        md.EditFlags -= (int)EditFlags.RightClickSelect;
                    }
                }
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        private void udRotation_ValueChanged(object sender, EventArgs e)
        {
            EventMasks mask = EventMasks.All;
            if (md != null)
            {
                mask = md.EventMask;
                md.EventMask = EventMasks.None;
            }
            try
            {
                // No cancelEvents check here, so any change to the box, including the one from
                // InitAllProperties, is written to md.
                md.ObjRotation = (float)udRotation.Value; ;
            }
            catch
            {
            }
            if (md != null)
                md.EventMask = mask;
        }

        #endregion Events
    }
}
