/*
 * Draws a Sierpinski triangle by the chaos game. Start clears the client area, fits an equilateral
 * triangle in the centre and plots its three corners. It then keeps moving a current point halfway
 * toward a randomly chosen corner and plotting it. The loop runs on the UI thread and pumps
 * messages after each point, so a Stop click can clear the shared _working flag and end the loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SierpinskiTriangle
{
    public partial class SierpinskiForm : Form
    {
        /// <summary>
        /// Read by the draw loop and FormClosing and written by both buttons; the loop only ends
        /// when a Stop click, handled during DoEvents, sets it false.
        /// </summary>
        private bool _working;

        //Variables
        private Point[] _points;
        private Point _currentLocation;
        private Random _randomiser = new Random();

        public SierpinskiForm()
        {
            InitializeComponent();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            this.StartButton.Enabled = true;
            this.StopButton.Enabled = false;
            this._working = false;
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            this.StartButton.Enabled = false;
            this.StopButton.Enabled = true;

            // The Graphics stays alive for the whole run, because DrawTriangle only returns after
            // Stop.
            using (Graphics g = this.CreateGraphics())
            {
                g.Clear(Color.White);

                this._working = true;
                DrawTriangle(g);
            }
        }

        private void DrawTriangle(Graphics g)
        {
            int sideLength = this.SideLength();
            this.SetPointLocations(sideLength);
            this.PlotPointLocations(g);
            // Starting on a corner keeps every later point inside the triangle.
            this._currentLocation = new Point(this._points[0].X, this._points[0].Y);
            while (this._working == true)
            {
                this.DrawNextPoint(g);
            }
        }

        private void DrawNextPoint(Graphics g)
        {
            this.MoveTowardsRandomPoint();
            this.PlotPoint(this._currentLocation, g);

            // Needed to ensure UI remains responsive
            System.Windows.Forms.Application.DoEvents();
        }

        private void MoveTowardsRandomPoint()
        {
            // The upper bound of Next is exclusive, so the index is 0, 1 or 2.
            int randomPointIndex = _randomiser.Next(0, 3);
            // Integer division truncates; for example, X 100 moved toward a corner at 301 becomes
            // 200.
            this._currentLocation.X = (this._currentLocation.X + this._points[randomPointIndex].X) / 2;
            this._currentLocation.Y = (this._currentLocation.Y + this._points[randomPointIndex].Y) / 2;
        }

        private void PlotPointLocations(Graphics g)
        {
            foreach (Point p in this._points)
            {
                this.PlotPoint(p, g);
            }
        }

        private void PlotPoint(Point p, Graphics g)
        {
            //NOTE: Size chosen as 1 so that result renders nicely onto any size of triangle
            g.FillRectangle(Brushes.Black, p.X, p.Y, 1, 1);
        }

        private void SetPointLocations(int sideLength)
        {
            Point frameCenter = new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2);
            this._points = new Point[3];
            // For a 557x511 client with side 555, the half height is (int)240.3 = 240 and the
            // centre Y is 255, so the corners land at Y 15 and 495.
            this._points[0] = new Point(frameCenter.X,
                frameCenter.Y - (int)(sideLength * this.HeightWidthRatio() / 2));
            this._points[1] = new Point(frameCenter.X - sideLength / 2,
                frameCenter.Y + (int)(sideLength * this.HeightWidthRatio() / 2));
            this._points[2] = new Point(frameCenter.X + sideLength / 2,
                frameCenter.Y + (int)(sideLength * this.HeightWidthRatio() / 2));
        }

        private int SideLength()
        {
            // The side is limited by the width or by the height divided by the ratio; for 557x511
            // the values are min(557, 590.05) = 557, so 555 is returned.
            int sideLength = (int)Math.Min(this.ClientSize.Width, this.ClientSize.Height / this.HeightWidthRatio());
            //Reduce the side length by 2 pixels to ensure that the points are rendered within the drawing panel
            //Also helps to prevent anti-aliasing from drawing the triangle slightly lopsided
            return sideLength - 2;
        }

        private double HeightWidthRatio()
        {
            return Math.Sqrt(3) / 2; //Calculated using Pythagorean Theorem
        }

        private void SierpinskiForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this._working == true)
            {
                //Don't let window close if it is drawing, because it will cause the render loop to crash
                MessageBox.Show("Please stop drawing before closing.", "Drawing in Progress",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancels the close so the window stays open until Stop is clicked.
                e.Cancel = true;
            }
        }

        private void SierpinskiForm_Load(object sender, EventArgs e)
        {
        }
    }
}
