/*
 * A dialog that asks for a serial number and whether activation is automatic or manual. Clicking
 * Next copies both choices into fields, sets DialogResult to OK and closes the dialog. The caller
 * reads Manual and SerialNumber afterwards; if the dialog is closed another way, they keep their
 * defaults of false and empty.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalnoFen
{
	public class ProductActivation : Form
	{
		private System.ComponentModel.IContainer components;

		//
		// Member Variables
		//
		private bool m_bManual = false;
		private string m_strSerialNumber = string.Empty;
		
		//
		// Control Variables
		//
		private System.Windows.Forms.Button buttonNext;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxSerialNumber;
		private System.Windows.Forms.RadioButton radioButtonAutomatic;
		private System.Windows.Forms.RadioButton radioButtonManual;
		private System.Windows.Forms.Label label2;
		
		public bool Manual
		{
			get
			{
				return m_bManual;
			}
		}
		
		public string SerialNumber
		{
			get
			{
				return m_strSerialNumber;
			}
		}
	
		public ProductActivation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void buttonNext_Click(object sender, System.EventArgs e)
		{
			m_bManual = this.radioButtonManual.Checked;
			// The text is taken exactly as typed, with no format check.
			m_strSerialNumber = this.textBoxSerialNumber.Text;
			DialogResult = DialogResult.OK;
			Close();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductActivation));
			this.buttonNext = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
			this.radioButtonAutomatic = new System.Windows.Forms.RadioButton();
			this.radioButtonManual = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonNext
			// 
			this.buttonNext.Location = new System.Drawing.Point(25, 174);
			this.buttonNext.Name = "buttonNext";
			this.buttonNext.Size = new System.Drawing.Size(80, 27);
			this.buttonNext.TabIndex = 0;
			this.buttonNext.Text = "Next...";
			this.buttonNext.UseVisualStyleBackColor = true;
			this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(22, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(366, 18);
			this.label1.TabIndex = 1;
			this.label1.Text = "Please enter your Jalvaro Studio software serial number here:";
			// 
			// textBoxSerialNumber
			// 
			this.textBoxSerialNumber.Location = new System.Drawing.Point(25, 47);
			this.textBoxSerialNumber.Name = "textBoxSerialNumber";
			this.textBoxSerialNumber.Size = new System.Drawing.Size(356, 23);
			this.textBoxSerialNumber.TabIndex = 2;
			// 
			// radioButtonAutomatic
			// 
			this.radioButtonAutomatic.AutoSize = true;
			this.radioButtonAutomatic.Checked = true;
			this.radioButtonAutomatic.Location = new System.Drawing.Point(25, 108);
			this.radioButtonAutomatic.Name = "radioButtonAutomatic";
			this.radioButtonAutomatic.Size = new System.Drawing.Size(412, 22);
			this.radioButtonAutomatic.TabIndex = 3;
			this.radioButtonAutomatic.TabStop = true;
			this.radioButtonAutomatic.Text = "Automatic Activation (this computer is connected to the internet)";
			this.radioButtonAutomatic.UseVisualStyleBackColor = true;
			// 
			// radioButtonManual
			// 
			this.radioButtonManual.AutoSize = true;
			this.radioButtonManual.Location = new System.Drawing.Point(25, 132);
			this.radioButtonManual.Name = "radioButtonManual";
			this.radioButtonManual.Size = new System.Drawing.Size(406, 22);
			this.radioButtonManual.TabIndex = 4;
			this.radioButtonManual.Text = "Manual Activation (using another computer with internet access)";
			this.radioButtonManual.UseVisualStyleBackColor = true;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.label2.Location = new System.Drawing.Point(22, 73);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(241, 18);
			this.label2.TabIndex = 5;
			this.label2.Text = "(BZSTUDIO-XXXX-XXXX-XXXX-XXXX-XXXX)";
			// 
			// ProductActivation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(459, 214);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.radioButtonManual);
			this.Controls.Add(this.radioButtonAutomatic);
			this.Controls.Add(this.textBoxSerialNumber);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.buttonNext);
			this.Font = new System.Drawing.Font("Trebuchet MS", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProductActivation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Jalvaro® Studio Software Activation";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
