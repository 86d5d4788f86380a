using System;
using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Menu close event arguments
	/// </summary>
	internal class MenuCloseEventArgs : EventArgs
	{
		private MenuItem m_menuItem;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="menuItem">Menu item that was clicked</param>
		internal MenuCloseEventArgs(MenuItem menuItem)
		{
			m_menuItem = menuItem;
		}

		/// <summary>
		/// Gets the menu item that was clicked
		/// </summary>
		public MenuItem MenuItem
		{
			get { return m_menuItem; }
		}
	}
}
