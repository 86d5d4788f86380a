/*
 * Tests local mode end to end. A server is started, an online log on supplies the LogOnResult, and
 * WebServiceSynchronizer copies both rooms, the catalogs and the work orders into the local
 * database. SQLCompactAdapter then logs on and reads from that database. Changes made while logged
 * on locally are written line by line to the change log file. A later synchronization with
 * sendChanges set replays them to the server, and rejected changes come back as issues.
 * Synchronize blocks on a ManualResetEvent that the progress signal sets when the run ends. LogOff
 * resets the alarm list after each local session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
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
	/// Local mode: synchronization into the local database, local log on, the change log and its replay, against the stand-in server.
	/// </summary>
	[Collection("DataSource")]
	public class SQLCompactTests
	{
		/// <summary>
		/// Identifiers of the two rooms that every synchronization selects; they must match rooms
		/// in the server data.
		/// </summary>
		private static readonly Guid RoomA = new Guid("10000000-0000-0000-0000-000000000001");
		private static readonly Guid StoreRoom = new Guid("10000000-0000-0000-0000-000000000002");

		/// <summary>
		/// Starts a server, logs on online for the log-on result and synchronizes both rooms, the catalogs and the work orders
		/// </summary>
		private static Server StartAndSynchronize(out LogOnIdentity identity, out LogOnResult result, string dataFile = null, string password = "admin")
		{
			// A null dataFile is passed on to Dialogs.Start as it is. The password goes into the
			// identity used both online and locally.
			int port;
			Server server = Dialogs.Start(out port, dataFile);
			identity = new LogOnIdentity("127.0.0.1", port.ToString(), "admin", password, false);
			WebServiceAdapter online = new WebServiceAdapter();
			result = online.LogOn(identity);
			// The online session only supplies the LogOnResult; the synchronizer receives the
			// identity and result and connects on its own.
			online.LogOff();
			// Each test starts with no logged local changes, so counts and replays see only its
			// own.
			File.Delete(SQLCompactFiles.ChangeLogFile);
			// Receive only: nothing is sent, and the first copy must raise no issues.
			Assert.Empty(Synchronize(identity, result, false));
			return server;
		}

		private static List<SyncIssueInfo> Synchronize(LogOnIdentity identity, LogOnResult result, bool sendChanges)
		{
			WebServiceSynchronizer synchronizer = new WebServiceSynchronizer();
			List<SyncIssueInfo> issues = new List<SyncIssueInfo>();
			// Stays Step unless a terminal progress type arrives, and is checked against Success
			// after the wait.
			SyncProgressType end = SyncProgressType.Step;
			ManualResetEvent done = new ManualResetEvent(false);
			Connection<SyncProgressInfo> progress = null;
			Connection<SyncIssueInfo> issue = null;
			Gui.Invoke(delegate
			{
				progress = synchronizer.OnProgressEvent.Connect(p =>
				{
					// An Error report aborts the synchronizer. Success or any later progress type
					// ends the run, records the type and releases the wait.
					if (p.ProgressType == SyncProgressType.Error)
						synchronizer.Abort();
					if (p.ProgressType >= SyncProgressType.Success)
					{
						end = p.ProgressType;
						done.Set();
					}
				});
				// Issues are gathered into the list that Synchronize returns.
				issue = synchronizer.OnIssueEvent.Connect(issues.Add);
			});
			// The selection carries whether logged changes are sent, the two rooms and two further
			// flags set true. A new WorkOrderFilter brings its default statuses.
			synchronizer.Start(identity, result, new SyncSelection(sendChanges, new Guid[] { RoomA, StoreRoom }, true, true), new WorkOrderFilter());
			// Up to one minute for the run. A timeout, or an end other than Success, fails the
			// test before the connections are released.
			Assert.True(done.WaitOne(60000));
			Assert.Equal(SyncProgressType.Success, end);
			progress.Dispose();
			issue.Dispose();
			return issues;
		}

		/// <summary>
		/// Logs off local mode and empties the alarm list its alarm listener filled, for the tests that follow
		/// </summary>
		private static void LogOff(SQLCompactAdapter local)
		{
			local.LogOff();
			MainDispatcher.Dispatch(new AlarmCollectionEvent(new List<Alarm>()));
			Gui.Invoke(delegate { });
		}

		/// <summary>
		/// Runs a getter that fills a list, and returns the labels sorted so that local and online
		/// results compare regardless of order.
		/// </summary>
		private static List<string> Labels(Action<List<RackEquipment>> get)
		{
			List<RackEquipment> items = new List<RackEquipment>();
			get(items);
			return items.Select(i => i.Label).OrderBy(l => l).ToList();
		}

		[Fact]
		public void SynchronizedDatabaseServesLocalLogOnAndRefusesWrongPassword()
		{
			LogOnIdentity identity;
			LogOnResult result;
			using (StartAndSynchronize(out identity, out result))
			{
				// An online session stays open next to the local one, so every local read can be
				// compared with the server.
				WebServiceAdapter online = new WebServiceAdapter();
				online.LogOn(identity);
				SQLCompactAdapter local = new SQLCompactAdapter();
				LogOnResult localResult = local.LogOn(identity);
				try
				{
					// Local log on succeeds without a connection and keeps the role and core
					// version from the synchronized result.
					Assert.True(localResult.Success);
					Assert.False(localResult.ConnectionAvailable);
					Assert.Equal(UserRole.ReadWrite, localResult.UserRole);
					Assert.Equal(result.CoreVersion, localResult.CoreVersion);

					List<Room> rooms = new List<Room>();
					local.GetRooms(rooms);
					Assert.Equal(new[] { "Server Room A", "Store Room" }, rooms.Select(r => r.Label).OrderBy(l => l));
					Room roomA = rooms.Single(r => r.Identifier == RoomA);
					// The floor of Server Room A must list the same labels locally as online.
					List<FloorEquipment> localFloor = new List<FloorEquipment>(), onlineFloor = new List<FloorEquipment>();
					local.GetFloorEquipment(roomA, localFloor);
					online.GetFloorEquipment(roomA, onlineFloor);
					Assert.Equal(onlineFloor.Select(f => f.Label).OrderBy(l => l), localFloor.Select(f => f.Label).OrderBy(l => l));
					// Rack RA01 is compared for both plain rack equipment and containers.
					FloorEquipment rack = localFloor.Single(f => f.Barcode == "RA01");
					Assert.Equal(Labels(l => online.GetRackEquipment(rack, l)), Labels(l => local.GetRackEquipment(rack, l)));
					Assert.Equal(Labels(l => online.GetRackEquipmentContainer(rack, l)), Labels(l => local.GetRackEquipmentContainer(rack, l)));
					// ws1 in lower case finds Web Server 1, which other tests look up as WS1.
					Assert.Equal("Web Server 1", local.GetRackEquipmentByBarcode("ws1").Label);
					Assert.Equal("Enclosure 1", local.GetRackEquipmentByBarcode("BE1").Label);
				}
				finally
				{
					// Logging off here also clears the alarms before the wrong-password checks.
					LogOff(local);
					online.LogOff();
				}

				identity.Password = "wrong";
				// With a wrong password the local adapter throws a SqlCeException with native
				// error 25028. ModelFacade.LogOn with the same identity returns failure instead of
				// throwing.
				Assert.Equal(25028, Assert.Throws<SqlCeException>(() => new SQLCompactAdapter().LogOn(identity)).NativeError);
				Gui.Invoke(() => Assert.False(ModelFacade.LogOn(identity, new SQLCompactAdapter()).Success));
			}
		}

		[Fact]
		public void SynchronizationTakesAPasswordWithASemicolonAndFilesAFloorItemsPropertyUnderIt()
		{
			// Enclosure 1 becomes Rack A01's last item, so Rack A02 and a property of its own follow it.
			XDocument xml = XDocument.Load(Dialogs.ServerData);
			XElement enclosure = xml.Descendants("item").Single(i => (string)i.Attribute("barcode") == "BE1");
			// The parent is read before Remove, which detaches the element.
			XElement rackA01 = enclosure.Parent;
			enclosure.Remove();
			rackA01.Add(enclosure);
			// The new property element becomes RA02's first child.
			xml.Descendants("floor").Single(f => (string)f.Attribute("barcode") == "RA02").AddFirst(
				new XElement("property", new XAttribute("name", "Owner"), new XAttribute("value", "Network")));
			// The semicolon password is given to StartAndSynchronize below, so the server, the
			// synchronization and the local log on all use it.
			xml.Descendants("user").Single(u => (string)u.Attribute("name") == "admin").SetAttributeValue("password", "ad;min");
			string data = Path.GetTempFileName();
			xml.Save(data);
			LogOnIdentity identity;
			LogOnResult result;
			using (StartAndSynchronize(out identity, out result, data, "ad;min"))
			{
				SQLCompactAdapter local = new SQLCompactAdapter();
				Assert.True(local.LogOn(identity).Success);
				try
				{
					List<CustomProperty> properties = new List<CustomProperty>();
					local.GetCustomProperties(local.GetFloorEquipmentByBarcode("RA02"), properties);
					// RA02 gets exactly its own property, and BE1 gets none. BE1 is written just
					// before RA02 in the data, so the property is not filed under the item before
					// it.
					Assert.Equal(new[] { "Owner=Network" }, properties.Select(p => p.Name + "=" + p.Value));
					properties.Clear();
					local.GetCustomProperties(local.GetRackEquipmentByBarcode("BE1"), properties);
					Assert.Empty(properties);
				}
				finally
				{
					LogOff(local);
				}
			}
			// Runs only after the server is disposed.
			File.Delete(data);
		}

		[Fact]
		public void LocalChangesAreLoggedAndReplayedAndRejectedOnesBecomeIssues()
		{
			LogOnIdentity identity;
			LogOnResult result;
			using (StartAndSynchronize(out identity, out result))
			{
				SQLCompactAdapter local = new SQLCompactAdapter();
				local.LogOn(identity);
				// Two renames made locally. AS2 is deleted on the server before the replay, so its
				// update is expected to be rejected.
				RackEquipment webServer = local.GetRackEquipmentByBarcode("WS1");
				RackEquipment appServer = local.GetRackEquipmentByBarcode("AS2");
				local.UpdateRackEquipment(webServer, "Web Server 1b", "WS1B", webServer.PowerRedundancy, webServer.UHeight);
				local.UpdateRackEquipment(appServer, "App Server 2b", "AS2B", appServer.PowerRedundancy, appServer.UHeight);
				Assert.Equal("Web Server 1b", local.GetRackEquipment(webServer.Identifier).Label);
				List<DALDARA.Mobile.Model.WorkOrder> workOrders = new List<DALDARA.Mobile.Model.WorkOrder>();
				local.GetFilteredWorkOrders(new WorkOrderFilter(), workOrders);
				List<DALDARA.Mobile.Model.WorkOrderTask> tasks = new List<DALDARA.Mobile.Model.WorkOrderTask>();
				local.GetWorkOrderTasks(workOrders.Single(w => w.OrderNumber == 1002), tasks);
				// Completing the cable task of order 1002 is the third logged change.
				local.UpdateWorkOrderTask(tasks.Single(t => t.TaskType == WorkOrderTaskType.ConnectCableTask), WorkOrderTaskStatus.Completed);
				LogOff(local);
				// One line per change, in the order made, each starting with the operation's
				// element.
				string[] log = File.ReadAllLines(SQLCompactFiles.ChangeLogFile);
				Assert.Equal(3, log.Length);
				Assert.StartsWith("<UpdateRackEquipment>", log[0]);

				WebServiceAdapter online = new WebServiceAdapter();
				online.LogOn(identity);
				// SW1 is deleted online as well as AS2. The expected issues are the AS2 update and
				// the task update, while the WS1 rename goes through.
				online.DeleteRackEquipment(online.GetRackEquipmentByBarcode("AS2"));
				online.DeleteRackEquipment(online.GetRackEquipmentByBarcode("SW1"));
				// This time sendChanges is true, so the change log is replayed before receiving.
				List<SyncIssueInfo> issues = Synchronize(identity, result, true);

				Assert.Equal("Web Server 1b", online.GetRackEquipmentByBarcode("WS1B").Label);
				online.LogOff();
				Assert.Equal(new[] { SyncIssueType.SendUpdateEquipment, SyncIssueType.SendUpdateWorkOrderTask }, issues.Select(i => i.IssueType).ToArray());
				// A finished replay removes the change log file, even when some changes were
				// rejected.
				Assert.False(File.Exists(SQLCompactFiles.ChangeLogFile));
				// the issue list names each rejected change
				Gui.Invoke(delegate
				{
					using (SynchronizeIssueForm form = new SynchronizeIssueForm(new Collection<SyncIssueInfo>(issues)))
					{
						// The issue text names the item by its new label and barcode, and a later
						// part mentions the task update; (.|\n)* lets the match cross lines.
						Assert.Matches("App Server 2b \\(AS2B\\)(.|\\n)*update task", TestSupport.Field<Control>(form, "c_txtIssues").Text);
					}
				});
			}
		}

		[Fact]
		public void ExecutingAPendingAddOfflineCompletesItsTask()
		{
			LogOnIdentity identity;
			LogOnResult result;
			using (StartAndSynchronize(out identity, out result))
			{
				SQLCompactAdapter local = new SQLCompactAdapter();
				local.LogOn(identity);
				try
				{
					RackEquipment storage = local.GetRackEquipmentByBarcode("ST1");
					// ST1 is pending add in the server data. Executing it locally makes it
					// existing, completes the add task of order 1001, and logs an ExecuteChange
					// entry.
					Assert.Equal(EquipmentStage.PendingAdd, storage.Stage);
					local.ExecuteChange(storage);
					Assert.Equal(EquipmentStage.Existing, local.GetRackEquipment(storage.Identifier).Stage);

					List<DALDARA.Mobile.Model.WorkOrder> workOrders = new List<DALDARA.Mobile.Model.WorkOrder>();
					local.GetFilteredWorkOrders(new WorkOrderFilter(), workOrders);
					List<DALDARA.Mobile.Model.WorkOrderTask> tasks = new List<DALDARA.Mobile.Model.WorkOrderTask>();
					local.GetWorkOrderTasks(workOrders.Single(w => w.OrderNumber == 1001), tasks);
					Assert.Equal(WorkOrderTaskStatus.Completed, tasks.Single(t => t.TaskType == WorkOrderTaskType.AddTask).Status);
					Assert.Contains("<ExecuteChange>", File.ReadAllText(SQLCompactFiles.ChangeLogFile));
				}
				finally
				{
					LogOff(local);
				}
			}
		}
	}
}
