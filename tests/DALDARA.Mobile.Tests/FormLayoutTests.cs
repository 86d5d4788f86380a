/*
 * Opens every form of the main application on the GUI thread against a server started on a free
 * local port, and checks that each visible control has a positive size and lies inside its
 * parent's client area. Check walks the control tree recursively and adds each fault to m_faults
 * instead of asserting, so one run reports every misplaced control at once in the final
 * Assert.Empty. Open builds one form, shows it, requires its client size, checks it, then closes
 * and disposes it. After log-on, the model objects the constructors need are looked up by barcode,
 * and the test waits for alarms so the alarm forms have one to show. MainForm goes last, because
 * it asks for a log-on as it loads and needs a timer to answer it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.SQLCompact;
using DALDARA.Mobile.StandInServer;
using DALDARA.Mobile.WebService;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// Every form of the program opens with its layout from its .resx, on data from the stand-in server.
	/// </summary>
	[Collection("DataSource")]
	public class FormLayoutTests
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so this list starts empty for every fact.
		/// </summary>
		private readonly List<string> m_faults = new List<string>();

		/// <summary>
		/// Notes each shown control that is empty or leaves its parent's client area.
		/// </summary>
		private void Check(Control parent, string path)
		{
			foreach (Control control in parent.Controls)
			{
				// A hidden control is skipped together with its whole subtree, because the
				// recursion below is never reached for it.
				if (!control.Visible)
				{
					continue;
				}
				// Bounds are in the parent's client coordinates, the same space as
				// ClientRectangle. For example, a control at (0,250) with size 240×20 in a 240×268
				// area ends at 270, so it is recorded.
				Rectangle area = parent.ClientRectangle;
				if (control.Width <= 0 || control.Height <= 0 || !area.Contains(control.Bounds))
				{
					m_faults.Add(path + "." + control.Name + " " + control.Bounds + " outside " + area.Size);
				}
				// The path grows one name per level, giving entries such as
				// "AboutForm.panel1.label2".
				Check(control, path + "." + control.Name);
			}
		}

		private void Open(Func<Form> create)
		{
			// The factory runs inside the using, so the form is disposed even when the size
			// assertion throws.
			using (Form form = create())
			{
				form.Show();
				// Unlike the layout faults, a wrong client size fails at once; Gui.Invoke rethrows
				// it on the test thread.
				Assert.Equal(new Size(240, 268), form.ClientSize);
				Check(form, form.GetType().Name);
				form.Close();
			}
		}

		[Fact]
		public void EveryFormOpensWithItsControlsInsideItsClientArea()
		{
			int port = TestSupport.FreePort();
			LogOnIdentity identity = new LogOnIdentity("127.0.0.1", port.ToString(), "admin", "admin", false);
			using (Server.Start(port))
			{
				Gui.Invoke(delegate { Assert.True(ModelFacade.LogOn(identity, new WebServiceAdapter()).Success); });
				// Polls up to 300 × 100 ms, so about 30 s, until the alarm monitor holds an alarm.
				// AlarmDetailsForm takes First() of the alarms, which throws on an empty list. The
				// loop runs on the test thread, so the GUI thread's message loop stays free
				// meanwhile.
				for (int i = 0; i < 300 && ModelFacade.AlarmMonitor.AlarmCount == 0; i++)
				{
					Thread.Sleep(100);
				}
				Gui.Invoke(delegate
				{
					// These barcodes must exist in the server's data, or the lookups leave nulls
					// for the constructors below.
					FloorEquipment rack = ModelFacade.GetFloorEquipmentByBarcode("RA01");
					Room room = rack.GetParentRoom();
					RackEquipment server = ModelFacade.GetRackEquipmentByBarcode("WS1");
					RackEquipment enclosure = ModelFacade.GetRackEquipmentByBarcode("BE1");
					RackEquipmentContainerItem blade = ModelFacade.GetBladeByBarcode("BL1");
					Model.WorkOrder workOrder = ModelFacade.WorkOrderContainer.GetFilteredWorkOrders(null).First();
					// One add record serves all the add-wizard forms. Its catalog item is the
					// first match for "BL460c", and First() throws if there is none.
					AddMoveRackEquipmentRecord record = new AddMoveRackEquipmentRecord(server, room, rack, null, null);
					record.CatalogItemToAdd = ModelFacade.ProductCatalog.GetFilteredCatalogItems("BL460c", null).First();
					CertificateDetail certificate = new CertificateDetail(X509Certificate.CreateFromCertFile("localhost.cer"));

					// Each lambda builds its form inside Open, so a constructor exception surfaces
					// through Gui.Invoke and stops the test.
					Open(() => new AboutForm(ModelFacade.LogOnResult, identity));
					Open(() => new AddBladePropertyForm(record));
					Open(() => new AddRackEquipmenEditForm(record));
					Open(() => new AddRackEquipmentBrowseForm(rack, null, null, null));
					Open(() => new AddRackEquipmentCatalogPropertyForm(record, "Name", "Value", new List<string>()));
					Open(() => new AddRackEquipmentCatalogPropertyListForm(record));
					Open(() => new AddRackEquipmentForm(room, rack, null, null));
					Open(() => new AddRackEquipmentLocationForm(record));
					Open(() => new AddRackEquipmentSearchForm(rack, null));
					Open(() => new AlarmDetailsForm(ModelFacade.AlarmMonitor.GetAlarms(null).First()));
					Open(() => new AlarmListForm());
					Open(() => new AuditRackForm(rack));
					Open(() => new BrowseRoomContentForm(room));
					Open(() => new BrowseRoomsForm());
					Open(() => new ConnectionsForm());
					Open(() => new CustomPropertyForm(server, null));
					Open(() => new CustomPropertyListForm(server));
					Open(() => new DeviceDetailsForm(server.GetDevice()));
					Open(() => new FloorEquipmentDetailsForm(rack, room));
					Open(() => new FloorEquipmentEditForm(rack));
					Open(() => new LocationSelectForm());
					Open(() => new LocationSelectRackForm(room));
					Open(() => new NetworkListForm(server));
					Open(() => new PowerConsumerForm(server, rack));
					Open(() => new PowerDistributorForm(ModelFacade.GetRackEquipmentByBarcode("PDU1"), rack));
					Open(() => new RackEquipmentContainerItemDetailsForm(blade, enclosure, rack, room));
					Open(() => new RackEquipmentContainerView(enclosure, rack, room));
					Open(() => new RackEquipmentDetailsForm(server, rack, room));
					Open(() => new RackEquipmentEditForm(server));
					Open(() => new RackEquipmentMoveForm(server, rack, room));
					Open(() => new RackViewForm(rack, room));
					Open(() => new SearchBarcodeForm());
					Open(() => new SslCertificateAcceptForm(certificate));
					Open(() => new SslCertificateDetailsForm(certificate));
					Open(() => new SslCertificateListForm());
					Open(() => new SynchronizeForm(SynchronizeMode.ServerToLocal));
					Open(() => new SynchronizeIssueForm(new Collection<SyncIssueInfo>()));
					Open(() => new TagListCatalogForm(null, server));
					Open(() => new TagListEquipmentForm(server));
					Open(() => new WorkOrderFilterForm());
					Open(() => new WorkOrderForm(workOrder));
					Open(() => new WorkOrderListForm());
					Open(() => new LogOnForm());

					// MainForm asks for the log-on modally as it loads; a timer accepts it (the test is logged on), closing logs off
					using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
					using (MainForm main = new MainForm())
					{
						timer.Interval = 100;
						// The timer ticks on the GUI thread while the modal log-on dialog runs its
						// own loop. Setting DialogResult there closes the dialog, and stopping the
						// timer first keeps it from closing a later LogOnForm.
						timer.Tick += delegate
						{
							Form logOn = Application.OpenForms.OfType<LogOnForm>().FirstOrDefault();
							if (logOn != null)
							{
								timer.Stop();
								logOn.DialogResult = DialogResult.OK;
							}
						};
						timer.Start();
						// Show does not return until the modal log-on started during loading has
						// been answered by the timer.
						main.Show();
						// Check is used instead of Open, so MainForm's client size is not
						// asserted.
						Check(main, "MainForm");
						main.Close();
					}
				});
				// Log-off runs before the server's using block ends and disposes the server.
				Gui.Invoke(ModelFacade.LogOff);
			}
			// The layout faults are asserted only after everything has been opened and the server
			// is gone, so the message lists every fault.
			Assert.Empty(m_faults);
		}
	}
}
