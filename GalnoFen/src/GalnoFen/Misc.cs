/*
 * Defines list entries that pair a uint handle with a name, which ToString returns so list
 * controls display the name. Also defines a label that draws its text rotated to read upward.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace GalnoFen
{
       	public class SectionListItem
		{
			public uint PtrSection;
			public string SectionName = "";
			public override string ToString()
			{
				return SectionName; 
			}
		}

		public class CollectionListItem
		{
			public uint PtrCollection;
			public string FileName = "";
			public override string ToString()
			{
				return FileName; 
			}
		}

		public class RegionListItem
		{
			public uint PtrRegion;
			public string RegionName = "";
			public override string ToString()
			{
				return RegionName; 
			}
		}

		public class SegmentListItem
		{
			public uint PtrSegment;
			public string SegmentName = "";
			public override string ToString()
			{
				return SegmentName; 
			}
		}

		public class BeamListItem
		{
			public uint PtrBeam;
			public uint BeamID;
			public string BeamName = "";
			public override string ToString()
			{
				return BeamName;
			}
		}	

		public class DLSPatchItem
		{
			public uint nPatch;
			public override string ToString()
			{
				return PatchName; 
			}
			public string PatchName = "";
		}

		public class VerticalLabel : Label
		{
			public VerticalLabel() : base()
			{}
			protected override void OnPaint(PaintEventArgs e)
			{
				e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // Moving the origin to the bottom-left corner and then rotating by -90 degrees
                // makes the text run upward from the bottom edge.
                PointF point = new PointF(0, (float)Height);
                e.Graphics.TranslateTransform(point.X, point.Y);
				e.Graphics.RotateTransform(-90);
				// The color is fixed by HBMainWin.StudioTextEnabledColor rather than ForeColor or
				// Enabled. Because base.OnPaint is never called, no unrotated text is drawn.
				e.Graphics.DrawString(this.Text, this.Font, new SolidBrush( HBMainWin.StudioTextEnabledColor), 0,0);
			}
		}
}
