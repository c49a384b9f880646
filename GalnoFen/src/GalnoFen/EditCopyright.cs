using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Forms.Design;

namespace GalnoFen
{
	/// <summary>
	/// One-time notice that songs are copyrighted.
	/// </summary>
	public class EditCopyright : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;

		public EditCopyright()
		{
			InitializeComponent();

			// Form color scheme
			HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);
		}

		public static void CheckEditCopyright()
		{
			// Any exception from opening the key, reading or writing the value, or showing the
			// dialog is swallowed, so callers carry on either way.
			try
			{
				// create/open the key
				Microsoft.Win32.RegistryKey HKCUJalvaro =
					Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("Jalvaro");

				int nWarned = 0;
				// A missing value yields the default of 0, so the first run shows the notice.
				nWarned = (int) HKCUJalvaro.GetValue("EditCopyrightWarned", nWarned);
				if (nWarned == 0)
				{
					EditCopyright ecEditCopyright = new EditCopyright();
					ecEditCopyright.ShowDialog();
					// The flag is written only after the dialog closes, so a failure before that
					// point leaves it unset.
					HKCUJalvaro.SetValue("EditCopyrightWarned", 1, Microsoft.Win32.RegistryValueKind.DWord);
				}
			}
			catch
			{ }
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCopyright));
			this.label3 = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(47, 71);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(0, 18);
			this.label3.TabIndex = 16;
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(353, 173);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 25);
			this.buttonClose.TabIndex = 12;
			this.buttonClose.Text = "OK";
			this.buttonClose.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(20, 117);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(304, 18);
			this.label4.TabIndex = 19;
			this.label4.Text = "Thank you.  This message will not reappear again.";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(20, 58);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(398, 47);
			this.label2.TabIndex = 18;
			this.label2.Text = "Please be aware that you are not allowed to sell or redistribute for commercial " +
				"purposes any copy of a copyrighted Jalvaro song.";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(20, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(183, 18);
			this.label1.TabIndex = 17;
			this.label1.Text = "Jalvaro songs are copyrighted!";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// EditCopyright
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(440, 210);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.buttonClose);
			this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditCopyright";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Copyright Notification";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
