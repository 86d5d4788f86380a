/*
 * Holds a read-only name/value pair, sorts instances by an ordinal comparison of their names, and
 * treats two instances as equal only when both name and value match. CompareTo backs the < and >
 * operators and Equals backs == and !=, so ordering and equality use different keys: two
 * properties with the same name but different values compare as 0 yet are not equal.
 */
using System;

namespace DALDARA.Mobile.Model
{
	/// <summary>
	/// Catalog Property.
	/// </summary>
	public class CatalogProperty : IComparable<CatalogProperty>
	{
		private string m_name;
		private string m_value;
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Xml node name</param>
		/// <param name="value">Xml node value</param>
		public CatalogProperty(string name, string value)
		{
			m_name = name;
			m_value = value;
		}
		
		/// <summary>
		/// Xml property name
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}
		
		/// <summary>
		/// Xml property value
		/// </summary>
		public string Value
		{
			get { return m_value; }
		}
		
		public int CompareTo(CatalogProperty other)
		{
			// Ordinal compares character codes, so "B" sorts before "a".
			return String.Compare(Name, other.Name, StringComparison.Ordinal);
		}

		public static bool operator ==(CatalogProperty left, CatalogProperty right)
		{
			// Checking for null first makes null == null true and stops Equals from being called
			// on a null left side.
			if (ReferenceEquals(left, null))
				return ReferenceEquals(right, null);
			return left.Equals(right);
		}
		
		public static bool operator !=(CatalogProperty left, CatalogProperty right)
		{
			return !(left == right);
		}
		
		public static bool operator <(CatalogProperty left, CatalogProperty right)
		{
			// Only names count here, so properties with equal names are neither < nor >.
			return left.CompareTo(right) < 0;
		}
		
		public static bool operator >(CatalogProperty left, CatalogProperty right)
		{
			return left.CompareTo(right) > 0;
		}

		/// <summary>
		/// Determines whether the specified system object is equal to the current system object.
		/// </summary>
		/// <param name="obj">The object to compare with the current object.</param>
		/// <returns>
		/// true if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			CatalogProperty property = obj as CatalogProperty;
			if (ReferenceEquals(property, null))
				return false;
			// String == compares contents, so separately built strings with the same text match.
			return m_name == property.m_name && m_value == property.m_value;
		}

		/// <summary>
		/// Serves as a hash function for a particular type. GetHashCode is suitable for use in hashing algorithms and data structures like a hash table..
		/// </summary>
		/// <returns>
		/// A hash code for the current object.
		/// </returns>
		public override int GetHashCode()
		{
			// XOR of both field hashes keeps equal instances hashing alike, as Equals requires.
			return m_name.GetHashCode() ^ m_value.GetHashCode();
		}

	}
}
