namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// A piece of work that <see cref="MainDispatcher"/> runs on the main GUI thread
	/// </summary>
	public interface IDispatchable
	{
		/// <summary>
		/// Does the work; called on the GUI thread
		/// </summary>
		void DoAccomplish();
	}
}
