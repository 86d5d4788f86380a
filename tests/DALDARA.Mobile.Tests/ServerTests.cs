/*
 * Tests WebServiceAdapter online. Start runs a fresh server on its own port through Dialogs.Start
 * and builds an admin identity for it, and every test disposes its server through using. Most
 * tests log on with a WebServiceAdapter directly. One goes through ModelFacade inside Gui.Invoke,
 * so that updates and alarms reach the cached model. That test waits for those results with
 * WaitFor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.StandInServer;
using DALDARA.Mobile.WebService;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// The web-service adapter online against the stand-in server, each test on a fresh server.
	/// </summary>
	[Collection("DataSource")]
	public class ServerTests
	{
		private static Server Start(out LogOnIdentity identity)
		{
			int port;
			Server server = Dialogs.Start(out port);
			identity = new LogOnIdentity("127.0.0.1", port.ToString(), "admin", "admin", false);
			return server;
		}

		private static void WaitFor(Func<bool> condition)
		{
			// Checks up to 300 times, 100 ms apart, about 30 seconds in all. The final assert
			// checks once more, so a condition that turns true at the end still passes.
			for (int i = 0; i < 300 && !condition(); i++)
			{
				Thread.Sleep(100);
			}
			Assert.True(condition());
		}

		[Fact]
		public void LogOnReportsRoleAndModulesAndRefusesWrongPassword()
		{
			LogOnIdentity identity;
			using (Start(out identity))
			{
				WebServiceAdapter adapter = new WebServiceAdapter();
				LogOnResult result = adapter.LogOn(identity);
				adapter.LogOff();

				Assert.True(result.Success);
				Assert.Equal(UserRole.ReadWrite, result.UserRole);
				Assert.Equal("1.0.0.0", result.CoreVersion);
				// Both feature flags come back enabled for the default server data.
				Assert.True(result.ChangeFeatureEnabled && result.CapacityFeatureEnabled);

				identity.Password = "wrong";
				// A wrong password raises a WebException whose response carries HTTP 401.
				WebException refused = Assert.Throws<WebException>(() => new WebServiceAdapter().LogOn(identity));
				Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
			}
		}

		[Fact]
		public void RoomsAndTheirContentReadBack()
		{
			LogOnIdentity identity;
			using (Start(out identity))
			{
				WebServiceAdapter adapter = new WebServiceAdapter();
				adapter.LogOn(identity);
				try
				{
					List<Room> rooms = new List<Room>();
					adapter.GetRooms(rooms);
					Room serverRoom = rooms.Single(r => r.Label == "Server Room A");
					Room storeRoom = rooms.Single(r => r.RoomType == RoomType.StoreRoom);

					List<FloorEquipment> floor = new List<FloorEquipment>();
					adapter.GetFloorEquipment(serverRoom, floor);
					FloorEquipment rack = floor.Single(f => f.Label == "Rack A01");
					// Rack A01 is one of three floor items in Server Room A.
					Assert.Equal(3, floor.Count);

					List<RackEquipment> items = new List<RackEquipment>();
					adapter.GetRackEquipment(rack, items);
					RackEquipment server = items.Single(i => i.Label == "Web Server 1");
					// Enclosures are left out of GetRackEquipment. They come from
					// GetRackEquipmentContainer, and their blades from
					// GetRackEquipmentContainerItem.
					Assert.DoesNotContain(items, i => i.Label == "Enclosure 1");

					List<RackEquipment> enclosures = new List<RackEquipment>();
					adapter.GetRackEquipmentContainer(rack, enclosures);
					List<RackEquipmentContainerItem> blades = new List<RackEquipmentContainerItem>();
					adapter.GetRackEquipmentContainerItem(enclosures.Single(), blades);
					Assert.Equal(new[] { "Blade 1", "Blade 2" }, blades.Select(b => b.Label).OrderBy(l => l));

					List<CustomProperty> properties = new List<CustomProperty>();
					adapter.GetCustomProperties(server, properties);
					Assert.Contains(properties, p => p.Name == "Owner" && p.Value == "IT");
					List<PowerCable> cables = new List<PowerCable>();
					adapter.GetPowerCables(server, cables);
					Assert.Single(cables);

					List<RackEquipmentContainerItem> stored = new List<RackEquipmentContainerItem>();
					// Given the store room, the same call returns the spare blade kept there.
					adapter.GetRackEquipmentContainerItem(storeRoom, stored);
					Assert.Equal("Spare Blade", stored.Single().Label);
					Assert.Equal("Rack A01", adapter.GetParentFloorEquipment(server).Label);

					// a catalog item reads back with its fields in their places; an executed move keeps the barcode
					List<CatalogItem> found = new List<CatalogItem>();
					adapter.GetFilteredCatalogItems("DL380", found);
					// Joining model name, part number and manufacturer checks that each value sits
					// in its own field.
					Assert.Equal("ProLiant DL380 DL380-G9 HP", found.Select(c => c.ModelName + " " + c.PartNumber + " " + c.Manufacturer).Single());
					// Executing DB Server's pending change moves it to Rack A02, and it is still
					// found by barcode DB1.
					adapter.ExecuteChange(items.Single(i => i.Label == "DB Server"));
					Assert.Equal("Rack A02", adapter.GetParentFloorEquipment(adapter.GetRackEquipmentByBarcode("DB1")).Label);
				}
				finally
				{
					adapter.LogOff();
				}
			}
		}

		[Fact]
		public void UpdatedLabelIsReadBackAndReachesTheModelAsAnEvent()
		{
			LogOnIdentity identity;
			using (Server server = Start(out identity))
			{
				RackEquipment cached = null;
				// Logged on through ModelFacade so that the model's alarm monitor and cache take
				// part.
				Gui.Invoke(delegate { Assert.True(ModelFacade.LogOn(identity, new WebServiceAdapter()).Success); });
				try
				{
					// the listener fetches the active alarms once it has registered for events
					WaitFor(() => ModelFacade.AlarmMonitor.AlarmCount > 0);
					Gui.Invoke(delegate
					{
						cached = ModelFacade.GetRackEquipmentByBarcode("SW1");
						// UpdateEquipment reports success. The adapter read below sees the new
						// label at once, while the cached object changes only when the event
						// arrives, hence the wait.
						Assert.True(cached.UpdateEquipment("Core switch", "SW1"));
					});

					Assert.Equal("Core switch", ModelFacade.DataSourceAdapter.GetRackEquipment(cached.Identifier).Label);
					WaitFor(() => cached.Label == "Core switch");
					// a resolved alarm leaves the list
					server.Command("resolve A-1");
					WaitFor(() => ModelFacade.AlarmMonitor.AlarmCount == 0);
				}
				finally
				{
					Gui.Invoke(ModelFacade.LogOff);
				}
			}
		}

		[Fact]
		public void CompletedRemoveTaskIsStoredAndRemovesItsEquipment()
		{
			LogOnIdentity identity;
			using (Start(out identity))
			{
				WebServiceAdapter adapter = new WebServiceAdapter();
				adapter.LogOn(identity);
				try
				{
					List<DALDARA.Mobile.Model.WorkOrder> workOrders = new List<DALDARA.Mobile.Model.WorkOrder>();
					adapter.GetFilteredWorkOrders(new WorkOrderFilter(), workOrders);
					DALDARA.Mobile.Model.WorkOrder workOrder = workOrders.Single(w => w.OrderNumber == 1003);
					List<DALDARA.Mobile.Model.WorkOrderTask> tasks = new List<DALDARA.Mobile.Model.WorkOrderTask>();
					adapter.GetWorkOrderTasks(workOrder, tasks);
					DALDARA.Mobile.Model.WorkOrderTask remove = tasks.Single(t => t.TaskType == WorkOrderTaskType.RemoveTask);
					// The source item exists before the task is completed and is gone afterwards:
					// completing a remove task deletes its equipment on the server.
					Assert.NotNull(adapter.GetRackEquipment(remove.SourceItemIdentifier));

					adapter.UpdateWorkOrderTask(remove, WorkOrderTaskStatus.Completed);

					tasks.Clear();
					adapter.GetWorkOrderTasks(workOrder, tasks);
					Assert.Equal(WorkOrderTaskStatus.Completed, tasks.Single(t => t.TaskType == WorkOrderTaskType.RemoveTask).Status);
					Assert.Null(adapter.GetRackEquipment(remove.SourceItemIdentifier));
				}
				finally
				{
					adapter.LogOff();
				}
			}
		}
	}
}
