/*
 * Draws a measurement ruler that lies horizontally or vertically. Background painting fills the
 * face and the light-blue margin bands, then OnPaint calls PaintH or PaintV, chosen by Direction,
 * to draw quarter ticks and numbered labels. Pixels per unit are the unit's Scale times ZoomFactor
 * times a resolution: the screen DPI read in the constructor for horizontal, a Common constant for
 * vertical. The RulerMargin, Direction and ZoomFactor setters invalidate the control; the
 * ExtraLeftMargin, Unit, MaxLength and MaxHeight setters do not, so a caller must repaint after
 * changing them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BizDraw.Core;

namespace BizDraw.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class HRuler : UserControl
    {
        public enum RulerDirection
        {
            Horizontal = 0,
            Vertical = 1
        }

        private System.ComponentModel.IContainer components;

        public double dpiX { get; set; }
        public double dpiY { get; set; }

        private int _ExtraLeftMargin = 20;
        private int _RulerMargin = 20;
        private MeasureUnit _unit = MeasureUnit.cm;

        private int _MaxLength = 30;

        private RulerDirection _Direction;
        
        private double _ZoomFactor = 1;
        
        public HRuler()
        {
            InitializeComponent();
            // DPI comes from a temporary Graphics that is disposed straight away; after that only
            // the stored dpiX and dpiY are used.
            Graphics g = this.CreateGraphics();
            dpiX = g.DpiX;
            dpiY = g.DpiY;
            g.Dispose(); 
            
            // These override the field default of 30, so a new ruler labels up to 25 horizontally
            // and 30 vertically.
            this.MaxLength = 25;
            this.MaxHeight = 30;
        }

        public int ExtraLeftMargin
        {
            get { return _ExtraLeftMargin; }
            set
            {
                _ExtraLeftMargin = value;
            }
        }


        public int RulerMargin
        {
            get { return _RulerMargin; }
            set
            {
                _RulerMargin = value;
                this.Invalidate();
                this.Refresh();
            }
        }

        public RulerDirection Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                this.Invalidate();
            }
        }

        public double ZoomFactor
        {
            // A zero zoom is turned into 1 on read, so the paint step never becomes zero; the
            // setter itself still accepts zero.
            get { if (_ZoomFactor == 0) _ZoomFactor = 1; return _ZoomFactor; }
            set
            {
                _ZoomFactor = value;
                this.Invalidate();
            }
        }

        public MeasureUnit Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public int MaxLength
        {
            get { return _MaxLength; }
            set { _MaxLength = value; }
        }

        public int MaxHeight { get; set; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);

            using (System.Drawing.Brush backBrush = new System.Drawing.SolidBrush(System.Drawing.Color.AliceBlue))
            {
                e.Graphics.FillRectangle(backBrush, 0, 0, Width, Height);

            }

            if (Direction == RulerDirection.Horizontal)
            {
                // The face starts at RulerMargin and its right edge is Width - RulerMargin + 19.
                // With Width 198 and margin 20 it covers x 20 to 197, and the right band at the
                // next line starts at that same x.
                e.Graphics.FillRectangle(Brushes.White, RulerMargin, Height / 4, Width - RulerMargin*2 + 19, Height / 2);

                // With ExtraLeftMargin and RulerMargin both 20, the default, this band has zero
                // width.
                e.Graphics.FillRectangle(Brushes.LightBlue, ExtraLeftMargin, Height / 4, RulerMargin - ExtraLeftMargin, Height / 2);
                e.Graphics.FillRectangle(Brushes.LightBlue, Width - RulerMargin + 19, Height / 4, RulerMargin , Height / 2);


                // A square of side Height/2 at the top left; with Height 26 it is 13 by 13 at (6,
                // 6).
                e.Graphics.FillRectangle(Brushes.LightBlue, Height / 4, Height / 4, Height / 2, Height / 2);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.White, Width / 4, RulerMargin, Width / 2, Height - RulerMargin * 2);

                e.Graphics.FillRectangle(Brushes.LightBlue, Width / 4, 0, Width / 2, RulerMargin);
                e.Graphics.FillRectangle(Brushes.LightBlue, Width / 4, Height - RulerMargin, Width / 2, RulerMargin);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Direction == RulerDirection.Horizontal)
            {
                this.PaintH(e);
            }
            else
            {
                this.PaintV(e);
            }
        }

        private void PaintH(PaintEventArgs e)
        {
            // Pixels per unit, for example a Scale of 0.5 at zoom 1 and 96 DPI gives 48 pixels.
            float step = (float)(Unit.Scale * ZoomFactor* dpiX);

            for (int i = 0; i <= this.MaxLength; i++)
            {
                // Minor ticks fall at a quarter, half and three quarters of each unit. The half
                // tick reaches 2 pixels each side of the centre line, and the others reach 1.
                float xPosition_1 = step * i + (step * 0.25f) + (this.RulerMargin);
                float xPosition_2 = step * i + (step * 0.5f) + (this.RulerMargin);
                float xPosition_3 = step * i + (step * 0.75f) + (this.RulerMargin);

                // Label positions are rounded to whole pixels, while the minor ticks keep
                // fractional positions.
                float xPosition = Convert.ToInt32((double)i * step) + this.RulerMargin;

                // Drawing stops at the first label that would reach the face's right edge, so
                // later units are dropped, not clipped.
                if (xPosition >= Width - RulerMargin + 19)
                {
                    return;
                }
                
                // The last label gets no minor ticks after it, so ticks end at MaxLength.
                if (i != this.MaxLength)
                {
                    e.Graphics.DrawLine(Pens.Black, xPosition_1, this.Height / 2 - 1, xPosition_1, this.Height / 2 + 1);
                    e.Graphics.DrawLine(Pens.Black, xPosition_2, this.Height / 2 - 2, xPosition_2, this.Height / 2 + 2);
                    e.Graphics.DrawLine(Pens.Black, xPosition_3, this.Height / 2 - 1, xPosition_3, this.Height / 2 + 1);
                }
                // The label is centred on its tick position, using its measured size truncated to
                // whole pixels.
                if (i != 0) // do not draw the first one
                {
                    // A new font is created and disposed for each label.
                    Font font = new Font("Arial", 7);
                    System.Drawing.SizeF strSize = e.Graphics.MeasureString(i.ToString(), font);

                    float textDrawingX = xPosition - strSize.ToSize().Width / 2;
                    float textDrawingY = this.Height / 2 - strSize.ToSize().Height / 2;

                    e.Graphics.DrawString(i.ToString(), font, Brushes.Black, textDrawingX, textDrawingY);
                    font.Dispose();
                }
            }
        }

        private void PaintV(PaintEventArgs e)
        {
            // Vertical spacing uses the Common constant in place of dpiY.
            float step = (float)(Unit.Scale * ZoomFactor * Common.VERTICAL_RESOLUTION_FINE);

            for (int i = 0; i <= this.MaxHeight; i++)
            {
                float yPosition_1 = step * i + (step * 0.25f) + (this.RulerMargin);
                float yPosition_2 = step * i + (step * 0.5f) + (this.RulerMargin);
                float yPosition_3 = step * i + (step * 0.75f) + (this.RulerMargin);

                float yPosition = Convert.ToInt32((double)i * step) + this.RulerMargin;

                // Unlike the horizontal check, this leaves a full step before the bottom band.
                // With Height 300, margin 20 and step 40, label 5 at y 220 is drawn and label 6 at
                // y 260 ends the loop.
                if (yPosition > Height - RulerMargin - step)
                {
                    return;
                }
                
                if (i != this.MaxHeight)
                {
                    e.Graphics.DrawLine(Pens.Black, this.Width / 2 - 1, yPosition_1, this.Width / 2 + 1, yPosition_1);
                    e.Graphics.DrawLine(Pens.Black, this.Width / 2 - 2, yPosition_2, this.Width / 2 + 2, yPosition_2);
                    e.Graphics.DrawLine(Pens.Black, this.Width / 2 - 1, yPosition_3, this.Width / 2 + 1, yPosition_3);
                }
                if (i != 0) // do not draw the first one
                {
                    Font font = new Font("Arial", 7);
                    System.Drawing.SizeF strSize = e.Graphics.MeasureString(i.ToString(),
                            font);

                    float textDrawingY = yPosition - strSize.ToSize().Height / 2;
                    float textDrawingX = this.Width / 2 - strSize.ToSize().Width / 2;

                    e.Graphics.DrawString(i.ToString(),
                    font,
                    Brushes.Black,
                    textDrawingX,
                    textDrawingY);
                    font.Dispose();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup giving a default size of 198 by 26 with font-based scaling.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Ruler";
            this.Size = new System.Drawing.Size(198, 26);
            this.ResumeLayout(false);
        }

    }
}
