using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace GalnoFen
{
	static class Program
	{
		// make these public members so everyone has easy access
		public static bool s_bTrialMode = false;
		public static bool s_bJustActivated = false;

		#region external interface

		[DllImport("USER32.DLL", SetLastError = true)]
  	public static extern IntPtr FindWindow ( string lpClassName , string lpWindowName ) ;

		[DllImport("USER32.DLL", SetLastError=true)]
		public static extern bool SetForegroundWindow (IntPtr hWnd ) ;       		
 
  	[DllImport("USER32.DLL", SetLastError = true)]
  	public static extern bool IsIconic ( IntPtr hWnd );
 
  	[DllImport("USER32.DLL", SetLastError = true)]
	public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
		#endregion


		#region local data

		static private bool bMutexGranted = false;
		static private Mutex appMutex = null;
		#endregion

		[STAThread]
		static void Main()
		{


			try
			{
				// A named mutex that is already owned means another instance is running; creation
				// failures are treated the same way.
				appMutex = new Mutex(true, "JalvaroMutex", out bMutexGranted);
			}
			catch
			{
				bMutexGranted = false;
			}


			if (!bMutexGranted)
			{
				// find existing instance of Jalvaro and show it if minimized and bring to front
				IntPtr WinHandle = FindWindow(null, HBMainWin.s_strAppName);
				if (WinHandle != IntPtr.Zero)
				{
					// Restore the window 
					if (IsIconic(WinHandle))
						ShowWindow(WinHandle, 9);

                    SetForegroundWindow( WinHandle );
                }

				// The second instance exits without running any UI of its own.
				return;
			}


			// Enabling Windows XP visual effects before any controls are created
			Application.EnableVisualStyles();

   			// Setting text rendering to GDI+ compatible
			Application.SetCompatibleTextRenderingDefault(false);
            // With result left at 0 the activation loop below never runs; a nonzero value from a
            // licence check is what opens it.
            int result = 0;

			eSellerateWrapper.eSellerate oESell = new eSellerateWrapper.eSellerate();
			System.Diagnostics.ProcessModule oModule =
				System.Diagnostics.Process.GetCurrentProcess().MainModule;
			// Serial.inf is expected in the executable's folder.
			string strFileName = System.IO.Path.GetDirectoryName( oModule.FileName ) + "\\Serial.inf";

			// this hack is needed to properly save the Serial.inf file which eSellerate uses.
			// keeping only Vista and later for now - it has not been tested on earlier platforms
			if (System.Environment.OSVersion.Version.Major > 5)
			{
				try
				{
					if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(strFileName)))
					{
						System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strFileName));
					}
				}
				catch { }
			}

			if ((result != 0) && (s_bTrialMode == false))
			{
				bool bLoopAgain = true;

				while (bLoopAgain)
				{
					// The loop repeats only when the user chooses Retry in the failure dialog.
					bLoopAgain = false;
					ProductActivation ActivationDlg = new ProductActivation();
					ProductActivationWaiting WaitingDlg = new ProductActivationWaiting();

					// Cancelling activation exits the program without starting the main window.
					if (ActivationDlg.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}

					// Let's activate if user selected manual
                    result = oESell.eSellerQuickCheck( ActivationDlg.SerialNumber );
					// Activation is attempted only once the quick serial check passes; otherwise
					// its error code goes straight to the failure dialog.
					if (result == 0)
					{
						if (!ActivationDlg.Manual)
						{
							// The waiting dialog is shown only for online activation, and Update
							// forces it to paint before the blocking call.
							WaitingDlg.Show();
							WaitingDlg.Update();
						}

						result = oESell.eSellerActivate( ActivationDlg.SerialNumber,
							ActivationDlg.Manual );

						if (!ActivationDlg.Manual)
						{
							WaitingDlg.Close();
						}
					}

					// reward or punish based on result
					switch (result)
					{
						case 0: // 0 means success
							// s_bJustActivated is set only on success, after the activation result
							// comes back.
							s_bJustActivated = true; // allow user to deactivate
							ProductActivationSucceeded SuccessDlg =
								new ProductActivationSucceeded();
							SuccessDlg.ShowDialog();
							break;

						default:
							// failed (hopefully just once)
							ProductActivationFailed FailedDlg = new ProductActivationFailed();
							FailedDlg.ErrorMessage = "Error code: " + result.ToString() +
								"\r\n" + oESell.eSellerErrorString(result);
							bLoopAgain = FailedDlg.ShowDialog() == DialogResult.Retry;
							// Any choice other than Retry ends the program.
							if (!bLoopAgain)
								return;
							break;
					}
				}
			}


			// Launch app	

			try
			{
				// Exceptions escaping the main window are shown with their stack trace instead of
				// ending the process silently.
				Application.Run (new HBMainWin ());
			}

			catch (System.Exception e)
			{
				MessageBox.Show (e.Message + "\r\n" + e.StackTrace
					
					);
			}
			
			
		}

	}
}
