/*
 * Shows the wait cursor for as long as an instance lives: the constructor sets Cursor.Current to
 * the wait cursor, and Dispose or the finalizer sets it back to the default, so wrapping work in a
 * using block restores the cursor even when that work throws.
 */
using System;
using System.Windows.Forms;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// This class is used for creating a wait cursor
	/// </summary>
	public class WaitCursor : IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the WaitCursor class and sets the system cursor
		/// to the wait cursor.
		/// </summary>
		public WaitCursor()
		{
			Cursor.Current = Cursors.WaitCursor;
		}

		/// <summary>
		/// Runs only if Dispose was never called; the cursor is then reset at whatever later time
		/// the collector finalizes the object.
		/// </summary>
		~WaitCursor() 
		{
			Dispose(false);
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing,
		/// or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the System.Windows.Forms.Cursor
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to releases
		/// only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing) 
		{
			//set back to the default cursor
			Cursor.Current = Cursors.Default;
		}
	}
}
