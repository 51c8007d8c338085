/*
 * Opens a visible browser window on a given URL. openBrowser first creates the browser object
 * directly and, if that throws, falls back to the browser exposed by a MediumIL instance, which
 * stays in the ie field. It then shows the window, waits about half a second while pumping
 * messages, and navigates with every optional argument left as Missing. Only the directly created
 * object has its COM reference released afterwards.
 */
namespace alleTia
{
	using SyvoFen.Net;
	using System;
	using System.Threading;
	using SHDocVw;

	public class InternetExplorer : IDisposable
	{
		private MediumIL ie;
		private SHDocVw.InternetExplorer browser;
		private bool legacy;

		/// <summary>
		/// ブラウザを開く
		/// </summary>
		/// <param name="url">開きたいURL</param>
		public void openBrowser(string url)
		{
			try
			{
				//ブラウザ起動
				browser = new SHDocVw.InternetExplorerClass();
				legacy = true;
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				ie = new MediumIL();
				browser = ie.IE;
				legacy = false;
			}

			browser.Visible = true;

			wait(500);

			Object flags = System.Reflection.Missing.Value;
			Object targetFrame = System.Reflection.Missing.Value;
			Object postData = System.Reflection.Missing.Value;
			Object headers = System.Reflection.Missing.Value;
			//ページへ移動
			browser.Navigate(url, ref flags, ref targetFrame, ref postData, ref headers);

			try
			{
				if (legacy)
				{
					try
					{
						// Runs only when legacy is true, so a browser taken from MediumIL is never
						// released here; browser is cleared even if the release throws.
						System.Runtime.InteropServices.Marshal.ReleaseComObject(browser);
					}
					finally
					{
						browser = null;
					}
				}
			}
			catch
			{
			}
		}
		private void wait(int milliseconds)
		{
			// Rounds up to whole 50 ms steps, so 500 gives 10 steps and 120 gives 3; DoEvents
			// keeps the UI responsive between sleeps.
			int times = (int)Math.Ceiling(milliseconds / 50d);
			for (int i = 0; i < times; ++i)
			{
				System.Threading.Thread.Sleep(50);
				System.Windows.Forms.Application.DoEvents();
			}
		}

		public void Dispose()
		{
		}
	}
}
