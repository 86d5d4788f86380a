/*
 * Keeps a list of Action<T> subscribers and calls each one with the data passed to Fire. Connect
 * appends the handler and returns a Connection whose disposal calls the private Disconnect, so
 * that handle is the only way to remove a subscriber. All three operations lock the same list.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// This implements a signal/slot mechanism
	/// </summary>
	/// <typeparam name="T">The type of the parameter passed in signal and slots</typeparam>
	public class Signal<T>
	{
		/// <summary>
		/// Instantiates a new <see cref="Signal{T}"/>
		/// </summary>
		public Signal()
		{
			m_subscribers = new LinkedList<Action<T>>();
		}

		/// <summary>
		/// Connects the specified <paramref name="subscriber"/>
		/// </summary>
		/// <param name="subscriber">The subscriber to connect</param>
		/// <returns>The connection object for the passed <paramref name="subscriber"/></returns>
		public Connection<T> Connect(Action<T> subscriber)
		{
			if (subscriber == null)
			{
				throw new ArgumentNullException("subscriber");
			}

			Connection<T> result;
			lock (m_subscribers)
			{
				// Subscribers are called in the order they connected; a delegate connected twice
				// is stored twice and called twice.
				m_subscribers.AddLast(subscriber);
				result = new Connection<T>(Disconnect, subscriber);
			}

			return result;
		}

		/// <summary>
		/// Fires the signal
		/// </summary>
		/// <param name="data">The data to pass to the subscribers</param>
		public void Fire(T data)
		{
			LinkedList<Action<T>> subscribers;
			lock (m_subscribers)
			{
				// Firing over a copy lets a handler connect or disconnect during Fire without
				// breaking the enumeration; such changes take effect on the next Fire.
				subscribers = new LinkedList<Action<T>>(m_subscribers);
			}

			foreach (Action<T> handler in subscribers)
			{
				handler.Invoke(data);
			}
		}

		/// <summary>
		/// Disconnects the subsriber
		/// </summary>
		/// <param name="subsriber">The subscriber to disconnect</param>
		private void Disconnect(Action<T> subsriber)
		{
			lock (m_subscribers)
			{
				// Remove drops only the first equal delegate, so each disposal removes one copy of
				// a duplicate.
				m_subscribers.Remove(subsriber);
			}
		}

		/// <summary>
		/// The subsriber to the signal
		/// </summary>
		private LinkedList<Action<T>> m_subscribers;
	}
}
