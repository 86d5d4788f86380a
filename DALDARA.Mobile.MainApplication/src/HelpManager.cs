using System;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using System.Diagnostics;
using System.IO;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using Ionic.Zip;

namespace DALDARA.Mobile.MainApplication
{
	/// <summary>
	/// Different help topics to display
	/// </summary>
	enum HelpTopic
	{
		AssetManagement,
		MainScreen,
		Alarms,
		RackAudit,
		Synchronizing,
		WorkOrders,
		AddEquipment,
		LogOn,
		Default
	}

	/// <summary>
	/// Provides access to help
	/// </summary>
	static class HelpManager
	{
		#region constants
		/// <summary>
		/// This is the name of the help folder.
		/// </summary>
		const string HELP_ROOT = "Help";

		/// <summary>
		/// This is the default language if we can't find one.
		/// </summary>
		const string DEFAULT_LANGUAGE = "Default"; 
		#endregion

		#region OpenHelp
		/// <summary>
		/// Open help
		/// </summary>
		public static bool OpenHelp(HelpTopic helpTopic)
		{
			try
			{
				// Get help path
				string helpPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), HELP_ROOT);

				// Get language path
				string languagePath = GetLanguagePath(helpPath);

				// Get the page to open.
				string topicPage = GetTopicPage(helpTopic);
				string path = Path.Combine(languagePath, topicPage.Replace('\\', Path.DirectorySeparatorChar));
				
				// If the help page doesn't exists but a zip file does, unzip it.
				if (!File.Exists(path))
				{
					ExtractFiles(helpPath, languagePath);
				}

				// If there is a page to open, open it.
				if (File.Exists(path))
				{
					Process.Start("xdg-open", "\"" + path + "\"");
					return true;
				}
			}
			catch (Exception ex)
			{
				TraceEx.WriteException(ex, "Failed to open help");
			}
			return false;
		}
		#endregion

		#region private methods
		private static string GetLanguagePath(string helpPath)
		{
			// Get current culture
			CultureInfo cultureInfo = CultureInfo.CurrentCulture;

			// Look for the best language for the help
			do
			{
				string name = cultureInfo.Name;
				string path = Path.Combine(helpPath, name);

				if (name.Length > 0 && (Directory.Exists(path) || File.Exists(path + ".zip")))
				{
					return path;
				}

				// Step into the parent object
				cultureInfo = cultureInfo.Parent;
			} while (cultureInfo != null && !string.IsNullOrEmpty(cultureInfo.Name));

			// Return the default
			return Path.Combine(helpPath, DEFAULT_LANGUAGE);
		}

		private static string GetTopicPage(HelpTopic helpTopic)
		{
			switch (helpTopic)
			{
				case HelpTopic.AssetManagement:
					return @"concepts\c_assetmanagement.html";
				case HelpTopic.MainScreen:
					return @"concepts\c_mainscreen.html";
				case HelpTopic.Alarms:
					return @"concepts\c_mobile_alarms.html";
				case HelpTopic.RackAudit:
					return @"concepts\c_mobile_rackaudit.html";
				case HelpTopic.Synchronizing:
					return @"concepts\c_synchronizing.html";
				case HelpTopic.WorkOrders:
					return @"concepts\c_workorders.html";
				case HelpTopic.AddEquipment:
					return @"tasks\t_addingequipment.html";
				case HelpTopic.LogOn:
					return @"tasks\t_loggingontomobilechangemanager.html";
				default:
					return @"concepts\c_changemobile.html";
			}
		}

		private static void ExtractFiles(string helpPath, string languagePath)
		{
			// If the zip file exists
			if (File.Exists(languagePath + ".zip"))
			{
				// Extracts files with overwriting enabled.
				using (ZipFile zip = ZipFile.Read(languagePath + ".zip"))
				{
					foreach (ZipEntry entry in zip)
					{
						entry.Extract(helpPath, ExtractExistingFileAction.OverwriteSilently);
					}
				}
			}
		}
		#endregion
	}
}
