/*
 * Shows the problems collected during synchronization as read-only, scrollable text and lets the
 * user append that text to a log file. The constructor turns each SyncIssueInfo into text with a
 * resource format string chosen by its IssueType, passing Details as the format argument, and puts
 * the result into the text box that InitializeComponent creates. The help override opens the
 * synchronizing topic. The alarm override shows a message asking the user to finish first instead
 * of showing the alarm. The Save menu writes the text once and then disables itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.SQLCompact;

namespace DALDARA.Mobile.MainApplication
{
	public partial class SynchronizeIssueForm : BaseForm
	{
		public SynchronizeIssueForm(Collection<SyncIssueInfo> synchronizeIssues)
		{
			// InitializeComponent must run first so that c_txtIssues exists when its Text is set
			// at the end of the constructor.
			InitializeComponent();

			StringBuilder builder = new StringBuilder();
			// Each issue is formatted with Details as the only argument, so a resource format that
			// refers to an index above {0} would throw FormatException while the form is being
			// built.
			foreach(SyncIssueInfo syncInfo in synchronizeIssues)
			{
				switch(syncInfo.IssueType)
				{
					case SyncIssueType.SendUpdateWorkOrderTask:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendUpdateTaskFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendUpdateWorkOrder:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendUpdateWorkOrderFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendUpdateRack:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendUpdateRackFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendUpdateEquipment:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendUpdateEquipmentFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendDeleteEquipment:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendDeleteFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendExecuteChange:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendExecuteFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendCancelChange:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendCancelFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendMoveEquipment:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendMoveFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendAddEquipment:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendAddFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendAddCatalogProperties:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendAddCatalogPropertiesFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendAddCustomProperty:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendAddPropertyFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendDeleteCustomProperty:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendDeletePropertyFormat, syncInfo.Details);
						break;
						
					case SyncIssueType.SendAssignTag:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendAssignTagFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendUnassignTag:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendUnAssignTagFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendConnectPowerConnection:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendConnectPowerFormat, syncInfo.Details);
						break;

					case SyncIssueType.SendDisconnectPowerConnection:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueSendDisconnectPowerFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveWorkOrder:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveWorkOrderFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveWorkOrderTask:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveWorkOrderTaskFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveRoom:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveRoomFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveRack:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveRackFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveEquipment:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveEquipmentFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveCustomProperty:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveCustomPropertyFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveDevice:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveDeviceFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveEquipmentTag:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveEquipmentTagFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveCatalogTag:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveCatalogTagFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceivePowerCable:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceivePowerCableFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveConnectorRoute:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveConnectorRouteFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveCatalogCategory:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveCatalogCategoryFormat, syncInfo.Details);
						break;

					case SyncIssueType.ReceiveCatalogItem:
						builder.AppendFormat(CultureInfo.CurrentCulture, Resources.StrSynchronizeIssueReceiveCatalogItemFormat, syncInfo.Details);
						break;

					// Unrecognized issue types add no text but still receive the two line breaks
					// below, which leaves an empty gap in the list.
					default:
						break;
				}
				// Two line breaks end each entry and leave one blank line between entries; for
				// example, two issues produce text, newline, blank line, text, newline, blank
				// line.
				builder.AppendLine();
				builder.AppendLine();
			}
			c_txtIssues.Text = builder.ToString();
		}

		/// <summary>
		/// Handled records whether HelpManager opened the topic, and it is set before the base
		/// handler runs so that the base handler sees the result.
		/// </summary>
		protected override void OnOpenHelp(OpenHelpEventArgs e)
		{
			e.Handled = HelpManager.OpenHelp(HelpTopic.Synchronizing);
			base.OnOpenHelp(e);
		}

		/// <summary>
		/// The base handler is not called, so the alarm is not shown while this form is open; the
		/// user gets an information message instead.
		/// </summary>
		protected override void OnViewAlarm(Alarm alarm)
		{
			MessageBox.Show(Resources.StrPleaseFinishSynchronizing, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
		}

		private void c_mnuSave_Click(object sender, EventArgs e)
		{
			// The log file sits in the same directory as the running assembly.
			string trace = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SynchronizeLog.txt");
			// Truncate runs before the new entry is appended, so it acts only on the existing file
			// content, never on the entry written below.
			TextFile.Truncate(trace, 250);
			// Passing true opens the file for appending and creates it if it does not exist; the
			// using block disposes the writer even if a write throws.
			using(StreamWriter writer = new StreamWriter(trace, true))
			{
				// The header uses DateTime.Now in the current culture's default format, so its
				// layout depends on device settings.
				writer.WriteLine("-----" + DateTime.Now.ToString() + "-----");
				writer.WriteLine();
				writer.Write(c_txtIssues.Text);
				writer.Close();
			}
			// Lock the function, to prevent more than one copy
			c_mnuSave.Enabled = false;
			// The menu is disabled only after the write succeeds; if writing throws, the exception
			// leaves this handler and Save stays enabled. The message shows the full log path
			// through the format's single argument.
			MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Resources.StrIssuesSavedFormat, trace), Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);

		}
	}
}
