namespace DataViewer
{
	partial class Graph
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.chartCurrent = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.xAxisMinimumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuXAxisMin = new System.Windows.Forms.ToolStripComboBox();
			this.xAxisMaximumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuXAxisMax = new System.Windows.Forms.ToolStripComboBox();
			this.yAxisMinimumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuYAxisMin = new System.Windows.Forms.ToolStripComboBox();
			this.yAxisMaximumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuYAxisMax = new System.Windows.Forms.ToolStripComboBox();
			this.mnuUpdateAutomatically = new System.Windows.Forms.ToolStripMenuItem();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			((System.ComponentModel.ISupportInitialize)(this.chartCurrent)).BeginInit();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chartCurrent
			// 
			chartArea1.Name = "ChartArea1";
			this.chartCurrent.ChartAreas.Add(chartArea1);
			this.chartCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartCurrent.Enabled = false;
			this.chartCurrent.Location = new System.Drawing.Point(0, 29);
			this.chartCurrent.Name = "chartCurrent";
			series1.ChartArea = "ChartArea1";
			series1.Name = "Series1";
			this.chartCurrent.Series.Add(series1);
			this.chartCurrent.Size = new System.Drawing.Size(791, 502);
			this.chartCurrent.TabIndex = 2;
			this.chartCurrent.Text = "chart1";
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(791, 29);
			this.menuStrip1.TabIndex = 3;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xAxisMinimumToolStripMenuItem,
            this.xAxisMaximumToolStripMenuItem,
            this.yAxisMinimumToolStripMenuItem,
            this.yAxisMaximumToolStripMenuItem,
            this.mnuUpdateAutomatically});
			this.optionsToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 12F);
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(77, 25);
			this.optionsToolStripMenuItem.Text = "Options";
			// 
			// xAxisMinimumToolStripMenuItem
			// 
			this.xAxisMinimumToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuXAxisMin});
			this.xAxisMinimumToolStripMenuItem.Name = "xAxisMinimumToolStripMenuItem";
			this.xAxisMinimumToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
			this.xAxisMinimumToolStripMenuItem.Text = "X Axis Minimum";
			// 
			// mnuXAxisMin
			// 
			this.mnuXAxisMin.Name = "mnuXAxisMin";
			this.mnuXAxisMin.Size = new System.Drawing.Size(121, 23);
			this.mnuXAxisMin.TextChanged += new System.EventHandler(this.mnuAxis_TextChanged);
			// 
			// xAxisMaximumToolStripMenuItem
			// 
			this.xAxisMaximumToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuXAxisMax});
			this.xAxisMaximumToolStripMenuItem.Name = "xAxisMaximumToolStripMenuItem";
			this.xAxisMaximumToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
			this.xAxisMaximumToolStripMenuItem.Text = "X Axis Maximum";
			// 
			// mnuXAxisMax
			// 
			this.mnuXAxisMax.Name = "mnuXAxisMax";
			this.mnuXAxisMax.Size = new System.Drawing.Size(121, 23);
			this.mnuXAxisMax.TextChanged += new System.EventHandler(this.mnuAxis_TextChanged);
			// 
			// yAxisMinimumToolStripMenuItem
			// 
			this.yAxisMinimumToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuYAxisMin});
			this.yAxisMinimumToolStripMenuItem.Name = "yAxisMinimumToolStripMenuItem";
			this.yAxisMinimumToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
			this.yAxisMinimumToolStripMenuItem.Text = "Y Axis Minimum";
			// 
			// mnuYAxisMin
			// 
			this.mnuYAxisMin.Name = "mnuYAxisMin";
			this.mnuYAxisMin.Size = new System.Drawing.Size(121, 23);
			this.mnuYAxisMin.TextChanged += new System.EventHandler(this.mnuAxis_TextChanged);
			// 
			// yAxisMaximumToolStripMenuItem
			// 
			this.yAxisMaximumToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuYAxisMax});
			this.yAxisMaximumToolStripMenuItem.Name = "yAxisMaximumToolStripMenuItem";
			this.yAxisMaximumToolStripMenuItem.Size = new System.Drawing.Size(229, 26);
			this.yAxisMaximumToolStripMenuItem.Text = "Y Axis Maximum";
			// 
			// mnuYAxisMax
			// 
			this.mnuYAxisMax.Name = "mnuYAxisMax";
			this.mnuYAxisMax.Size = new System.Drawing.Size(121, 23);
			this.mnuYAxisMax.TextChanged += new System.EventHandler(this.mnuAxis_TextChanged);
			// 
			// mnuUpdateAutomatically
			// 
			this.mnuUpdateAutomatically.CheckOnClick = true;
			this.mnuUpdateAutomatically.Name = "mnuUpdateAutomatically";
			this.mnuUpdateAutomatically.Size = new System.Drawing.Size(229, 26);
			this.mnuUpdateAutomatically.Text = "Update Automatically";
			this.mnuUpdateAutomatically.Click += new System.EventHandler(this.mnuUpdateAutomatically_Click);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// Graph
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(791, 531);
			this.Controls.Add(this.chartCurrent);
			this.Controls.Add(this.menuStrip1);
			this.Name = "Graph";
			this.ShowIcon = false;
			this.Text = "Graph";
			((System.ComponentModel.ISupportInitialize)(this.chartCurrent)).EndInit();
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
		public System.Windows.Forms.DataVisualization.Charting.Chart chartCurrent;
		private System.Windows.Forms.ToolStripMenuItem xAxisMinimumToolStripMenuItem;
		public System.Windows.Forms.ToolStripComboBox mnuXAxisMin;
		private System.Windows.Forms.ToolStripMenuItem xAxisMaximumToolStripMenuItem;
		public System.Windows.Forms.ToolStripComboBox mnuXAxisMax;
		private System.Windows.Forms.ToolStripMenuItem yAxisMinimumToolStripMenuItem;
		public System.Windows.Forms.ToolStripComboBox mnuYAxisMin;
		private System.Windows.Forms.ToolStripMenuItem yAxisMaximumToolStripMenuItem;
		public System.Windows.Forms.ToolStripComboBox mnuYAxisMax;
		private System.Windows.Forms.Timer timer1;
		public System.Windows.Forms.ToolStripMenuItem mnuUpdateAutomatically;
	}
}
