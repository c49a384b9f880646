using System.Windows.Forms;
using System.ComponentModel;

namespace GalnoFen
{
	public class HBPalette : ListBox
	{
        #region Fields

        private IContainer components;

        public object PaletteTarget;

        #endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

        #region Constructors

        public HBPalette()
		{
			InitializeComponent();
        }

        #endregion

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			int index = IndexFromPoint(e.Location);
			if (index >= 0)
				((IPaletteTarget)this.PaletteTarget).StartFloater(this, index);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			((IPaletteTarget)this.PaletteTarget).ReleaseFloater(this);
			base.OnMouseUp(e);
		}
	}
}
