using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

//Mono's Windows Forms hangs when forms run on two test threads at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SierpinskiTriangle.Tests
{
    public class SierpinskiFormTests
    {
        [Fact]
        public void StartOpensTheWindowWithItsButtonsAtTheTopRight()
        {
            RunProgram(form =>
            {
                Assert.Equal("Fractal Generator", form.Text);
                Assert.True(form.Visible);
                Assert.Equal("Start", form.Controls["StartButton"].Text);
                Assert.Equal("Stop", form.Controls["StopButton"].Text);
                Assert.True(form.Controls["StartButton"].Left > form.ClientSize.Width / 2);
                Assert.True(form.Controls["StopButton"].Bottom < form.ClientSize.Height / 2);
                form.Close();
            });
        }

        [Fact]
        public void StartDrawsTheChaosGameInsideTheFittedTriangle()
        {
            RunProgram(
                form => Click(form, "StartButton"),
                form => { AssertDrawing(form); Click(form, "StopButton"); },
                form => form.Close());
        }

        [Fact]
        public void StopEndsTheDrawingAndStartAgainBeginsOnAClearedWindow()
        {
            bool loopEnded = false;
            RunProgram(
                form => { Click(form, "StartButton"); loopEnded = true; },
                form => Click(form, "StopButton"),
                form =>
                {
                    Assert.True(loopEnded);
                    Assert.True(form.Controls["StartButton"].Enabled);
                    Assert.False(form.Controls["StopButton"].Enabled);
                    //A mark outside the triangle, which Start must clear
                    using (Graphics g = form.CreateGraphics())
                    {
                        g.FillRectangle(Brushes.Black, 0, 0, 4, 4);
                    }
                    Assert.True(IsBlack(Capture(form), 1, 1));
                    Click(form, "StartButton");
                },
                form =>
                {
                    Assert.False(IsBlack(Capture(form), 1, 1));
                    Assert.True(form.Controls["StopButton"].Enabled);
                    Click(form, "StopButton");
                },
                form => form.Close());
        }

        [Fact]
        public void ClosingWhileDrawingIsRefusedWithAWarningUntilStop()
        {
            string warning = null;
            RunProgram(
                form => Click(form, "StartButton"),
                form => { form.Close(); Assert.True(form.Visible); },
                form =>
                {
                    //Runs inside the warning's loop; the warning is the other open form
                    Form box = Application.OpenForms[0] == form ? Application.OpenForms[1] : Application.OpenForms[0];
                    warning = box.Text;
                    box.Close();
                },
                form => { Assert.True(form.Controls["StopButton"].Enabled); Click(form, "StopButton"); },
                form => form.Close());
            Assert.Equal("Drawing in Progress", warning);
        }

        [Fact]
        public void ATallWindowFitsTheTriangleToItsWidth()
        {
            //Mono's font scaling makes the default client area 650 by 550, where the height limits
            //the side; a window taller than wide takes the other branch of SideLength
            RunProgram(
                form => { form.ClientSize = new Size(400, 560); Click(form, "StartButton"); },
                form => { AssertDrawing(form); Click(form, "StopButton"); },
                form => form.Close());
        }

        //Checks, on the screen, the drawing of the largest centred equilateral triangle that fits
        //the client area less 2 pixels: its corners plotted, and points in each corner's third and
        //none outside it
        private static void AssertDrawing(Form form)
        {
            Assert.False(form.Controls["StartButton"].Enabled);
            Assert.True(form.Controls["StopButton"].Enabled);
            Size client = form.ClientSize;
            double ratio = Math.Sqrt(3) / 2;
            int side = (int)Math.Min(client.Width, client.Height / ratio) - 2;
            int halfHeight = (int)(side * ratio / 2);
            int centreX = client.Width / 2, top = client.Height / 2 - halfHeight, bottom = client.Height / 2 + halfHeight;
            Rectangle buttons = Rectangle.Union(form.Controls["StartButton"].Bounds, form.Controls["StopButton"].Bounds);
            int[] thirds = new int[3];
            using (Bitmap shot = Capture(form))
            {
                Assert.True(IsBlack(shot, centreX, top));
                Assert.True(IsBlack(shot, centreX - side / 2, bottom));
                Assert.True(IsBlack(shot, centreX + side / 2, bottom));
                for (int y = 0; y < client.Height; y++)
                {
                    for (int x = 0; x < client.Width; x++)
                    {
                        if (IsBlack(shot, x, y) && !buttons.Contains(x, y))
                        {
                            //Integer midpoints may fall up to a pixel or so short of the true ones
                            double halfWidth = (y - top) * side / (4.0 * halfHeight);
                            Assert.True(y >= top && y <= bottom && Math.Abs(x - centreX) <= halfWidth + 2, $"({x}, {y}) is outside");
                            thirds[y < top + halfHeight ? 0 : x < centreX ? 1 : 2]++;
                        }
                    }
                }
            }
            Assert.All(thirds, count => Assert.True(count > 100));
        }

        private static bool IsBlack(Bitmap shot, int x, int y)
        {
            return shot.GetPixel(x, y).R < 128;
        }

        private static Bitmap Capture(Form form)
        {
            Bitmap shot = new Bitmap(form.ClientSize.Width, form.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(shot))
            {
                g.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, shot.Size);
            }
            return shot;
        }

        private static void Click(Form form, string name)
        {
            ((Button)form.Controls[name]).PerformClick();
        }

        //Runs Program's own Main; each step runs half a second after the one before on a Timer of
        //its own, so that it runs inside the draw loop or the warning's loop when those are running
        private static void RunProgram(params Action<Form>[] steps)
        {
            Exception[] failure = new Exception[1];
            Schedule(steps, 0, failure);
            typeof(SierpinskiForm).Assembly.EntryPoint.Invoke(null, null);
            if (failure[0] != null)
            {
                ExceptionDispatchInfo.Capture(failure[0]).Throw();
            }
        }

        private static void Schedule(Action<Form>[] steps, int index, Exception[] failure)
        {
            Timer timer = new Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                timer.Dispose();
                if (failure[0] != null)
                {
                    return;
                }
                if (index + 1 < steps.Length)
                {
                    Schedule(steps, index + 1, failure);
                }
                Form form = Application.OpenForms["SierpinskiForm"];
                try
                {
                    steps[index](form);
                }
                catch (Exception ex)
                {
                    //Stops and closes the window, so that Main returns and the test fails
                    failure[0] = ex;
                    Click(form, "StopButton");
                    form.Close();
                }
            };
            timer.Start();
        }
    }
}
