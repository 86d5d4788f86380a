using System.Windows.Forms;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Extends menu item to allow the setting of the text in the constructor.
	/// </summary>
	public class MenuItemEx : MenuItem
	{
		/// <summary>
		/// Default ctor.
		/// </summary>
		/// <param name="text">The text of the menu item.</param>
		public MenuItemEx(string text)
		{
			Text = text;
		}
	}
}
