/*
 * Opens forms on the GUI thread against a model whose adapter records calls instead of reaching a
 * server. LogOn builds that adapter through the private static ModelTests.Adapter. The handler it
 * gets adds each call's name to m_calls, answers LogOn with a successful read-write result, and
 * passes every other call to the test's own handler. Each test's handler supplies data by filling
 * the collection passed in args or by returning an object, and writes down the write calls as
 * strings to compare at the end. Rack and Equipment build model objects that differ only in
 * barcode, label, type and bottom U position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.MainApplication;
using DALDARA.Mobile.Model;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// The forms of DALDARA.Mobile.MainApplication that list alarms, racks and network routes, edit custom properties and place equipment,
	/// run on the GUI thread against an adapter that records the Model's calls.
	/// </summary>
	[Collection("DataSource")]
	public class MainFormsTests
	{
		/// <summary>
		/// Names of every adapter call in order, including LogOn.
		/// </summary>
		private readonly List<string> m_calls = new List<string>();

		private void LogOn(Func<string, object[], object> handler)
		{
			// Ensures the GUI thread and MainDispatcher exist before the model logs on from the
			// test thread.
			Gui.Invoke(delegate { });
			Func<string, object[], object> logged = (name, args) =>
			{
				m_calls.Add(name);
				return name == "LogOn" ? new LogOnResult(true, UserRole.ReadWrite, "", "", "", true) : handler(name, args);
			};
			// Adapter is a private static method of ModelTests, so it is reached through
			// reflection and handed the recording handler.
			IDataSourceAdapter adapter = (IDataSourceAdapter)typeof(ModelTests).GetMethod("Adapter", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { logged });
			ModelFacade.LogOn(new LogOnIdentity("127.0.0.1", "8080", "user", "pw", false), adapter);
		}

		/// <summary>
		/// Reads a private instance field declared on the given type, which is passed explicitly
		/// rather than taken from the owner.
		/// </summary>
		private static T Field<T>(object owner, Type type, string name)
		{
			return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static FloorEquipment Rack(string barcode)
		{
			// The final 42 is the value RackViewForm later shows as the rack picture's UPositions.
			return new FloorEquipment(Guid.NewGuid(), FloorEquipmentType.Rack, "R-" + barcode, barcode, "", "Rack", "", "Row A", 1, "", "", 42);
		}

		private static RackEquipment Equipment(string label, RackEquipmentType type, int bottomU)
		{
			return new RackEquipment(Guid.NewGuid(), RackEquipmentPowerType.Unspecified, type, label, "", "", "", "", "1U", "", Guid.Empty,
				EquipmentStage.Existing, RackMountPosition.Front, bottomU, 1, PowerRedundancy.None, 0, new[] { RackMountPosition.Front }, null);
		}

		[Fact]
		public void AlarmListRefreshShowsTheActiveAlarmsMostSevereFirst()
		{
			LogOn((name, args) =>
			{
				if (name == "GetAllActiveAlarms")
				{
					ICollection<Alarm> alarms = (ICollection<Alarm>)args[0];
					alarms.Add(new Alarm("a1", AlarmState.Active, AlarmSeverity.Warning, new DateTime(2024, 5, 1, 10, 0, 0), DateTime.MinValue, "Door open", "", "", "", AlarmEquipmentType.None, Guid.Empty));
					// The Error alarm is an hour older than the Warning, yet it is expected first,
					// so the order comes from severity rather than time.
					alarms.Add(new Alarm("a2", AlarmState.Active, AlarmSeverity.Error, new DateTime(2024, 5, 1, 9, 0, 0), DateTime.MinValue, "Power lost", "", "", "", AlarmEquipmentType.None, Guid.Empty));
				}
				return null;
			});
			Gui.Invoke(delegate
			{
				using (AlarmListForm form = new AlarmListForm())
				{
					form.Show();
					Field<MenuItem>(form, typeof(AlarmListForm), "c_mnuRefresh").PerformClick();
					Assert.Equal(new[] { "Power lost", "Door open" }, Field<SelectionList>(form, typeof(AlarmListForm), "c_listAlarms").Items.Select(i => i.Header));
					form.Close();
				}
			});
			Assert.Contains("GetAllActiveAlarms", m_calls);
		}

		[Fact]
		public void RackViewListsTheRackEquipmentTopDownBesideTheRackPicture()
		{
			FloorEquipment rack = Rack("B-R1");
			LogOn((name, args) =>
			{
				// Only the rack overload, whose first argument is a FloorEquipment, is answered
				// with content.
				if (name == "GetRackEquipment" && args[0] is FloorEquipment)
				{
					ICollection<RackEquipment> content = (ICollection<RackEquipment>)args[1];
					content.Add(Equipment("enclosure", RackEquipmentType.RackEquipmentContainer, 10));
					// The enclosure, a RackEquipmentContainer, should be drawn as a blade
					// enclosure and the plain server should not.
					content.Add(Equipment("server", RackEquipmentType.RackEquipment, 2));
				}
				return null;
			});
			Gui.Invoke(delegate
			{
				using (Form form = UIHelpers.GetDefaultFloorEquipmentForm(rack, null))
				{
					Assert.IsType<RackViewForm>(form);
					// Each line is an item's header and its U-position text, higher positions
					// first.
					Assert.Equal(new[] { "enclosure|U-10 Front", "server|U-2 Front" }, TestSupport.Lines(Field<SelectionList>(form, typeof(RackViewForm), "c_listEquipment")));
					RackControl picture = Field<RackControl>(form, typeof(RackViewForm), "c_rackControl");
					Assert.Equal(42, picture.UPositions);
					Assert.Equal(new[] { "10 True", "2 False" }, picture.Items.Select(i => i.BottomUPosition + " " + i.IsBladeEnclosure));
				}
			});
		}

		[Fact]
		public void NetworkListShowsTheConnectorRoutesSortedByPort()
		{
			RackEquipment server = Equipment("server", RackEquipmentType.RackEquipment, 1);
			LogOn((name, args) =>
			{
				if (name == "GetConnectorRoutes")
				{
					ICollection<ConnectorRoute> routes = (ICollection<ConnectorRoute>)args[1];
					routes.Add(new ConnectorRoute(server.Identifier, 2, "RJ45", "Switch A port 7"));
					// Port 2 is added before port 1, so the expected order shows the form sorting
					// by port.
					routes.Add(new ConnectorRoute(server.Identifier, 1, "RJ45", "Patch panel 3"));
				}
				return null;
			});
			Gui.Invoke(delegate
			{
				using (NetworkListForm form = new NetworkListForm(server))
				{
					Assert.Equal(new[] { "RJ45 1|Patch panel 3", "RJ45 2|Switch A port 7" }, TestSupport.Lines(Field<SelectionList>(form, typeof(NetworkListForm), "c_listRoutes")));
				}
			});
		}

		[Fact]
		public void CustomPropertyEditReplacesThePropertyWithTheNewValue()
		{
			RackEquipment server = Equipment("server", RackEquipmentType.RackEquipment, 1);
			List<string> changes = new List<string>();
			LogOn((name, args) =>
			{
				if (name == "DeleteCustomProperty")
					changes.Add("delete " + ((CustomProperty)args[0]).Name);
				if (name == "AddCustomProperty")
					changes.Add("add " + args[1] + "=" + args[2]);
				return null;
			});
			Gui.Invoke(delegate
			{
				using (CustomPropertyForm form = new CustomPropertyForm(server, new CustomProperty(server.Identifier, "Owner", "ann")))
				{
					// The existing property Owner=ann is edited to bob before OK.
					Field<TextBox>(form, typeof(CustomPropertyForm), "c_txtValue").Text = "bob";
					Field<MenuItem>(form, typeof(CustomPropertyForm), "c_mnuOk").PerformClick();
					Assert.Equal(DialogResult.OK, form.DialogResult);
				}
			});
			Assert.Equal(new[] { "delete Owner", "add Owner=bob" }, changes);
		}

		[Fact]
		public void AddWizardLastStepPlacesTheItemInTheFirstFreeUPositionThenNamesIt()
		{
			FloorEquipment rack = Rack("B-R1");
			List<string> changes = new List<string>();
			LogOn((name, args) =>
			{
				if (name == "GetRackEquipment" && args[0] is FloorEquipment)
					((ICollection<RackEquipment>)args[1]).Add(Equipment("server", RackEquipmentType.RackEquipment, 1));
				if (name == "AddRackEquipment")
				{
					changes.Add("add " + args[2] + " U" + args[3]);
					// The returned equipment stands at the chosen U, so the wizard can go on to
					// name it and attach its properties.
					return Equipment("", RackEquipmentType.RackEquipment, (int)args[3]);
				}
				if (name == "UpdateRackEquipment")
					changes.Add("name " + args[1] + " " + args[2]);
				if (name == "AddCatalogProperties")
					changes.Add("properties " + ((ICollection<CatalogProperty>)args[1]).Count);
				return null;
			});
			AddMoveRackEquipmentRecord record = new AddMoveRackEquipmentRecord();
			record.FloorEquipment = rack;
			record.CatalogItemToAdd = new CatalogItemRackEquipment(Guid.NewGuid(), "c1", "2U server", "", "", RackEquipmentPowerType.Unspecified, RackEquipmentType.RackEquipment, 2, 0, new[] { RackMountPosition.Front }, null);
			record.Label = "web1";
			record.Barcode = "B-W1";
			record.CatalogProperties = new List<CatalogProperty> { new CatalogProperty("Owner", "ann") };
			Gui.Invoke(delegate
			{
				using (AddRackEquipmentLocationForm form = new AddRackEquipmentLocationForm(record))
				{
					Field<MenuItem>(form, typeof(AddRackEquipmentLocationForm), "c_mnuOk").PerformClick();
					Assert.Equal(DialogResult.OK, form.DialogResult);
				}
			});
			// Placing comes first, then naming with the label and barcode, then the record's one
			// catalog property.
			Assert.Equal(new[] { "add Front U2", "name web1 B-W1", "properties 1" }, changes);
		}

		[Fact]
		public void MoveToAScannedRackMovesTheEquipmentThere()
		{
			FloorEquipment from = Rack("B-R1");
			FloorEquipment to = Rack("B-R2");
			RackEquipment server = Equipment("server", RackEquipmentType.RackEquipment, 5);
			List<string> changes = new List<string>();
			LogOn((name, args) =>
			{
				if (name == "GetFloorEquipmentByBarcode")
					return "B-R2".Equals(args[0]) ? to : null;
				if (name == "MoveEquipment")
					changes.Add(((FloorEquipment)args[1]).Barcode + " " + args[2] + " U" + args[3]);
				return null;
			});
			Gui.Invoke(delegate
			{
				using (RackEquipmentMoveForm form = new RackEquipmentMoveForm(server, from, null))
				{
					// A scan of B-R2 is delivered to the form, which looks up the target rack by
					// that barcode.
					TestSupport.ReadId(form, "B-R2");
					Field<MenuItem>(form, typeof(AddRackEquipmentLocationForm), "c_mnuOk").PerformClick();
				}
			});
			// The server keeps its Front mount and its U5 position in the scanned rack.
			Assert.Equal(new[] { "B-R2 Front U5" }, changes);
		}
	}
}
