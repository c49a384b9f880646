/*
 * Shows a centred "please wait" panel with no control box and no taskbar entry, so the user cannot
 * close it and the code that shows it must.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Shown while online activation runs; closed by the caller when it returns.
	/// </summary>
	public class ProductActivationWaiting : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelMessage;

		public ProductActivationWaiting()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelMessage = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Text = "Activating, please wait...";
			this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ProductActivationWaiting
			// 
			this.ClientSize = new System.Drawing.Size(280, 70);
			this.ControlBox = false;
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProductActivationWaiting";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Product Activation";
			this.ResumeLayout(false);
		}
	}
}
