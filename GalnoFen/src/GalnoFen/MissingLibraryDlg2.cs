using System;

namespace GalnoFen
{
	/// <summary>
	/// Told when the song library folder is missing or cannot be read. Cancel ends the program;
	/// any other answer opens Options to choose another folder.
	/// </summary>
	public class MissingLibraryDlg2 : MissingLibraryDlg
	{
		public MissingLibraryDlg2()
		{
			this.labelMessage.Text = "The song library folder is missing or cannot be read.\r\n\r\nChoose the folder that holds your songs in Options, or Exit to quit.";
			this.buttonCancel.Text = "Exit";
			this.Name = "MissingLibraryDlg2";
			this.Text = "Missing Song Library";
		}
	}
}
