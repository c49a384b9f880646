using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace GalnoFen
{
    public class Keystroker : System.Windows.Forms.Form
    {
		VKCode[] m_VKCodes = new VKCode[] {
			new VKCode(0x0000, "NONE"),
			new VKCode(0x25, "Left Arrow"),
			new VKCode(0x26, "Up Arrow"),
			new VKCode(0x27, "Right Arrow"),
			new VKCode(0x28, "Down Arrow"),
			new VKCode(0x2D, "Insert"),
			new VKCode(0x2E, "Delete"),
			new VKCode(0x08, "Backspace"),
			new VKCode(0x09, "Tab"),
			new VKCode(0x10, "Shift"),
			new VKCode(0x11, "Control"),
			new VKCode(0x20, "Space"),
			new VKCode(0x21, "Page Up"),
			new VKCode(0x22, "Page Down"),
			new VKCode(0x23, "End"),
			new VKCode(0x24, "Home"),
			new VKCode(0x12, "Menu"),
			new VKCode(0x1B, "Escape"),
			new VKCode(0x30, "0"),
			new VKCode(0x31, "1"),
			new VKCode(0x32, "2"),
			new VKCode(0x33, "3"),
			new VKCode(0x34, "4"),
			new VKCode(0x35, "5"),
			new VKCode(0x36, "6"),
			new VKCode(0x37, "7"),
			new VKCode(0x38, "8"),
			new VKCode(0x39, "9"),
			new VKCode(0x41, "A"),
			new VKCode(0x42, "B"),
			new VKCode(0x43, "C"),
			new VKCode(0x44, "D"),
			new VKCode(0x45, "E"),
			new VKCode(0x46, "F"),
			new VKCode(0x47, "G"),
			new VKCode(0x48, "H"),
			new VKCode(0x49, "I"),
			new VKCode(0x4A, "J"),
			new VKCode(0x4B, "K"),
			new VKCode(0x4C, "L"),
			new VKCode(0x4D, "M"),
			new VKCode(0x4E, "N"),
			new VKCode(0x4F, "O"),
			new VKCode(0x50, "P"),
			new VKCode(0x51, "Q"),
			new VKCode(0x52, "R"),
			new VKCode(0x53, "S"),
			new VKCode(0x54, "T"),
			new VKCode(0x55, "U"),
			new VKCode(0x56, "V"),
			new VKCode(0x57, "W"),
			new VKCode(0x58, "X"),
			new VKCode(0x59, "Y"),
			new VKCode(0x5A, "Z"),
			new VKCode(0x5B, "Left Window"),
			new VKCode(0x5C, "Right Window"),
			new VKCode(0x60, "Numpad 0"),
			new VKCode(0x61, "Numpad 1"),
			new VKCode(0x62, "Numpad 2"),
			new VKCode(0x63, "Numpad 3"),
			new VKCode(0x64, "Numpad 4"),
			new VKCode(0x65, "Numpad 5"),
			new VKCode(0x66, "Numpad 6"),
			new VKCode(0x67, "Numpad 7"),
			new VKCode(0x68, "Numpad 8"),
			new VKCode(0x69, "Numpad 9"),
			new VKCode(0x6A, "Numpad Mult"),
			new VKCode(0x6B, "Numpad Add"),
			new VKCode(0x6D, "Numpad Minus"),
			new VKCode(0x6E, "Numpad Decimal"),
			new VKCode(0x6F, "Numpad Divide"),
			new VKCode(0x70, "F1"),
			new VKCode(0x71, "F2"),
			new VKCode(0x72, "F3"),
			new VKCode(0x73, "F4"),
			new VKCode(0x74, "F5"),
			new VKCode(0x75, "F6"),
			new VKCode(0x76, "F7"),
			new VKCode(0x77, "F8"),
			new VKCode(0x78, "F9"),
			new VKCode(0x79, "F10"),
			new VKCode(0x7A, "F11"),
			new VKCode(0x7B, "F12"),
			new VKCode(0x7C, "F13"),
			new VKCode(0x7D, "F14"),
			new VKCode(0x7E, "F15"),
			new VKCode(0x7F, "F16"),
			new VKCode(0x80, "F17"),
			new VKCode(0x81, "F18"),
			new VKCode(0x82, "F19"),
			new VKCode(0x83, "F20"),
			new VKCode(0x84, "F21"),
			new VKCode(0x85, "F22"),
			new VKCode(0x86, "F23"),
			new VKCode(0x87, "F24"),
			new VKCode(Keystroker.MOUSEMOVE_UP, "Move Mouse Up"),
			new VKCode(Keystroker.MOUSEMOVE_DOWN, "Move Mouse Down"),
			new VKCode(Keystroker.MOUSEMOVE_LEFT, "Move Mouse Left"),
			new VKCode(Keystroker.MOUSEMOVE_RIGHT, "Move Mouse Right"),
			new VKCode(Keystroker.MOUSECLICK_LEFT, "Left Mouse Click"),
			new VKCode(Keystroker.MOUSECLICK_RIGHT, "Right Mouse Click")
		};
		List<ComboBox> m_VKCodeComboBoxes = new List<ComboBox>();

		const uint MOUSEMOVE_UP = 0x1000;
		const uint MOUSEMOVE_DOWN = 0x1001;
		const uint MOUSEMOVE_LEFT = 0x1002;
		const uint MOUSEMOVE_RIGHT = 0x1003;
		const uint MOUSECLICK_LEFT = 0x1008;
		const uint MOUSECLICK_RIGHT = 0x1009;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ComboBox comboBoxVKCodes1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ComboBox comboBoxVKCodes2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ComboBox comboBoxVKCodes4;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.ComboBox comboBoxVKCodes3;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.ComboBox comboBoxVKCodes6;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.ComboBox comboBoxVKCodes5;

        public Keystroker()
        {
            InitializeComponent();
			HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);

			Load += new EventHandler(Keystroker_Load);

			m_VKCodeComboBoxes.Add(comboBoxVKCodes1);
			m_VKCodeComboBoxes.Add(comboBoxVKCodes2);
			m_VKCodeComboBoxes.Add(comboBoxVKCodes3);
			m_VKCodeComboBoxes.Add(comboBoxVKCodes4);
			m_VKCodeComboBoxes.Add(comboBoxVKCodes5);
			m_VKCodeComboBoxes.Add(comboBoxVKCodes6);
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Keystroker));
			this.comboBoxVKCodes1 = new System.Windows.Forms.ComboBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.comboBoxVKCodes2 = new System.Windows.Forms.ComboBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.comboBoxVKCodes4 = new System.Windows.Forms.ComboBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.comboBoxVKCodes3 = new System.Windows.Forms.ComboBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.comboBoxVKCodes6 = new System.Windows.Forms.ComboBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.comboBoxVKCodes5 = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// comboBoxVKCodes1
			// 
			this.comboBoxVKCodes1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVKCodes1.FormattingEnabled = true;
			this.comboBoxVKCodes1.Location = new System.Drawing.Point(16, 25);
			this.comboBoxVKCodes1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxVKCodes1.MaxDropDownItems = 16;
			this.comboBoxVKCodes1.Name = "comboBoxVKCodes1";
			this.comboBoxVKCodes1.Size = new System.Drawing.Size(185, 23);
			this.comboBoxVKCodes1.TabIndex = 2;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxVKCodes1);
			this.groupBox1.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(10, 10);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox1.Size = new System.Drawing.Size(220, 60);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "BEAM 1";
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(380, 232);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(80, 25);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "Save";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(299, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(80, 25);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.comboBoxVKCodes2);
			this.groupBox2.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(240, 10);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox2.Size = new System.Drawing.Size(220, 60);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "BEAM 2";
			// 
			// comboBoxVKCodes2
			// 
			this.comboBoxVKCodes2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVKCodes2.FormattingEnabled = true;
			this.comboBoxVKCodes2.Location = new System.Drawing.Point(16, 25);
			this.comboBoxVKCodes2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxVKCodes2.MaxDropDownItems = 16;
			this.comboBoxVKCodes2.Name = "comboBoxVKCodes2";
			this.comboBoxVKCodes2.Size = new System.Drawing.Size(185, 23);
			this.comboBoxVKCodes2.TabIndex = 2;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.comboBoxVKCodes4);
			this.groupBox3.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox3.Location = new System.Drawing.Point(240, 85);
			this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox3.Size = new System.Drawing.Size(220, 60);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "BEAM 4";
			// 
			// comboBoxVKCodes4
			// 
			this.comboBoxVKCodes4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVKCodes4.FormattingEnabled = true;
			this.comboBoxVKCodes4.Location = new System.Drawing.Point(16, 25);
			this.comboBoxVKCodes4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxVKCodes4.MaxDropDownItems = 16;
			this.comboBoxVKCodes4.Name = "comboBoxVKCodes4";
			this.comboBoxVKCodes4.Size = new System.Drawing.Size(185, 23);
			this.comboBoxVKCodes4.TabIndex = 2;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.comboBoxVKCodes3);
			this.groupBox4.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox4.Location = new System.Drawing.Point(10, 85);
			this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox4.Size = new System.Drawing.Size(220, 60);
			this.groupBox4.TabIndex = 5;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "BEAM 3";
			// 
			// comboBoxVKCodes3
			// 
			this.comboBoxVKCodes3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVKCodes3.FormattingEnabled = true;
			this.comboBoxVKCodes3.Location = new System.Drawing.Point(16, 25);
			this.comboBoxVKCodes3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxVKCodes3.MaxDropDownItems = 16;
			this.comboBoxVKCodes3.Name = "comboBoxVKCodes3";
			this.comboBoxVKCodes3.Size = new System.Drawing.Size(185, 23);
			this.comboBoxVKCodes3.TabIndex = 2;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.comboBoxVKCodes6);
			this.groupBox5.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox5.Location = new System.Drawing.Point(240, 160);
			this.groupBox5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox5.Size = new System.Drawing.Size(220, 60);
			this.groupBox5.TabIndex = 6;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "BUTTON 6";
			// 
			// comboBoxVKCodes6
			// 
			this.comboBoxVKCodes6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVKCodes6.FormattingEnabled = true;
			this.comboBoxVKCodes6.Location = new System.Drawing.Point(16, 25);
			this.comboBoxVKCodes6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxVKCodes6.MaxDropDownItems = 16;
			this.comboBoxVKCodes6.Name = "comboBoxVKCodes6";
			this.comboBoxVKCodes6.Size = new System.Drawing.Size(185, 23);
			this.comboBoxVKCodes6.TabIndex = 2;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.comboBoxVKCodes5);
			this.groupBox6.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupBox6.Location = new System.Drawing.Point(10, 160);
			this.groupBox6.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.groupBox6.Size = new System.Drawing.Size(220, 60);
			this.groupBox6.TabIndex = 5;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "BUTTON 5";
			// 
			// comboBoxVKCodes5
			// 
			this.comboBoxVKCodes5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxVKCodes5.FormattingEnabled = true;
			this.comboBoxVKCodes5.Location = new System.Drawing.Point(16, 25);
			this.comboBoxVKCodes5.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.comboBoxVKCodes5.MaxDropDownItems = 16;
			this.comboBoxVKCodes5.Name = "comboBoxVKCodes5";
			this.comboBoxVKCodes5.Size = new System.Drawing.Size(185, 23);
			this.comboBoxVKCodes5.TabIndex = 2;
			// 
			// Keystroker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(470, 267);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.Name = "Keystroker";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Map Jalvaro to Keystrokes";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public uint GetBeamKeystroke(int nUnit, int nBeam)
		{
			int nIndex = nBeam + nUnit * HBMainWin.s_MainWin.BEAMS_PER_UNIT;

			if (nIndex < m_VKCodeComboBoxes.Count && m_VKCodeComboBoxes[nIndex].SelectedIndex >= 0) {
				return ((VKCode)m_VKCodeComboBoxes[nIndex].SelectedItem).Code;
			}
			return 0;
		}

		int GetCodeIndex(int nCode)
		{
			for (int i = 0; i < m_VKCodes.Length; i++) {
				if (nCode == m_VKCodes[i].Code)
					return i;
			}
			return 0;
		}

		private void Keystroker_Load(object sender, EventArgs e)
		{
			for (int u = 0; u < HBMainWin.s_MainWin.BEAM_UNITS; u++) {
				for (int b = 0; b < HBMainWin.s_MainWin.BEAMS_PER_UNIT; b++) {
					int nIndex = b + u * HBMainWin.s_MainWin.BEAMS_PER_UNIT;

					if (nIndex < m_VKCodeComboBoxes.Count) {
						// populate the combo boxes
						for (int i = 0; i < m_VKCodes.Length; i++) {
							m_VKCodeComboBoxes[nIndex].Items.Add(m_VKCodes[i]);
						}
						// set the current selections
						int nCode = HBMainWin.s_Global.GetBeamKeystroke(u, b);
						m_VKCodeComboBoxes[nIndex].SelectedIndex = GetCodeIndex(nCode);
					}
				}
			}
		}
	}
}
