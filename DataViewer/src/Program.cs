using System;
using System.Windows.Forms;

namespace DataViewer
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application: DataViewer.exe FILE shows that measurement file.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Only the first argument is used; with none, the form opens without a file.
			Application.Run(args.Length > 0 ? new Graph(args[0]) : new Graph());
		}
	}
}
