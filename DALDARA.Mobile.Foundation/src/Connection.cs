/*
 * Handle returned by Signal.Connect that removes one subscriber when disposed. It holds the
 * signal's Disconnect delegate and the subscriber; Dispose(bool) invokes the first with the second
 * and then nulls both, so a second Dispose does nothing. A handle dropped without Dispose
 * disconnects its subscriber when the finalizer runs, so a subscription lasts only while its
 * Connection is still referenced.
 */
using System;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Provides the interface to control the connection to a <see cref="Signal{T}"/>
	/// </summary>
	/// <typeparam name="T">The type of the parameter passed in signal and slots</typeparam>
	public class Connection<T> : IDisposable
	{
		/// <summary>
		/// Instantiates a new <see cref="Connection{T}"/>
		/// </summary>
		/// <param name="disconnectTarget">The delegate used to perform the disconnection</param>
		/// <param name="signalTarget">The target of the signal</param>
		internal Connection(Action<Action<T>> disconnectTarget, Action<T> signalTarget)
		{
			if (disconnectTarget == null)
			{
				throw new ArgumentNullException("disconnectTarget");
			}

			if (signalTarget == null)
			{
				throw new ArgumentNullException("signalTarget");
			}

			m_disconnectTarget = disconnectTarget;
			m_signalTarget = signalTarget;
		}

		/// <summary>
		/// Finalizer
		/// </summary>
		~Connection()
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
		/// Releases the unmanaged resources used by the Connection 
		/// and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to releases
		/// only unmanaged resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			if (m_disconnectTarget != null)
			{
				// From the finalizer this runs Signal.Disconnect, and takes the signal's lock, on
				// the finalizer thread.
				m_disconnectTarget.Invoke(m_signalTarget);
			}

			m_disconnectTarget = null;
			m_signalTarget = null;
		}

		/// <summary>
		/// The delegate used to disconnect the signal
		/// </summary>
		private Action<Action<T>> m_disconnectTarget;

		/// <summary>
		/// The target of the signal
		/// </summary>
		private Action<T> m_signalTarget;
	}
}
