/*
 * Keeps each item's Parent set to the owning list while the item is held, so item setters can
 * repaint the list. After every insert, replace, remove or clear, it updates the list's selection,
 * scroll range and display.
 */
using System.Collections.ObjectModel;

namespace DALDARA.Mobile.Controls
{
	public class SelectionListItemCollection : Collection<SelectionListItem>
	{
		private SelectionList m_selectionList;

		internal SelectionListItemCollection(SelectionList selectionList)
		{
			m_selectionList = selectionList;
		}

		protected override void InsertItem(int index, SelectionListItem item)
		{
			item.Parent = m_selectionList;
			base.InsertItem(index, item);

			m_selectionList.RefreshScrollBar();
			m_selectionList.Refresh();
		}

		protected override void SetItem(int index, SelectionListItem item)
		{
			this[index].Parent = null;
			item.Parent = m_selectionList;
			base.SetItem(index, item);

			m_selectionList.Refresh();
		}

		protected override void RemoveItem(int index)
		{
			this[index].Parent = null;
			base.RemoveItem(index);

			// Keeps the selection on the same item. For example, removing index 1 while 3 is
			// selected moves the selection to 2; removing the selected item clears it.
			if (index < m_selectionList.SelectedIndex)
			{
				m_selectionList.SelectedIndex = m_selectionList.SelectedIndex - 1;
			}
			else if (index == m_selectionList.SelectedIndex || m_selectionList.SelectedIndex >= Count)
			{
			    	m_selectionList.SelectedIndex = -1;
			}

			m_selectionList.RefreshScrollBar();
			m_selectionList.Refresh();
		}

		/// <summary>
		/// Parents are detached before the base clear empties the items. The selection is then
		/// reset to -1.
		/// </summary>
		protected override void ClearItems()
		{
			foreach (SelectionListItem item in this)
			{
				item.Parent = null;
			}

			base.ClearItems();
			m_selectionList.SelectedIndex = -1;

			m_selectionList.RefreshScrollBar();
			m_selectionList.Refresh();
		}
	}
}
