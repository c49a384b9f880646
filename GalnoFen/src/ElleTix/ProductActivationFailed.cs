/*
 * A dialog that shows an activation error message. OK and Retry close it through their
 * DialogResult values, and a third button opens the support link shown on that button. The caller
 * sets ErrorMessage before showing the dialog, because the text is copied into the box only when
 * the form loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalnoFen
{
	public class ProductActivationFailed : Form
	{
		private System.ComponentModel.IContainer components;

		
		//
		// Member Variables
		//
		
		//
		// Control Variables
		//
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.TextBox textBoxErrorMessage;
		private string m_strErrorMessage = string.Empty;
		private System.Windows.Forms.Button buttonRetry;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button buttonMoreInfo;
		
		public string ErrorMessage
		{
			set
			{
				// The value is shown only when Load runs, so setting it after the dialog is
				// visible has no visible effect.
				m_strErrorMessage = value;
			}
		}

		public ProductActivationFailed()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductActivationFailed));
			this.label1 = new System.Windows.Forms.Label();
			this.buttonNext = new System.Windows.Forms.Button();
			this.textBoxErrorMessage = new System.Windows.Forms.TextBox();
			this.buttonRetry = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.buttonMoreInfo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(22, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(201, 18);
			this.label1.TabIndex = 2;
			this.label1.Text = "Jalvaro Studio Activation FAILED!";
			// 
			// buttonNext
			// 
			this.buttonNext.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonNext.Location = new System.Drawing.Point(355, 215);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(80, 27);
			this.buttonNext.TabIndex = 4;
			this.buttonNext.Text = "OK";
			this.buttonNext.UseVisualStyleBackColor = true;
			// 
			// textBoxErrorMessage
			// 
			this.textBoxErrorMessage.Location = new System.Drawing.Point(25, 51);
			this.textBoxErrorMessage.Multiline = true;
			this.textBoxErrorMessage.Name = "textBoxErrorMessage";
			this.textBoxErrorMessage.Size = new System.Drawing.Size(410, 70);
			this.textBoxErrorMessage.TabIndex = 5;
			// 
			// buttonRetry
			// 
			this.buttonRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.buttonRetry.Location = new System.Drawing.Point(276, 215);
			this.buttonRetry.Name = "buttonRetry";
			this.buttonRetry.Size = new System.Drawing.Size(80, 27);
			this.buttonRetry.TabIndex = 6;
			this.buttonRetry.Text = "Retry";
			this.buttonRetry.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(25, 143);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(235, 18);
			this.label2.TabIndex = 12;
			this.label2.Text = "For more information about this error:";
			// 
			// buttonMoreInfo
			// 
			this.buttonMoreInfo.Location = new System.Drawing.Point(25, 162);
			this.buttonMoreInfo.Name = "buttonMoreInfo";
			this.buttonMoreInfo.Size = new System.Drawing.Size(410, 27);
			this.buttonMoreInfo.TabIndex = 11;
			this.buttonMoreInfo.Text = "http://vendor-support.example/support/technical-faq/";
			this.buttonMoreInfo.UseVisualStyleBackColor = true;
			this.buttonMoreInfo.Click += new System.EventHandler(this.buttonMoreInfo_Click);
			// 
			// ProductActivationFailed
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(459, 254);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.buttonMoreInfo);
			this.Controls.Add(this.buttonRetry);
			this.Controls.Add(this.textBoxErrorMessage);
			this.Controls.Add(this.buttonNext);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProductActivationFailed";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Jalvaro® Studio Software Activation";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ProductActivationFailed_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void ProductActivationFailed_Load(object sender, System.EventArgs e)
		{
			// Runs once, when the form first loads.
			textBoxErrorMessage.Text = m_strErrorMessage;
		}

		private void buttonMoreInfo_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Starting a process with a link hands it to the shell's default handler; any
				// failure to launch is ignored.
				System.Diagnostics.ProcessStartInfo pi = new System.Diagnostics.ProcessStartInfo("http://vendor-support.example/support/technical-faq/");
				System.Diagnostics.Process.Start(pi);
			}
			catch {}
		}

	}
}
