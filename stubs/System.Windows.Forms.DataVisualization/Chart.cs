// Stand-in for the .NET Framework chart control (System.Windows.Forms.DataVisualization), which Mono lacks:
// Mono's copy throws NotImplementedException. It holds only the members that DataViewer calls, and paints
// every series as a line through its points, scaled to the first chart area's axis minimum and maximum.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private readonly ChartAreaCollection mChartAreas;
        private readonly SeriesCollection mSeries;
        private bool mSuppressExceptions = false;

        public Chart()
        {
            mChartAreas = new ChartAreaCollection(this);
            mSeries = new SeriesCollection(this);
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
        }

        /// <summary>
        /// Stored only, and the stub's painting never reads it, while the real chart uses it to
        /// decide whether rendering errors are swallowed.
        /// </summary>
        public bool SuppressExceptions { get { return mSuppressExceptions; } set { mSuppressExceptions = value; } }
        public ChartAreaCollection ChartAreas { get { return mChartAreas; } }
        public SeriesCollection Series { get { return mSeries; } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (mChartAreas.Count == 0)
            {
                return;
            }
            List<DataPoint> points = mSeries.SelectMany(s => s.Points).ToList();
            Axis axisX = mChartAreas[0].AxisX;
            Axis axisY = mChartAreas[0].AxisY;
            double xMin = Limit(axisX.Minimum, points.Select(p => p.XValue), true);
            double xMax = Limit(axisX.Maximum, points.Select(p => p.XValue), false);
            double yMin = Limit(axisY.Minimum, points.Select(p => p.YValues[0]), true);
            double yMax = Limit(axisY.Maximum, points.Select(p => p.YValues[0]), false);
            if (xMax <= xMin)
            {
                xMax = xMin + 1;
            }
            if (yMax <= yMin)
            {
                yMax = yMin + 1;
            }

            Rectangle plot = new Rectangle(70, 10, Math.Max(ClientSize.Width - 90, 1), Math.Max(ClientSize.Height - 40, 1));
            e.Graphics.DrawRectangle(Pens.Black, plot);
            e.Graphics.DrawString(yMax.ToString("G5"), Font, Brushes.Black, 2, plot.Top);
            e.Graphics.DrawString(yMin.ToString("G5"), Font, Brushes.Black, 2, plot.Bottom - Font.Height);
            e.Graphics.DrawString(xMin.ToString("G5"), Font, Brushes.Black, plot.Left, plot.Bottom + 4);
            string xMaxText = xMax.ToString("G5");
            e.Graphics.DrawString(xMaxText, Font, Brushes.Black, plot.Right - e.Graphics.MeasureString(xMaxText, Font).Width, plot.Bottom + 4);
            e.Graphics.SetClip(plot);
            foreach (Series series in mSeries)
            {
                PointF[] line = series.Points.Select(p => new PointF(
                    (float)(plot.Left + (p.XValue - xMin) / (xMax - xMin) * plot.Width),
                    (float)(plot.Bottom - (p.YValues[0] - yMin) / (yMax - yMin) * plot.Height))).ToArray();
                if (line.Length > 1)
                {
                    e.Graphics.DrawLines(Pens.SteelBlue, line);
                }
            }
        }

        /// <summary>
        /// An unset axis spans exactly the data's minimum and maximum, or 0 to 1 with no points,
        /// whereas the real chart rounds automatic limits to interval steps.
        /// </summary>
        private static double Limit(double aSet, IEnumerable<double> aValues, bool aMinimum)
        {
            if (!double.IsNaN(aSet))
            {
                return aSet;
            }
            if (!aValues.Any())
            {
                return aMinimum ? 0 : 1;
            }
            return aMinimum ? aValues.Min() : aValues.Max();
        }
    }

    public class ChartNamedElement
    {
        private string mName = "";
        internal Chart mChart;

        public string Name { get { return mName; } set { mName = value; } }

        internal void Invalidate()
        {
            if (mChart != null)
            {
                mChart.Invalidate();
            }
        }
    }

    public class ChartNamedElementCollection<T> : Collection<T> where T : ChartNamedElement
    {
        private readonly Chart mChart;

        internal ChartNamedElementCollection(Chart aChart)
        {
            mChart = aChart;
        }

        /// <summary>
        /// Names are not checked here, while the real collection throws ArgumentException on a
        /// duplicate name.
        /// </summary>
        protected override void InsertItem(int index, T item)
        {
            item.mChart = mChart;
            base.InsertItem(index, item);
            mChart.Invalidate();
        }
    }

    public class ChartArea : ChartNamedElement
    {
        private readonly Axis mAxisX;
        private readonly Axis mAxisY;

        public ChartArea()
        {
            mAxisX = new Axis(this);
            mAxisY = new Axis(this);
        }

        public Axis AxisX { get { return mAxisX; } }
        public Axis AxisY { get { return mAxisY; } }
    }

    public class Axis
    {
        private readonly ChartArea mArea;
        private double mMinimum = double.NaN;
        private double mMaximum = double.NaN;

        internal Axis(ChartArea aArea)
        {
            mArea = aArea;
        }

        /// <summary>NaN until set: the axis then spans the data.</summary>
        public double Minimum { get { return mMinimum; } set { mMinimum = value; mArea.Invalidate(); } }
        public double Maximum { get { return mMaximum; } set { mMaximum = value; mArea.Invalidate(); } }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart aChart) : base(aChart)
        {
        }
    }

    public class Series : ChartNamedElement
    {
        private string mChartArea = "";
        private readonly DataPointCollection mPoints;

        public Series()
        {
            mPoints = new DataPointCollection(this);
        }

        /// <summary>
        /// The name is stored but never read, so every series is drawn against the first chart
        /// area, whereas the real chart places a series in the area of that name.
        /// </summary>
        public string ChartArea { get { return mChartArea; } set { mChartArea = value; } }
        public DataPointCollection Points { get { return mPoints; } }
    }

    public class SeriesCollection : ChartNamedElementCollection<Series>
    {
        internal SeriesCollection(Chart aChart) : base(aChart)
        {
        }
    }

    public class DataPoint
    {
        private readonly double mXValue;
        private readonly double[] mYValues;

        public DataPoint(double xValue, double yValue)
        {
            mXValue = xValue;
            mYValues = new double[] { yValue };
        }

        public double XValue { get { return mXValue; } }
        public double[] YValues { get { return mYValues; } }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series mSeries;

        internal DataPointCollection(Series aSeries)
        {
            mSeries = aSeries;
        }

        /// <summary>Replaces the points by pairs of the x values and the first y values.</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            Clear();
            IEnumerator y = yValues[0].GetEnumerator();
            foreach (object x in xValue)
            {
                if (!y.MoveNext())
                {
                    break;
                }
                Add(new DataPoint(Convert.ToDouble(x), Convert.ToDouble(y.Current)));
            }
            mSeries.Invalidate();
        }
    }
}
