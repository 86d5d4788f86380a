/*
 * Holds an XmlDocument and the file name it is saved to. GetSection returns TextStorageSection
 * views over child elements of the root, creating any that are missing, and Save writes the whole
 * document, including values the sections added, back to that file.
 */
using System.Xml;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Encapulates the text storage
	/// </summary>
	public class TextStorage
	{
		/// <summary>
		/// Instantiates a new <see cref="TextStorage"/>
		/// </summary>
		/// <param name="fileName">The file name of the TextStorage</param>
		/// <param name="xmlDocument">The root xml data of this section</param>
		internal TextStorage(string fileName, XmlDocument xmlDocument)
		{
			m_filename = fileName;
			m_xmlDocument = xmlDocument;
		}

		/// <summary>
		/// Gets the requested section
		/// </summary>
		/// <param name="sectionName">The name of the section</param>
		/// <returns>The section name requested</returns>
		public TextStorageSection GetSection(string sectionName)
		{
			var documentElement = m_xmlDocument.DocumentElement;
			// Each call returns a new section object over the same element, so two sections for
			// one name see each other's changes.
			XmlElement sectionElement = documentElement[sectionName];

			if (sectionElement == null)
			{
				sectionElement = m_xmlDocument.CreateElement(sectionName);
				documentElement.AppendChild(sectionElement);
			}
			return new TextStorageSection(m_xmlDocument, sectionElement);
		}

		/// <summary>
		/// Saves the text file
		/// </summary>
		public void Save()
		{
			m_xmlDocument.Save(m_filename);
		}

		/// <summary>
		/// The file name
		/// </summary>
		private string m_filename;

		/// <summary>
		/// The XML document root
		/// </summary>
		private XmlDocument m_xmlDocument;
	}
}
