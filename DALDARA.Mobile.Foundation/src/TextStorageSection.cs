/*
 * Reads and writes named values inside one XML element of a TextStorage document. Each value is a
 * child element named after the value, holding either its text or, for arrays, one "Value" child
 * per item. The Get methods also write: a missing value is created with its default, so the
 * default is saved by the next TextStorage.Save. All changes stay in the in-memory XmlDocument
 * until then.
 */
using System.Xml;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Represents a section of a <see cref="TextStorage"/>
	/// </summary>
	public class TextStorageSection
	{
		/// <summary>
		/// Instantiates a new <see cref="TextStorageSection"/>
		/// </summary>
		/// <param name="xmlDocument">The root xml data of this section</param>
		/// <param name="sectionElement">The element of this section</param>
		internal TextStorageSection(XmlDocument xmlDocument, XmlElement sectionElement)
		{
			m_xmlDocument = xmlDocument;
			m_sectionElement = sectionElement;
		}

		/// <summary>
		/// Sets the given value
		/// </summary>
		/// <param name="valueName">The name of the value</param>
		/// <param name="value">The value to set</param>
		public void SetValue(string valueName, string value)
		{
			// The indexer returns the first child element with this name, so if the section holds
			// duplicates only the first is read or changed; a name that is not a valid XML element
			// name makes CreateElement throw.
			XmlElement currentValueElement = m_sectionElement[valueName];

			if (currentValueElement == null)
			{
				currentValueElement = m_xmlDocument.CreateElement(valueName);
				m_sectionElement.AppendChild(currentValueElement);
			}

			// Setting InnerText replaces any children with a single text node, so calling SetValue
			// on a name written by SetValueArray loses its items.
			currentValueElement.InnerText = value;
		}

		/// <summary>
		/// Gets the requested value
		/// </summary>
		/// <remarks>
		/// The <paramref name="defaultValue"/> is used if the value is not yet defined
		/// </remarks>
		/// <param name="valueName">The name of the value</param>
		/// <param name="defaultValue">The default value should the value not already be defined</param>
		/// <returns>The requested value</returns>
		public string GetValue(string valueName, string defaultValue)
		{
			XmlElement currentValueElement = m_sectionElement[valueName];

			if (currentValueElement == null)
			{
				currentValueElement = m_xmlDocument.CreateElement(valueName);
				currentValueElement.InnerText = defaultValue;
				m_sectionElement.AppendChild(currentValueElement);
			}
			return currentValueElement.InnerText;
		}

		/// <summary>
		/// Sets the given array of value
		/// </summary>
		/// <param name="valueName">The name of the value</param>
		/// <param name="valueArray">The array of the value to set</param>
		public void SetValueArray(string valueName, string[] valueArray)
		{
			XmlElement currentValueElement = m_sectionElement[valueName];

			if (currentValueElement == null)
			{
				currentValueElement = m_xmlDocument.CreateElement(valueName);
				m_sectionElement.AppendChild(currentValueElement);
			}
			// RemoveAll clears the old items and any attributes, so the element holds exactly the
			// new items; an empty array leaves it empty.
			currentValueElement.RemoveAll();

			foreach (string currentValueString in valueArray)
			{
				XmlElement currentValueChildElement = m_xmlDocument.CreateElement(ARRAY_VALUE_NAME);
				currentValueChildElement.InnerText = currentValueString;
				currentValueElement.AppendChild(currentValueChildElement);
			}
		}

		/// <summary>
		/// Gets the requested array value
		/// </summary>
		/// <remarks>
		/// The <paramref name="defaultValueArray"/> is used if the value is 
		/// not yet defined
		/// </remarks>
		/// <param name="valueName">The name of the value</param>
		/// <param name="defaultValueArray">
		/// The default array value should the value not already be defined
		/// </param>
		/// <returns>The requested array of value</returns>
		public string[] GetValueArray(string valueName, string[] defaultValueArray)
		{
			XmlElement currentValueElement = m_sectionElement[valueName];
			if (currentValueElement == null)
			{
				currentValueElement = m_xmlDocument.CreateElement(valueName);

				foreach (string currentValueString in defaultValueArray)
				{
					XmlElement currentValueChildElement = m_xmlDocument.CreateElement(ARRAY_VALUE_NAME);
					currentValueChildElement.InnerText = currentValueString;
					currentValueElement.AppendChild(currentValueChildElement);
				}
				m_sectionElement.AppendChild(currentValueElement);
			}

			// Every child node counts, text nodes included:
			// <Servers><Value>a</Value><Value>b</Value></Servers> gives {"a", "b"}, and an element
			// written by SetValue("x") gives {"x"}.
			string[] result = new string[currentValueElement.ChildNodes.Count];

			for (int i = 0; i < currentValueElement.ChildNodes.Count; i++)
			{
				result[i] = currentValueElement.ChildNodes[i].InnerText;
			}
			return result;
		}

		/// <summary>
		/// Constant for the array value name
		/// </summary>
		private const string ARRAY_VALUE_NAME = "Value";
		private XmlDocument m_xmlDocument;

		private XmlElement m_sectionElement;
	}
}
