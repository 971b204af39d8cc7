/*
 * Plots the spectrum of a measurement file, absorbance against wavelength, and lets the user set
 * fixed axis bounds through four menu text boxes. UpdateGraph reloads the file and rebinds the
 * chart, both on construction and, while automatic updating is checked, on each timer tick. The
 * IgnoreAxisChange flag mutes the axis handler while code fills those boxes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DeviceDataLibrary;

namespace DataViewer
{
	public partial class Graph : Form
	{
		public Graph()
		{
			InitializeComponent();
			// Axis bounds come straight from user-typed text, so non-critical chart exceptions are
			// suppressed.
			chartCurrent.SuppressExceptions = true;
		}

		private string mFilename = null;

		/// <summary>
		/// Shows the measurement file's spectrum, with its range in the axis boxes.
		/// </summary>
		public Graph(string aFilename) : this()
		{
			mFilename = aFilename;
			Measurement m = UpdateGraph();
			if (m != null && m.AbsorbanceSpectra.Length > 0)
			{
				// Without this, each of the four assignments would re-run the axis handler against
				// boxes that are still partly filled.
				IgnoreAxisChange = true;
				mnuXAxisMin.Text = m.InterpolatedWavelengths.Min().ToString();
				mnuXAxisMax.Text = m.InterpolatedWavelengths.Max().ToString();
				mnuYAxisMin.Text = m.AbsorbanceSpectra.Min().ToString();
				mnuYAxisMax.Text = m.AbsorbanceSpectra.Max().ToString();
				IgnoreAxisChange = false;
			}
		}

		/// <summary>
		/// Loads the file and draws its absorbance spectrum; a file that doesn't load leaves the chart as it is.
		/// </summary>
		private Measurement UpdateGraph()
		{
			Measurement m = MeasurementDataUtils.LoadMeasurement(mFilename);
			if (m != null)
			{
				chartCurrent.Series[0].Points.DataBindXY(m.InterpolatedWavelengths, m.AbsorbanceSpectra);
			}
			return m;
		}

		public bool IgnoreAxisChange = false;
		private void mnuAxis_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!IgnoreAxisChange)
				{
					// Any change re-reads all four boxes in this order; if one fails to parse, the
					// bounds set before it stay. For example, valid Y boxes with X min "abc" apply
					// Y only.
					chartCurrent.ChartAreas[0].AxisY.Minimum = double.Parse(mnuYAxisMin.Text);
					chartCurrent.ChartAreas[0].AxisY.Maximum = double.Parse(mnuYAxisMax.Text);
					chartCurrent.ChartAreas[0].AxisX.Minimum = double.Parse(mnuXAxisMin.Text);
					chartCurrent.ChartAreas[0].AxisX.Maximum = double.Parse(mnuXAxisMax.Text);
				}
			}
			catch { }
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			if (mnuUpdateAutomatically.Checked)
			{
				// The returned measurement is ignored here, so the axis boxes keep whatever the
				// user set.
				UpdateGraph();
			}
		}

		private void mnuUpdateAutomatically_Click(object sender, EventArgs e)
		{
			timer1.Enabled = mnuUpdateAutomatically.Checked;
		}
	}
}
