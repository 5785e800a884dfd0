/*
 * Draws a horizontal scale strip for a MetaDraw canvas. UpdateView reads the canvas's picture
 * offset, width and zoom to find the logical span the strip covers and the client width it spans.
 * The Paint handler turns that span into ticks spaced by the canvas grid width, with labels in the
 * chosen unit. UpdateMousePosition and UpdateSelectedPosition store client x values that Paint
 * draws as a cursor line and a dashed box. Each update ends with Invalidate; if MD is null, Paint
 * fails at its first member access and the empty catch leaves the strip blank.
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
  public class HorizontalRuler : UserControl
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
    /// Picks the label factor, label step and number format in Paint; an unset field is IN, the
    /// first member.
    /// </summary>
    public Units UnitType;

    //variables for paper left X and right X
    private double paperLeftTwipsReportValue;
    /// <summary>
    /// Logical x at the right end of the shown span, taken from either the picture width or the
    /// logical x at the control's right edge.
    /// </summary>
    private double paperRightTwipsReportValue;
    private int paperLeftX;
    /// <summary>
    /// Client length over which Paint spreads the ticks.
    /// </summary>
    private int paperRightX;
    private int mouseX;

    //variables for drawing selected area
    public bool DrawSelected;
    /// <summary>
    /// Client x range of the selection box; Paint uses selX2 - selX1 as its width.
    /// </summary>
    private int selX1;
    private int selX2;

    private System.ComponentModel.IContainer components;

   
    public HorizontalRuler()
    {
      InitializeComponent(); 
    }

   
    
    private void HorizontalRuler_Load(object sender, EventArgs e)
    {
     
    }

    private void HorizontalRuler_Resize(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Recomputes the visible logical span and its client length from the canvas; does nothing
    /// while MD is null.
    /// </summary>
    public void UpdateView()
    {
      try
      {
        if (md != null)
        {
          paperLeftX = md.LogicToClientX((int)md.PicXOfs);
          paperRightX = md.LogicToClientX(md.PicWidth);

          if (md.PicXOfs > 0)
          {
            // The left-end value is the positive offset divided by zoom, e.g. offset 2880 at zoom
            // 2 gives 1440.
            paperLeftTwipsReportValue = md.PicXOfs / md.ZoomFactor;
          }
          else
          {
            paperLeftTwipsReportValue = 0;
          }

          // When the picture would overrun the strip or its right edge maps to client x 0, the
          // span is clipped to the control width.
          if ((paperLeftX + paperRightX) > this.Width || paperRightX == 0)
          {
            paperRightTwipsReportValue = md.ClientToLogicX(this.Width);
            paperRightX = this.Width;
          }
          else
          {
            paperRightTwipsReportValue = md.PicWidth;
          }
          this.Invalidate();
        }
      }
      catch { }
    }

    public void UpdateMousePosition(int x)
    {
      mouseX = x;
      this.Invalidate();
    }

    public void UpdateSelectedPosition(int x1, int x2)
    {
      selX1 = x1;
      selX2 = x2;
      this.Invalidate();
    }

    private void HorizontalRuler_Paint(object sender, PaintEventArgs e)
    {
      try
      {
        double r = 1;
        int ruling = 1;
        int drawRulingAt = 1;
        string inchReport = "0.00";


        if (UnitType == Units.CM)
        {
          drawRulingAt = 1;
          r = 0.0017543859779834747;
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

        int majorOfsFromBottom = 6;
        int origellinesY = this.Height + majorOfsFromBottom;

        //Add additional lines to left and right
        double twipsReportValue = paperRightTwipsReportValue - paperLeftTwipsReportValue;
        double clientLength = paperRightX;

        // xl is pixels per logical unit and rl pixels per grid step; e.g. 1000 pixels over a 10000
        // span gives xl 0.1, and grid width 100 gives rl 10 and numTicks 100.
        double xl = (clientLength / twipsReportValue);
        double rl = ruling * xl;
        int numTicks = (int)(clientLength / rl);

        // Makes the mouse polyline current only long enough to read its logical bounds, then
        // restores the previous current object.
        WELRONEX.MetaDraw.ObjHandle hnd = md.Current;
        md.Current = WELRONEX.MetaDraw.ObjHandle.osm_MousePolyline;
        Rectangle rect = md.ObjGetBounds(CoordType.CM_Logical);
        md.Current = hnd;


        double postr = rect.Y % rl;
        // Shifts every tick by the bounds' x remainder modulo rl: with rl 10, rect.X 7 gives 17
        // and rect.X 3 gives 3.
        if (System.Math.Abs(rect.X % rl) >= rl / 2)
          postr = rl + (rect.X % rl);
        else
          postr = rl + (rect.X % rl) - rl;

        //Draw the ticks and text labels
        using (Font tickFont = new Font("Segoe UI", 8))
        {
          double vall = 0;

          StringFormat f = new StringFormat();
          f.Alignment = StringAlignment.Center;
          
          for (int ctr = 0; ctr <= numTicks; ctr++)
          {
            // Snapping to a multiple of the grid width keeps the modulo tests exact; e.g. left
            // 1430, grid 100, ctr 2 gives 1630, rounded to 1600.
            vall = paperLeftTwipsReportValue + (ruling * ctr);
            vall = (System.Math.Round(vall / ruling) * ruling);

            int posx = majorOfsFromBottom + (int)(ctr * rl) + (int)postr;
            // Only multiples of drawRulingAt get a label, printed as r times the value in the
            // unit's format.
            if (vall % drawRulingAt == 0)
            {
              e.Graphics.DrawString((r * vall).ToString(inchReport), tickFont, System.Drawing.Brushes.DodgerBlue, new PointF(posx, 0), f);
            }

            //Draw reference ticks
            if (vall % (drawRulingAt / 2) == 0)  //Every 1/2 tick
            {
              // With the default height 20, the tick runs from y 26, below the bottom edge, up to
              // y 18.
              e.Graphics.DrawLine(Pens.DarkGray, new Point(posx, origellinesY), new Point(posx, (origellinesY - origellinesY / 3)));
            }
          }
        }
        // The mouse and selection x values are shifted by the same majorOfsFromBottom offset as
        // the ticks so they line up with the scale.
        e.Graphics.DrawLine(Pens.Gray, new Point(mouseX + majorOfsFromBottom, 0), new Point(mouseX + majorOfsFromBottom, origellinesY));

        // The box height is the control height minus 3, and its x is shifted by the same offset as
        // the ticks.
        if (DrawSelected)
        {
          Pen pen = new Pen(Color.Teal);
          pen.Width = 1;
          pen.DashStyle = DashStyle.Dash;
          e.Graphics.DrawRectangle(pen, (selX1 + majorOfsFromBottom), 0, (selX2 - selX1), (origellinesY - majorOfsFromBottom - 3));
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
      // HorizontalRuler
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.DoubleBuffered = true;
      this.Name = "HorizontalRuler";
      this.Size = new System.Drawing.Size(1018, 20);
      this.Load += new System.EventHandler(this.HorizontalRuler_Load);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.HorizontalRuler_Paint);
      this.Resize += new System.EventHandler(this.HorizontalRuler_Resize);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
