using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Owner-drawn ListBox with a check state kept by index next to the items. The owner keeps
	/// the two lists in step when it adds, removes or moves items.
	/// </summary>
	public class HBCheckedListBox : ListBox
	{
		private List<CheckState> m_ItemChecks = new List<CheckState>();

		public void ClearItemChecks()
		{
			m_ItemChecks.Clear();
		}

		public void RemoveItemCheck(int index)
		{
			if (index >= 0 && index < m_ItemChecks.Count)
			{
				m_ItemChecks.RemoveAt(index);
			}
		}

		public void InsertItemCheck(int index)
		{
			GrowItemChecks(index);
			m_ItemChecks.Insert(index, CheckState.Unchecked);
		}

		public CheckState GetItemCheckState(int index)
		{
			GrowItemChecks(index + 1);
			return m_ItemChecks[index];
		}

		public void SetItemCheckState(int index, CheckState value)
		{
			GrowItemChecks(index + 1);
			m_ItemChecks[index] = value;
			Invalidate();
		}

		// Items added without a check state count as unchecked.
		private void GrowItemChecks(int nCount)
		{
			while (m_ItemChecks.Count < nCount)
			{
				m_ItemChecks.Add(CheckState.Unchecked);
			}
		}
	}
}
