/*
 * Converts a recording to MP3 by running lame.exe from the program's own folder on a background
 * thread, while a modal saving window is shown. EncodeToMP3 stores the paths in static fields, and
 * the worker copies them before it starts a hidden lame process and waits for it. Any exception is
 * reported in a message box. Either way, the worker then marshals OnFinishedSaving onto the main
 * window's thread.
 */
using System.IO;
using System.Diagnostics;

namespace ElleTix
{
    class MP3Encoder
    {
        private static string s_strInput;
        private static string s_strOutput;

        /// <summary>
        /// Returns false when lame.exe is not beside the running executable.
        /// </summary>
        public static bool    HaveMP3Encoder ()
        {
	        string  strPath, strCommand;
            strPath = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            strCommand = strPath + "\\" + "lame.exe";
            return File.Exists(strCommand);
        }

        public static void    EncodeToMP3 (string strInput, string strOutput)
        {
            // ThreadStart takes no arguments, so the paths reach the worker through these fields.
            // They must stay unchanged until the worker copies them.
            s_strInput = strInput;
            s_strOutput = strOutput;

 	        System.Threading.Thread thrEncode = new System.Threading.Thread(new System.Threading.ThreadStart(EncodeThread));
	        thrEncode.Start();

	        System.Threading.Thread.Sleep(0);
            // ShowDialog blocks the caller here until the window closes, while encoding continues
            // on the worker.
            HBMainWin.s_savingRecordingWnd.ShowDialog();
        }

        public delegate void OnSavingFinishedDelegate();

        public static void    EncodeThread()
        {
            string strInput = s_strInput;
            string strOutput = s_strOutput;
            string strPath, strCommand, strArgs;

            try {
                strPath = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
                strCommand = strPath + "\\" + "lame.exe";

                // The quotes keep paths that contain spaces as single arguments.
                strCommand = "\"" + strCommand + "\"";
		        strArgs = "-h --quiet " + "\"" + strInput + "\" " + "\"" + strOutput + "\"";

                ProcessStartInfo psi = new ProcessStartInfo(strCommand, strArgs);
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                Process psExec = Process.Start(psi);
                // Only the worker thread waits here.
                psExec.WaitForExit();
            }
	        catch
	        {
		         System.Windows.Forms.MessageBox.Show("There was an error encoding the file " + 
                             Path.GetFileName(s_strOutput), "Error Saving Recording", 
                             System.Windows.Forms.MessageBoxButtons.OK,
                             System.Windows.Forms.MessageBoxIcon.Exclamation);
            }

	        OnSavingFinishedDelegate uidEncodeFinished = new OnSavingFinishedDelegate(HBMainWin.s_MainWin.OnFinishedSaving);
	        // Invoke runs the callback on the thread that owns the main window, which UI code
	        // requires. It runs after both success and error.
	        HBMainWin.s_MainWin.Invoke(uidEncodeFinished);
        }
    }
}
