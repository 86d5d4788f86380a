namespace DALDARA.Mobile.Controls
{
	/// <summary>
	/// This class represents a SoftKey button in notification.  
	/// It is displayed at bottom of notification.
	/// All the texts are encapsulated into this class because
	/// the Notification.SoftKey1 and Notification.SoftKey2 may
	/// not be the same once the notification is displayed.
	/// </summary>
	public class NotificationExSoftKey
	{
		private string m_title;
		private SoftKeyType m_type;

		/// <summary>
		/// Constructor. This constructor uses a single space as the title.
		/// </summary>
		/// <param name="type">The SoftKey type</param>
		public NotificationExSoftKey(SoftKeyType type)
			: this(type, " ")
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="type">The SoftKey type</param>
		/// <param name="title">The soft key title</param>
		public NotificationExSoftKey(SoftKeyType type, string title)
		{
			m_title = title;
			m_type = type;
		}

		/// <summary>
		/// Gets the title of SoftKey
		/// </summary>
		public string Title
		{
			get { return m_title; }
		}

		/// <summary>
		/// Gets the SoftKey type
		/// </summary>
		public SoftKeyType SoftKeyType
		{
			get { return m_type; }
		}
	}
}
