using System;
using System.Windows.Forms;

namespace DataViewer
{
	public partial class Graph : Form
	{
		public Graph()
		{
			InitializeComponent();
			chartCurrent.SuppressExceptions = true;
		}

		public bool IgnoreAxisChange = false;
		private void mnuAxis_TextChanged(object sender, EventArgs e)
		{
			try
			{
				if (!IgnoreAxisChange)
				{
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
			}
		}

		private void mnuUpdateAutomatically_Click(object sender, EventArgs e)
		{

		}
	}
}
