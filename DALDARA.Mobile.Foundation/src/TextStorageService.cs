/*
 * Creates TextStorage objects. An XML file that exists and parses is loaded; otherwise an empty
 * document with an XML declaration and a Storage root is built, and it reaches disk only when
 * TextStorage.Save is called. The parameterless overload uses ApplicationConfig.xml beside the
 * executing assembly.
 */
using System;
using System.IO;

using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace DALDARA.Mobile.Foundation
{
	/// <summary>
	/// Top level service that allows items to be stored and retreived from a file
	/// </summary>
	public static class TextStorageService
	{
		/// <summary>
		/// The root node
		/// </summary>
		private const string ROOT_NODE = "Storage";

		/// <summary>
		/// Load the default application text file
		/// </summary>
		/// <returns>A <see cref="TextStorage"/></returns>
		public static TextStorage LoadStorage()
		{
			string sPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			return LoadStorage(Path.Combine(sPath, "ApplicationConfig.xml"));
		}

		/// <summary>
		/// Loads the requested text file or creates it if it doesnt exist
		/// </summary>
		/// <param name="fileName">The file to load</param>
		/// <returns>A <see cref="TextStorage"/></returns>
		public static TextStorage LoadStorage(string fileName)
		{
			bool hasLoadedXml = false;
			XmlDocument documentXml = new XmlDocument();

			try
			{
				//if the settings file is found, then try to load and parse it
				if (File.Exists(fileName))
				{
					documentXml.Load(fileName);

					//if we were able to retrieve,
					hasLoadedXml = true;
				}
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex);
				// A file that fails to load is logged and the document is cleared, so the default
				// structure is built instead and the next Save overwrites the file that failed to
				// load.
				documentXml.RemoveAll();
			}

			if (!hasLoadedXml)
			{
				//if we couldnt load the xml, then create a default

				//add the xml declaration
				XmlDeclaration declarationNode = documentXml.CreateXmlDeclaration("1.0", "utf-8", null);
				documentXml.AppendChild(declarationNode);
				XmlElement rootNode = documentXml.CreateElement(ROOT_NODE);
				documentXml.AppendChild(rootNode);
			}

			return new TextStorage(fileName, documentXml);
		}
	}
}
