/*
 * Immutable pair of two values of any types: the constructor stores both, and the read-only First
 * and Second properties return them. There is no Equals or GetHashCode, so two pairs compare by
 * reference.
 */
namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// This class manages the 'getters' of a <see cref="ValuePair{TFirst, TSecond}"/>
	/// </summary>
	/// <typeparam name="TFirst">The type of the first element</typeparam>
	/// <typeparam name="TSecond">The type of the second element</typeparam>
	public class ValuePair<TFirst, TSecond>
	{
		/// <summary>
		/// Instantiates a new <see cref="ValuePair{TFirst, TSecond}"/>
		/// </summary>
		/// <param name="first">The first element of the pair</param>
		/// <param name="second">The second element of the pair</param>
		public ValuePair(TFirst first, TSecond second)
		{
			m_first = first;
			m_second = second;
		}

		/// <summary>
		/// Gets the first element of the pair
		/// </summary>
		public TFirst First
		{
			get 
			{ 
				return m_first; 
			}
		}

		/// <summary>
		/// Gets the Second element of the pair
		/// </summary>
		public TSecond Second
		{
			get
			{
				return m_second;
			}
		}

		private TFirst m_first;

		private TSecond m_second;
	}
}
