/*
 * Opens the viewer on a freshly written measurement file and checks that the chart plots
 * absorbance against interpolated wavelength. It also checks that the axis menu boxes show and set
 * the axis range, and that automatic updating redraws the chart after the file changes while
 * keeping an axis limit typed by the user.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace DataViewer.Tests
{
    public class GraphTests
    {
        [Fact]
        public void Graph_DrawsFileAndFollowsAxisBoxesAndUpdates()
        {
            string file = Path.GetTempFileName();
            new MeasurementFileWriter().Write(file);

            using (Graph graph = new Graph(file))
            {
                DataPointCollection points = graph.chartCurrent.Series[0].Points;
                Assert.Equal(30, points.Count);
                Assert.Equal(300, points[0].XValue);
                // The default file has 30 wavelengths from 300 nm in 3 nm steps, so the last point
                // lies at 300 + 3 × 29 = 387 and carries absorbance 0.25 + 29 = 29.25.
                Assert.Equal(387, points[29].XValue);
                Assert.Equal(29.25, points[29].YValues[0]);
                Assert.Equal(new[] { "300", "387", "0.25", "29.25" },
                    new[] { graph.mnuXAxisMin.Text, graph.mnuXAxisMax.Text, graph.mnuYAxisMin.Text, graph.mnuYAxisMax.Text });

                Axis axisX = graph.chartCurrent.ChartAreas[0].AxisX;
                Axis axisY = graph.chartCurrent.ChartAreas[0].AxisY;
                graph.mnuXAxisMin.Text = "320";
                Assert.Equal(320, axisX.Minimum);
                Assert.Equal(387, axisX.Maximum);
                // Text that does not parse as a number leaves the axis maximum where it was.
                graph.mnuYAxisMax.Text = "ten";
                Assert.Equal(29.25, axisY.Maximum);

                graph.mnuUpdateAutomatically.PerformClick();
                new MeasurementFileWriter { AbsorbanceOffset = 5 }.Write(file);
                Stopwatch watch = Stopwatch.StartNew();
                // The loop pumps pending window messages so the form can pick up the rewritten
                // file, giving up after ten seconds; once reloaded, the first absorbance is the
                // new offset 5 plus index 0.
                while (points[0].YValues[0] != 5 && watch.Elapsed < TimeSpan.FromSeconds(10))
                {
                    Application.DoEvents();
                }
                Assert.Equal(5, points[0].YValues[0]);
                // The reload keeps the minimum typed into the X axis box instead of resetting it
                // to 300.
                Assert.Equal(320, axisX.Minimum);
            }
        }
    }
}
