using System.ComponentModel;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// The error provider of the editor forms.
	/// </summary>
	public class HBErrorProvider : ErrorProvider
	{
		public HBErrorProvider(IContainer container) : base(container)
		{
		}
	}
}
