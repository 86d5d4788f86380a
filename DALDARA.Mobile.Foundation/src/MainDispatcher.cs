/*
 * Runs IDispatchable work on the thread that created a hidden MessageWindow. Start must run before
 * any other method, because it creates the window and both queues that they use. Dispatch puts an
 * item into a locked queue and posts one message per item; when the window procedure sees that
 * message it takes one item and calls DoAccomplish. A second, pending queue lets callers collect
 * items and later pass them all to Dispatch or discard them.
 */
using System;
using System.Collections.Generic;
using Microsoft.WindowsCE.Forms;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Provides the means to dispatch a <see cref="IDispatchable"/> to the main GUI thread
	/// </summary>
	public static class MainDispatcher
	{
		#region Public methods

		/// <summary>
		/// Start up the dispatcher
		/// </summary>
		public static void Start()
		{
			// Each field is created only when null, so repeated calls to Start keep the existing
			// window and queues.
			if (s_dispatchMessageWindow == null)
			{
				s_dispatchMessageWindow = new DispatchMessageWindow();
			}

			if (s_pendingQueue == null)
			{
				s_pendingQueue = new Queue<IDispatchable>();
			}

			if (s_dispatchQueue == null)
			{
				s_dispatchQueue = new Queue<IDispatchable>();
			}
		}

		/// <summary>
		/// Add a <see cref="IDispatchable"/> to the pending queue
		/// </summary>
		/// <param name="dispatchable">The dispatchable to add to the pending queue</param>
		public static void AddPending(IDispatchable dispatchable)
		{
			if (dispatchable == null)
			{
				throw new ArgumentNullException("dispatchable");
			}

			// Items wait here and post nothing until DispatchAllPending or ClearAllPending is
			// called.
			s_pendingQueue.Enqueue(dispatchable);
		}

		/// <summary>
		/// Dispatches all the pending <see cref="IDispatchable"/>
		/// </summary>
		public static void DispatchAllPending()
		{
			while (s_pendingQueue.Count > 0)
			{
				// Items move to the dispatch queue in the order they were added, and each one
				// posts its own message.
				IDispatchable dispatchable = s_pendingQueue.Dequeue();
				Dispatch(dispatchable);
			}

		}

		/// <summary>
		/// Empties the pending queue discarding all the pending <see cref="IDispatchable"/>
		/// </summary>
		public static void ClearAllPending()
		{
			s_pendingQueue.Clear();
		}

		/// <summary>
		/// Dispatches the given <see cref="IDispatchable"/>
		/// </summary>
		/// <param name="dispatchable">The dispatchable to dispatch</param>
		public static void Dispatch(IDispatchable dispatchable)
		{
			if (dispatchable == null)
			{
				throw new ArgumentNullException("dispatchable");
			}

			lock (s_dispatchQueue)
			{
				s_dispatchQueue.Enqueue(dispatchable);
			}

			// Posting returns at once, so the item runs later, when the window's thread processes
			// its messages.
			PostDispatchEvent();
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Posts the dispatch event to the GUI thread
		/// </summary>
		private static void PostDispatchEvent()
		{
			// Send a message to self to dispatch the item
			Message msg = Message.Create(s_dispatchMessageWindow.Hwnd, WM_DISPATCH_EVENT, IntPtr.Zero, IntPtr.Zero);
			MessageWindow.PostMessage(ref msg);
		}

		/// <summary>
		/// Handles the dispatch event and dispatches the next sequential
		/// <see cref="IDispatchable"/> object on the queue
		/// </summary>
		private static void HandleDispatchEvent()
		{
			IDispatchable currentDispatchable = null;

			lock (s_dispatchQueue)
			{
				// Each message takes exactly one item, so posted messages and queued items stay
				// matched; the Count check covers a message that arrives with the queue empty.
				if (s_dispatchQueue.Count > 0)
				{
					currentDispatchable = s_dispatchQueue.Dequeue();
				}
			}

			if (currentDispatchable != null)
			{
				// DoAccomplish runs outside the lock, so other threads can keep enqueuing while it
				// works.
				currentDispatchable.DoAccomplish();
			}
		}
		#endregion

		#region Private types
		/// <summary>
		/// Provides a mechanism to handle dispatch events on the main/GUI thread
		/// </summary>
		private class DispatchMessageWindow : MessageWindow
		{
			/// <summary>
			/// Window procedure for this <see cref="MessageWindow"/>
			/// </summary>
			/// <param name="m">The window message</param>
			protected override void WndProc(ref Message m)
			{
				switch (m.Msg)
				{
					case WM_DISPATCH_EVENT:
					{
						HandleDispatchEvent();

						break;
					}

					default:
					{
						break;
					}
				}

				// Every message, including the dispatch one, is then passed on to the base window
				// procedure.
				base.WndProc(ref m);
			}
		}
		#endregion

		#region Private constants

		/// <summary>
		/// Constant for dispatch event
		/// </summary>
		private const int WM_DISPATCH_EVENT = 0x400;

		#endregion

		#region Private fields

		/// <summary>
		/// The <see cref="DispatchMessageWindow"/> instance that handles the 
		/// window messages
		/// </summary>
		private static DispatchMessageWindow s_dispatchMessageWindow;

		/// <summary>
		/// The collection of <see cref="IDispatchable"/> that are pending on the main thread
		/// </summary>
		private static Queue<IDispatchable> s_pendingQueue;

		/// <summary>
		/// The collection of <see cref="IDispatchable"/> that need to be dispatched on the main thread
		/// </summary>
		private static Queue<IDispatchable> s_dispatchQueue;
		#endregion
	}
}
