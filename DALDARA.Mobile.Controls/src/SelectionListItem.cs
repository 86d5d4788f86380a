using System.Drawing;

namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// Option item contained in a selection list
	/// </summary>
	public class SelectionListItem
	{
		private string m_header;
		private string m_footer;
		private bool m_check;
		private Image m_image;
		private Color m_textColor;
		private SelectionList m_parent;

		/// <summary>
		/// Default constructor
		/// </summary>
		public SelectionListItem()
			: this("", "", false, null)
		{
			
		}

		/// <summary>
		/// Creates a new SelectionListItem
		/// </summary>
		/// <param name="header">Header text</param>
		/// <param name="footer">Footer text</param>
		public SelectionListItem(string header, string footer)
			: this(header, footer, false, null)  {}

		/// <summary>
		/// Creates a new SelectionListItem
		/// </summary>
		/// <param name="header">Header text</param>
		/// <param name="footer">Footer text</param>
		/// <param name="check">Option item is checked</param>
		public SelectionListItem(string header, string footer, bool check)
			: this(header, footer, check, null) {}

		/// <summary>
		/// Creates a new SelectionListItem
		/// </summary>
		/// <param name="header">Header text</param>
		/// <param name="footer">Footer text</param>
		/// <param name="image">Item's image icon</param>
		public SelectionListItem(string header, string footer, Image image)
			: this(header, footer, false, image) {}

		/// <summary>
		/// Creates a new SelectionListItem
		/// </summary>
		/// <param name="header">Header text</param>
		/// <param name="footer">Footer text</param>
		/// <param name="check">Option item is checked</param>
		/// <param name="image">Item's image icon</param>
		public SelectionListItem(string header, string footer, bool check, Image image)
		{
			m_header = header;
			m_footer = footer;
			m_check = check;
			m_image = image; 
			m_textColor = Theme.BlackColor;
		}

		/// <summary>
		/// Gets or sets the header text
		/// </summary>
		public string Header
		{
			get 
			{
				return m_header != null
					? m_header 
					: "";
			}
			set
			{
				m_header = value;

				if (m_parent != null)
				{
					m_parent.Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the footer text
		/// </summary>
		public string Footer
		{
			get
			{
				return m_footer != null
					? m_footer
					: "";
			}
			set
			{
				m_footer = value;

				if (m_parent != null)
				{
					m_parent.Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the item is checked or not
		/// </summary>
		public bool Check
		{
			get { return m_check; }
			set
			{
				m_check = value;

				if (m_parent != null)
				{
					m_parent.Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets an option item's icon
		/// </summary>
		public Image Image
		{
			get { return m_image; }
			set
			{
				m_image = value;

				if (m_parent != null)
				{
					m_parent.Refresh();
				}
			}
		}

		/// <summary>
		/// Gets or sets the text color
		/// </summary>
		public Color TextColor
		{
			get { return m_textColor; }
			set
			{
				m_textColor = value;

				if (m_parent != null)
				{
					m_parent.Refresh();
				}
			}
		}

		#region Parent

		/// <summary>
		/// Gets the selection list containing this item
		/// </summary>
		public SelectionList Parent
		{
			get { return m_parent; }
			internal set { m_parent = value; }
		}

		#endregion
	}
}
