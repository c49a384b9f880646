using System;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Product registration. The maker's online registration can't be reached from this host, so
	/// there is nothing to check at start-up; when the user asks to register, the player says so.
	/// </summary>
	public static class Registration
	{
		public static void CheckRegistration(bool bForce)
		{
			if (bForce)
			{
				MessageBox.Show("Online registration can't be reached from this computer.",
					"Register " + HBMainWin.s_strAppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
	}
}
