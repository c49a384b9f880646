/*
 * Orders ListView items by the text of one subitem column. When direction is true the comparison
 * is ascending; when false the arguments are swapped, which makes it descending. The parameterless
 * constructor compares column 0 descending.
 */
using System.Collections;
using System.Windows.Forms;

namespace GalnoFen
{

	public class ListViewItemComparer : IComparer
	{
		private int col;
		private bool bDirection;

		public ListViewItemComparer()
		{
			col = 0;
			bDirection = false;
		}
		
		public ListViewItemComparer(int column, bool direction)
		{
			col = column;
			bDirection = direction;
		}
		
		public int Compare(object x, object y)
		{
			// Both objects must be ListViewItems with at least col+1 subitems, or the cast or
			// index throws.
			if (bDirection)
				return string.Compare(((ListViewItem)x).SubItems[col].Text,((ListViewItem)y).SubItems[col].Text);
			else
				return string.Compare(((ListViewItem)y).SubItems[col].Text,((ListViewItem)x).SubItems[col].Text);
		}
	}

}
