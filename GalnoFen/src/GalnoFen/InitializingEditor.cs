using System;

namespace GalnoFen
{
	/// <summary>
	/// The window shown while the song editor gets ready. The main window only declares a field of
	/// this type; nothing opens the editor in this program, so the window has no controls.
	/// </summary>
	public class InitializingEditor : System.Windows.Forms.Form
	{
	}
}
