/*
 * Draws a vertical scale strip for a MetaDraw canvas, mirroring HorizontalRuler along y with
 * labels in vertical text. UpdateView reads the picture's y offset, height and zoom to find the
 * logical span shown and the client height it spans. The Paint handler places ticks every canvas
 * grid step and labels those falling on the unit's label step. UpdateMousePosition and
 * UpdateSelectedPosition store client y values drawn as a cursor line and a dashed box. Its Units
 * enum is a separate type from HorizontalRuler.Units, so each ruler's unit is set on its own.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WELRONEX.MetaDraw;
using UtilitiesCS;
using DevExpress.XtraEditors.Repository;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace TubeProUI.Forms.DrawingUI.Ruler 
{
  public class VerticalRuler : UserControl
  {
    private WELRONEX.MetaDraw.MetaDraw md;

    public MetaDraw MD
    {
      get { return md; }
      set { md = value; }
    }

    

    public enum Units
    {
      IN,
      CM,
      MM
    }
    /// <summary>
    /// Picks the label factor, label step and number format in Paint; an unset field is IN.
    /// </summary>
    public Units UnitType;

    //variables for paper top Y and bottom Y
    private double paperTopTwipsReportValue;
    /// <summary>
    /// Logical y at the bottom of the shown span, from either the picture height or the logical y
    /// at the control's bottom edge.
    /// </summary>
    private double paperBottomTwipsReportValue;
    private int paperTopY;
    /// <summary>
    /// Client length over which Paint spreads the ticks.
    /// </summary>
    private int paperBottomY;
    /// <summary>
    /// Client y of the cursor line.
    /// </summary>
    private int mouseY;

    //variables for drawing selected area
    public bool DrawSelected;
    /// <summary>
    /// Client y range of the selection box; selY2 - selY1 is its height.
    /// </summary>
    private int selY1;
    private int selY2;

    private System.ComponentModel.IContainer components;

    public VerticalRuler()
    {
      InitializeComponent();  
    }


    /// <summary>
    /// Recomputes the visible logical span from the canvas; skipped while MD is null.
    /// </summary>
    public void UpdateView()
    {
      try
      {
        if (md != null)
        {
          paperTopY = md.LogicToClientY((int)md.PicYOfs);
          paperBottomY = md.LogicToClientY(md.PicHeight);

          if (md.PicYOfs > 0)
          {
            // E.g. offset 2880 at zoom 2 gives a top value of 1440.
            paperTopTwipsReportValue = md.PicYOfs / md.ZoomFactor;
          }
          else
          {
            paperTopTwipsReportValue = 0;
          }

          // Clips the span to the control height when the picture would overrun it or its bottom
          // maps to client y 0.
          if ((paperTopY + paperBottomY) > this.Height || paperBottomY == 0)
          {
            paperBottomTwipsReportValue = md.ClientToLogicY(this.Height);
            paperBottomY = this.Height;
          }
          else
          {
            paperBottomTwipsReportValue = md.PicHeight;
          }          
          this.Invalidate();
        }
      }
      catch { }
    }

    public void UpdateMousePosition(int y)
    {
      mouseY = y;
      this.Invalidate();
    }

    public void UpdateSelectedPosition(int y1, int y2)
    {
      selY1 = y1;
      selY2 = y2;
      this.Invalidate();
    }

    private void VerticalRuler_Paint(object sender, PaintEventArgs e)
    {
      try
      {
          double r = 1;
          int ruling = 1;
          int drawRulingAt = 1;
          string inchReport = "0.00";


          // CM uses one tenth of the MM factor, the same value HorizontalRuler writes out
          // directly.
          if (UnitType == Units.CM)
          {
            drawRulingAt = 1;
            r = 0.017543859779834747 / 10;
            ruling = md.GridWidth;
            inchReport = "0.00";
          }
          else if (UnitType == Units.MM)
          {
            r = 0.017543859779834747;
            ruling = md.GridWidth;
            drawRulingAt = 570;
            inchReport = "0";
          }
          else if (UnitType == Units.IN)
          {
            r = 0.0006944488185074889;
            ruling = md.GridWidth;
            drawRulingAt = 1440;
            inchReport = "0";
          }

          int majorOfsFromRight = 6;

          int originalLinesY = this.Width + majorOfsFromRight;

          //Add additional lines top and bottom
          double twipsReportValue = paperBottomTwipsReportValue - paperTopTwipsReportValue;
          double clientLength = paperBottomY;

          double xll = (clientLength / twipsReportValue);            //how many pixels are equvalent to a twip
          double figg = ruling * xll;                                //how many pixels are equvalent to Gridlines
          // E.g. 500 pixels over a 5000 span with grid 100 gives figg 10 and 50 ticks.
          int numTicks = (int)(clientLength / figg);

          // Swaps the current object only to read the mouse polyline's bounds, then restores it.
          WELRONEX.MetaDraw.ObjHandle hnd = md.Current; 
          md.Current = WELRONEX.MetaDraw.ObjHandle.osm_MousePolyline;
          Rectangle rect = md.ObjGetBounds(CoordType.CM_Logical);
          md.Current = hnd;

        // postr is the gap from |rect.Y| to its nearest multiple of figg; e.g. figg 10 and rect.Y
        // -23 gives 23, rounds 2.3 to 2, so 20 - 23 = -3.
        double rectY = Math.Abs(rect.Y);
        double yRatio = rectY / figg;

        double yOffset = Math.Abs(yRatio);
        double yRound = Math.Round(yOffset);

        double yGridRemainder = figg * yRound;
        double postr = yGridRemainder - rectY;

        //Draw the ticks and text labels
        using (Font tickFont = new Font("Segoe UI", 8))
        {
          double vall = 0;

          // Vertical text runs labels down the narrow strip, centred on each tick's y.
          StringFormat f = new StringFormat(StringFormatFlags.DirectionVertical);
          f.Alignment = StringAlignment.Center;

          for (int ctr = 0; ctr <= numTicks; ctr++)
          {
            vall = paperTopTwipsReportValue + (ruling * ctr);
            // Snapping to a multiple of the grid width keeps the modulo tests exact.
            vall = (System.Math.Round(vall / ruling) * ruling);
            
            int posy = majorOfsFromRight + (int)(ctr * figg) + (int)postr;
            // Only multiples of drawRulingAt get a label.
            if (vall % drawRulingAt == 0)
            {
              string res = (r * vall).ToString(inchReport);
              e.Graphics.DrawString(res, tickFont, Brushes.DodgerBlue, new PointF(0, posy), f);
            }

            //Draw reference ticks
            if (vall % (drawRulingAt / 2) == 0)  //Every 1/2 tick
            {
              // With the default width 32, the tick runs from x 38, past the right edge, to x 26.
              e.Graphics.DrawLine(Pens.DarkGray, new Point(originalLinesY, posy), new Point((originalLinesY - originalLinesY / 3), posy));
            }
          }
        }
        // Spans the full strip width at the cursor's y, shifted by the tick offset.
        e.Graphics.DrawLine(Pens.Gray, new Point(originalLinesY, mouseY + majorOfsFromRight), new Point(0, mouseY + majorOfsFromRight));

        if (DrawSelected)
        {
          Pen pen = new Pen(Color.Teal);
          pen.Width = 1;
          pen.DashStyle = DashStyle.Dash;
          // Box width is the control width minus 3.
          e.Graphics.DrawRectangle(pen, 0, (selY1 + majorOfsFromRight), (originalLinesY - majorOfsFromRight - 3), (selY2 - selY1));
        }

      }
      catch { }
    }

    


    /// <summary>
    /// Disposes the designer container only on an explicit dispose, then defers to the base
    /// control.
    /// </summary>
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
      this.SuspendLayout();
      // 
      // VerticalRuler
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.DoubleBuffered = true;
      this.Name = "VerticalRuler";
      this.Size = new System.Drawing.Size(32, 523);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.VerticalRuler_Paint);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
