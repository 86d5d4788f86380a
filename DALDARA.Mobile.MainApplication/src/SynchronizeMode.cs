using Microsoft.Win32;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Model;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.MainApplication
{
	/// <summary>
	/// This enum describes the possible ways we can synchronize
	/// </summary>
	public enum SynchronizeMode
	{
		/// <summary>
		/// This means we will update our local database with any changed content since
		/// our last synchronization.
		/// </summary>
		ServerToLocal = 0,
		/// <summary>
		/// This means we will update the server database with any changes we made locally since
		/// our last synchronization.
		/// </summary>
		LocalToServer = 1,
		/// <summary>
		/// This means we will clear out any records that don't need to be synchronized.
		/// </summary>
		Local = 2,
	}
}
