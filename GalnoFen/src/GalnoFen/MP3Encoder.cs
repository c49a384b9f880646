/*
 * Converts a recording to MP3 by running WaveUtils.exe from the application folder on a worker
 * thread, while a modal saving window blocks the caller. The input and output paths reach the
 * thread through static fields, which it copies on entry. When the tool exits or fails, the thread
 * calls OnFinishedSaving on the main window's thread through Invoke.
 */
using System.Threading;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;


namespace GalnoFen
{
	class MP3Encoder
	{
		static string	s_strInput;
		static string	s_strOutput;

		public delegate void	OnSavingFinishedDelegate();

		public static bool		HaveMP3Encoder()
		{
			string mainAppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			string toolPath = mainAppPath + @"\WaveUtils.exe";

			return File.Exists(toolPath);
		}

		public static void	EncodeToMP3(string strInput, string strOutput)
		{
			s_strInput = strInput;
			s_strOutput = strOutput;
			Thread t = new Thread(new ThreadStart(EncodeThread));
			t.Start();
			Thread.Sleep(0);
			// ShowDialog blocks this caller until the saving window closes, while the worker runs
			// in parallel.
			HBMainWin.s_savingRecordingWnd.ShowDialog();
		}

		public static void		EncodeThread()
		{
			string	strInput = s_strInput;
			string 	strOutput = s_strOutput;
			string	mainAppPath;

			try
			{
				mainAppPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
				string toolPath = mainAppPath + @"\WaveUtils.exe";
				string cmd = toolPath;
				// Quoting the paths keeps any spaces inside them from splitting the arguments.
				ProcessStartInfo psi = new ProcessStartInfo(cmd, "-h --quiet " + "\"" + strInput + "\"" + " " + "\"" + strOutput + "\"");
				psi.WindowStyle = ProcessWindowStyle.Hidden;

				Process process = Process.Start(psi);
				// The exit code is not checked, so only exceptions from starting or waiting reach
				// the catch.
				process.WaitForExit();
			}
			catch {
				MessageBox.Show("There was an error encoding the file " + Path.GetFileName(s_strOutput), "Error Saving Recording", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			// Runs after both success and failure, so the main window is always notified.
			OnSavingFinishedDelegate d = new OnSavingFinishedDelegate(HBMainWin.s_MainWin.OnFinishedSaving);
			HBMainWin.s_MainWin.Invoke(d);
		}
	}
}
