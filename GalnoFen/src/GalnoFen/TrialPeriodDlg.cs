/*
 * Dialog that shows how many trial days remain and offers ways forward. SetDaysLeft sets the
 * message and, at zero or fewer days, disables continuing the trial. Continue, Activate and Exit
 * close the dialog through their DialogResult values (Ignore, OK and Cancel) so the caller can
 * branch on the result. Purchase and More Information open web pages and leave the dialog open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GalnoFen 
{
  public class TrialPeriodDlg : Form
  {
    int m_nDaysLeft;

    private System.Windows.Forms.Label labelTop;
    private System.Windows.Forms.Button buttonRunTrial;
    private System.Windows.Forms.Button buttonActivate;
    private System.Windows.Forms.Button buttonPurchase;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonMoreInfo;

    private System.ComponentModel.IContainer components = null;

    public TrialPeriodDlg()
    {
      InitializeComponent();
      Text = "Jalvaro® Player Trial Period";
    }

    /// <summary>
    /// Call before showing the dialog so the label replaces the designer's placeholder text. It
    /// uses singular wording for exactly one day.
    /// </summary>
    public void SetDaysLeft(int nDays)
    {
      m_nDaysLeft = nDays;

      if (m_nDaysLeft > 0)
      {
        labelTop.Text = (m_nDaysLeft == 1) ? "You have one day remaining in your trial period." :
          "You have " + m_nDaysLeft.ToString() + " days remaining in your trial period.";
      }
      else
      {
        labelTop.Text = "Your trial period has expired.";
        buttonRunTrial.Enabled = false;
      }
    }

    private void buttonPurchase_Click(object sender, EventArgs e)
    {
      // Opens the page with the shell's default handler, and any failure to start it is ignored.
      try
      {
        System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.musicstore.example/buy");
        System.Diagnostics.Process.Start(sInfo);
      }
      catch { ; }
    }

    private void buttonMoreInfo_Click(object sender, EventArgs e)
    {
      try
      {
        System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("http://www.musicstore.example/info");
        System.Diagnostics.Process.Start(sInfo);
      }
      catch { ; }

    }
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

        #region Windows Form Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrialPeriodDlg));
            this.labelTop = new System.Windows.Forms.Label();
            this.buttonRunTrial = new System.Windows.Forms.Button();
            this.buttonActivate = new System.Windows.Forms.Button();
            this.buttonPurchase = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonMoreInfo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Font = new System.Drawing.Font("Arial", 9.75F);
            this.labelTop.Location = new System.Drawing.Point(26, 30);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(281, 16);
            this.labelTop.TabIndex = 2;
            this.labelTop.Text = "You have 24 days remaining in your trial period.";
            // 
            // buttonRunTrial
            // 
            this.buttonRunTrial.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.buttonRunTrial.Location = new System.Drawing.Point(29, 73);
            this.buttonRunTrial.Name = "buttonRunTrial";
            this.buttonRunTrial.Size = new System.Drawing.Size(350, 25);
            this.buttonRunTrial.TabIndex = 3;
            this.buttonRunTrial.Text = "Continue in Trial Mode";
            this.buttonRunTrial.UseVisualStyleBackColor = true;
            // 
            // buttonActivate
            // 
            this.buttonActivate.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonActivate.Location = new System.Drawing.Point(29, 111);
            this.buttonActivate.Name = "buttonActivate";
            this.buttonActivate.Size = new System.Drawing.Size(350, 25);
            this.buttonActivate.TabIndex = 4;
            this.buttonActivate.Text = "Activate Using an Existing Software Serial Number";
            this.buttonActivate.UseVisualStyleBackColor = true;
            // 
            // buttonPurchase
            // 
            this.buttonPurchase.Location = new System.Drawing.Point(29, 187);
            this.buttonPurchase.Name = "buttonPurchase";
            this.buttonPurchase.Size = new System.Drawing.Size(350, 25);
            this.buttonPurchase.TabIndex = 5;
            this.buttonPurchase.Text = "Purchase Software Online";
            this.buttonPurchase.UseVisualStyleBackColor = true;
            this.buttonPurchase.Click += new System.EventHandler(this.buttonPurchase_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(304, 237);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Exit";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonMoreInfo
            // 
            this.buttonMoreInfo.Location = new System.Drawing.Point(29, 149);
            this.buttonMoreInfo.Name = "buttonMoreInfo";
            this.buttonMoreInfo.Size = new System.Drawing.Size(350, 25);
            this.buttonMoreInfo.TabIndex = 7;
            this.buttonMoreInfo.Text = "Get More Information About Full Version";
            this.buttonMoreInfo.UseVisualStyleBackColor = true;
            this.buttonMoreInfo.Click += new System.EventHandler(this.buttonMoreInfo_Click);
            // 
            // TrialPeriodDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(409, 282);
            this.Controls.Add(this.buttonMoreInfo);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonPurchase);
            this.Controls.Add(this.buttonActivate);
            this.Controls.Add(this.buttonRunTrial);
            this.Controls.Add(this.labelTop);
            this.Font = new System.Drawing.Font("Arial", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrialPeriodDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Jalvaro Player Trial Period";
            this.ResumeLayout(false);
            this.PerformLayout();

    }
        #endregion
  }
}
