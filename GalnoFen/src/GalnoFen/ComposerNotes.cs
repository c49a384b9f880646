using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace GalnoFen
{
    public class ComposerNotes : System.Windows.Forms.Form
    {
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox textBoxNotes;

		public ComposerNotes()
        {
            InitializeComponent();

			Load += new EventHandler(ComposerNotes_Load);
			this.textBoxNotes.LinkClicked += new LinkClickedEventHandler(textBoxNotes_LinkClicked);

			HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComposerNotes));
			this.textBoxNotes = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// textBoxNotes
			// 
			this.textBoxNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxNotes.Location = new System.Drawing.Point(12, 12);
			this.textBoxNotes.Name = "textBoxNotes";
			this.textBoxNotes.ReadOnly = true;
			this.textBoxNotes.Size = new System.Drawing.Size(562, 137);
			this.textBoxNotes.TabIndex = 0;
			this.textBoxNotes.Text = "";
			// 
			// ComposerNotes
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(586, 161);
			this.Controls.Add(this.textBoxNotes);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "ComposerNotes";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Song Notes";
			this.ResumeLayout(false);
		}

		private void ComposerNotes_Load(object sender, EventArgs e)
		{
			SetBounds(0, this.Bounds.Top - 50, 0, 0, BoundsSpecified.Y);
		}

		private void textBoxNotes_LinkClicked(object sender, LinkClickedEventArgs e)
		{
            ProcessStartInfo info = new ProcessStartInfo(e.LinkText);
            Process.Start(info);
		}

		public void SetNotes(string strNotes)
		{
			this.textBoxNotes.Text = strNotes;
		}
	}
}
