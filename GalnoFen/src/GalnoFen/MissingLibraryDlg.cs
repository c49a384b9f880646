/*
 * A fixed dialog, coloured by the main window's scheme, that offers Options (OK) or Cancel when
 * the song library holds no songs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Told when the song library is empty. OK means the user wants to choose a library folder
	/// in Options.
	/// </summary>
	public class MissingLibraryDlg : System.Windows.Forms.Form
	{
		/// <summary>
		/// Protected, like buttonCancel, so a subclass can reword it.
		/// </summary>
		protected System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Button buttonOK;
		protected System.Windows.Forms.Button buttonCancel;

		public MissingLibraryDlg()
		{
			InitializeComponent();
			HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Location = new System.Drawing.Point(12, 12);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(396, 60);
			this.labelMessage.Text = "No songs were found in the song library folder.\r\n\r\nChoose the folder that holds your songs in Options?";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(252, 84);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 25);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "Options...";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(333, 84);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 25);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// MissingLibraryDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(420, 121);
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MissingLibraryDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "No Songs";
			this.ResumeLayout(false);
		}
	}
}
