/*
 * Sets the UI culture from the first command-line argument, or switches a ja-JP default to neutral
 * Japanese, then runs the start form only if a mutex named after the product can be taken at once;
 * otherwise it shows a start error and exits.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace SuperMultiMode
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			if (args.Length > 0) {
				// Command line parameters

				// Set the display of language.
				Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(args[0], false);
			} else {
				// Set the display of language.
				String strDisplayLanguage = Thread.CurrentThread.CurrentUICulture.Name;
				if (strDisplayLanguage.CompareTo("ja-JP") == 0) {
					Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ja", false);
				}
			}

			// Start the forms.
			var Mu_Start = new Mutex(false, Application.ProductName);
			// A zero timeout makes this a non-blocking check, so false means another holder of the
			// same-named mutex already exists.
			if (Mu_Start.WaitOne(0, false) == true) {
				System.Windows.Forms.Application.EnableVisualStyles();
				System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
				Application.Run(new SuperMultiStartForm());
				Mu_Start.ReleaseMutex();
			} else {
				MessageBox.Show(
					Properties.Resources.ids_StartError,
					Properties.Resources.ids_AplTitle,
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1
				);
				return;
			}
		}
	}
}
