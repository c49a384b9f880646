/*
 * Holds a beam's name with a uint handle, and sorts BeamItem values by name without regard to case
 * through IComparer<BeamItem>.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for BeamItem.
	/// </summary>
	public class BeamItem
	{
		public string strName;
		public uint ptrBeam;

		public BeamItem()
		{
		}
	}

	public class BeamItemCompare : IComparer<BeamItem> 
	{
		#region IComparer<BeamItem> Members

		public int Compare(BeamItem A, BeamItem B)
		{
			return String.Compare(A.strName, B.strName, true);
		}

		#endregion
	}
}
