/*
 * Lets only one instance run. Main tries to take ownership of a named mutex; if another process
 * holds it, it looks up the existing window by its title, restores it if minimized and brings it
 * forward. Otherwise it shows a launch window, runs the main form, and shows any exception that
 * escapes in an error report dialog.
 */
namespace ElleTix
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Summary description for Program.
	/// </summary>
	static class Program
	{	
		/// <summary>
		/// Set by the Mutex constructor; stays false if creation throws, so this run then acts as a
		/// second instance.
		/// </summary>
		static bool		bMutexGranted = false;
		/// <summary>
		/// The static field keeps the mutex reachable while the message loop runs.
		/// </summary>
		static Mutex	appMutex;

		[DllImport("USER32.DLL" , SetLastError=true)]
		public static extern IntPtr FindWindow(string lpClassName , string lpWindowName) ;
 
		[DllImport("USER32.DLL" , SetLastError=true)]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("USER32.DLL" , SetLastError=true)]
		public static extern bool IsIconic(IntPtr hWnd);
 
		[DllImport("USER32.DLL" , SetLastError=true)]
		public static extern bool ShowWindow(IntPtr hWnd , int nCmdShow) ;
 

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			try  
			{
				appMutex = new Mutex(true, "BeamzMutex", out bMutexGranted);
			}
			catch
			{
				bMutexGranted = false;
			}

			if ( !bMutexGranted )
			{
				// try to find beamz and bring it to the forground
				IntPtr winPtr = FindWindow(null, HBMainWin.s_strAppName);

				if ( winPtr != IntPtr.Zero )
				{
					if ( IsIconic(winPtr) )
						ShowWindow(winPtr, 9);	// 9 == SW_RESTORE

					SetForegroundWindow(winPtr);
				}
			}
			else
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				try
				{
					HBMainWin.s_beamzLaunchingWnd		= new BeamzLaunching();
					HBMainWin.s_beamzLaunchingWnd.Show();
					// Update paints the launch window at once, so it is visible while the
					// HBMainWin constructor runs.
					HBMainWin.s_beamzLaunchingWnd.Update();

					HBMainWin		frmHB				= new HBMainWin();

					Application.Run(frmHB);
				}
				catch (Exception ex)
				{
					if ( ex != null )
					{
						ErrorReport errReport = new ErrorReport(ex);

						errReport.ShowDialog();
					}
					else
					{
						MessageBox.Show("Unknown Exception", "Program Aborting", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}
	}
}
