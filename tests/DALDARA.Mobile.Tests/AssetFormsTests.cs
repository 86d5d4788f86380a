using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.MainApplication;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;
using Xunit;

namespace DALDARA.Mobile.Tests
{
	/// <summary>
	/// The asset management forms of DALDARA.Mobile.MainApplication on the stand-in server's data: rooms, floor equipment, blades,
	/// audit, power, tags, devices and alarms.
	/// </summary>
	[Collection("DataSource")]
	public class AssetFormsTests
	{
		/// <summary>
		/// Gives the lines of the form's SelectionList with that field name; the assertions expect
		/// each line as two texts joined by a bar, with an empty second part where an entry has
		/// none.
		/// </summary>
		private static string[] Lines(Form form, string list)
		{
			return TestSupport.Lines(TestSupport.Field<SelectionList>(form, list));
		}

		/// <summary>
		/// PerformClick raises the item's Click event synchronously, so the form's handler has
		/// finished before the next assertion runs.
		/// </summary>
		private static void Click(Form form, string menuItem)
		{
			TestSupport.Field<MenuItem>(form, menuItem).PerformClick();
		}

		[Fact]
		public void BrowseRoomsListsTheRoomsAndASearchedBarcodeOpensOrOffersToAddOrIsRefused()
		{
			Dialogs.LoggedOn(delegate
			{
				using (BrowseRoomsForm rooms = new BrowseRoomsForm())
				{
					Assert.Equal(new[] { "Store Room|Building 1, Basement", "Server Room A|Building 1, Floor 2" }, Lines(rooms, "c_listRooms"));
					// Each search runs inside Answer with no answers given, so every form or
					// message box its OK opens is recorded in order and then closed with Cancel.
					List<string> shown = Dialogs.Answer(delegate
					{
						// There are three cases: WS1 exists and opens its details form, NEW-1 is
						// unknown and brings the offer to add it, and the empty barcode is refused
						// as not valid.
						foreach (string barcode in new[] { "WS1", "NEW-1", "" })
						{
							using (SearchBarcodeForm search = new SearchBarcodeForm())
							{
								TestSupport.Field<TextBox>(search, "c_txtBarcode").Text = barcode;
								Click(search, "c_mnuOk");
							}
						}
					});
					Assert.Equal(new[] { "RackEquipmentDetailsForm", string.Format(Resources.StrEquipmentBarcodeNotFoundAddFormat, "NEW-1"), Resources.StrBarcodeNotValid }, shown);
				}
			});
		}

		[Fact]
		public void RoomContentListsByRowRacksOnlyOrAllAndTheStoreRoomsContent()
		{
			Dialogs.LoggedOn(delegate
			{
				// The server room is reached as the parent room of rack RA01, so the test needs no
				// room identifier.
				Room serverRoom = ModelFacade.GetFloorEquipmentByBarcode("RA01").GetParentRoom();
				using (BrowseRoomContentForm form = new BrowseRoomContentForm(serverRoom))
				{
					Click(form, "c_mnuShowAll");
					Assert.Equal(new[] { "Rack A01|Row A-1", "Rack A02|Row A-2", "CRAC 1|Row B-1" }, Lines(form, "c_listRoomContent"));
					BoxMenu rows = TestSupport.Field<BoxMenu>(form, "c_boxRowName");
					Assert.Equal(new[] { Resources.StrAll, "Row A", "Row B" }, rows.Items.Select(i => i.Text));
					// Index 2 is Row B in the box asserted above (All, Row A, Row B), so Show All
					// keeps only CRAC 1.
					rows.SelectedIndex = 2;
					Click(form, "c_mnuShowAll");
					Assert.Equal(new[] { "CRAC 1|Row B-1" }, Lines(form, "c_listRoomContent"));
					// Back on All, Show Racks drops CRAC 1 and keeps the two racks.
					rows.SelectedIndex = 0;
					Click(form, "c_mnuShowRacks");
					Assert.Equal(new[] { "Rack A01|Row A-1", "Rack A02|Row A-2" }, Lines(form, "c_listRoomContent"));
					Click(form, "c_mnuShowAll");
				}
				// Single fails the test unless the data holds exactly one store room; that room's
				// content lines have an empty second part.
				Room storeRoom = ModelFacade.RoomContainer.GetRooms(null).Single(r => r.RoomType == RoomType.StoreRoom);
				using (BrowseRoomContentForm form = new BrowseRoomContentForm(storeRoom))
				{
					Assert.Equal(new[] { "Spare Server|", "Spare Blade|" }, Lines(form, "c_listRoomContent"));
				}
			});
		}

		[Fact]
		public void FloorEquipmentEditStoresANewNameAndBarcodeAndRefusesABarcodeInUse()
		{
			Dialogs.LoggedOn(delegate
			{
				FloorEquipment crac = ModelFacade.GetFloorEquipmentByBarcode("CRAC1");
				using (FloorEquipmentEditForm form = new FloorEquipmentEditForm(crac))
				{
					TestSupport.Field<TextBox>(form, "c_txtName").Text = "CRAC 2";
					// RA02 is a barcode already in use, so OK is expected to show the
					// barcode-exists message and leave DialogResult at None, which keeps the form
					// open for the second try with CRAC2.
					TestSupport.Field<TextBox>(form, "c_txtBarcode").Text = "RA02";
					Assert.Equal(new[] { string.Format(Resources.StrBarcodeExistsFormat, "RA02") }, Dialogs.Answer(() => Click(form, "c_mnuOk")));
					Assert.Equal(DialogResult.None, form.DialogResult);
					TestSupport.Field<TextBox>(form, "c_txtBarcode").Text = "CRAC2";
					Click(form, "c_mnuOk");
					Assert.Equal(DialogResult.OK, form.DialogResult);
				}
				// Reading the equipment back by identifier checks what the server stored, not the
				// crac object that the form was given.
				FloorEquipment stored = ModelFacade.DataSourceAdapter.GetFloorEquipment(crac.Identifier);
				Assert.Equal("CRAC 2 CRAC2", stored.Label + " " + stored.Barcode);
			});
		}

		[Fact]
		public void BladeEnclosureViewShowsTheBladesInTheirBaysAndBladeEditStoresANewName()
		{
			Dialogs.LoggedOn(delegate
			{
				RackEquipment enclosure = ModelFacade.GetRackEquipmentByBarcode("BE1");
				using (RackEquipmentContainerView form = new RackEquipmentContainerView(enclosure, enclosure.GetParentFloorEquipment(), enclosure.GetParentRoom()))
				{
					Assert.Equal(new[] { "Blade 1|1", "Blade 2|2" }, Lines(form, "c_listEquipment"));
					RackEquipmentContainerControl bays = TestSupport.Field<RackEquipmentContainerControl>(form, "c_rackEquipmentContainerControl");
					// The enclosure has 16 bays; each item is compared as its bay position
					// followed by the integer value of its BladeHeight.
					Assert.Equal(16, bays.Positions);
					Assert.Equal(new[] { "1 " + (int)BladeHeight.Full, "2 " + (int)BladeHeight.Half },
						bays.Items.Select(i => i.RackEquipmentContainerItemPosition + " " + i.RackEquipmentContainerItemHeight));
					// after a scanned rack, the list still follows its blades' updates
					TestSupport.ReadId(form, "RA01");
					RackEquipmentContainerItem blade = ModelFacade.GetBladeByBarcode("BL2");
					using (RackEquipmentEditForm edit = new RackEquipmentEditForm(blade))
					{
						TestSupport.Field<TextBox>(edit, "c_txtName").Text = "Blade 2b";
						Click(edit, "c_mnuOk");
					}
					RackEquipmentContainerItem stored = ModelFacade.DataSourceAdapter.GetRackEquipmentContainerItem(blade.Identifier);
					Assert.Equal("Blade 2b", stored.Label);
					// The test raises the update event itself and calls DoAccomplish, and only
					// after that does it expect the list to show the new name.
					new RackEquipmentContainerItemUpdatedEvent(stored).DoAccomplish();
					Assert.Equal(new[] { "Blade 1|1", "Blade 2b|2" }, Lines(form, "c_listEquipment"));
				}
				using (RackEquipmentDetailsForm form = new RackEquipmentDetailsForm(enclosure, enclosure.GetParentFloorEquipment(), enclosure.GetParentRoom()))
				{
					// The form is shown first because a child control's Visible reads false while
					// its form is hidden; after that, More shows the family box and reading WS1
					// hides it again.
					form.Show();
					Click(form, "c_mnuMore");
					Assert.True(TestSupport.Field<TextBox>(form, "c_txtFamily").Visible);
					TestSupport.ReadId(form, "WS1");
					Assert.False(TestSupport.Field<TextBox>(form, "c_txtFamily").Visible);
				}
			});
		}

		[Fact]
		public void AuditListsTheRacksItemsButAPendingAddAndMarksOneVerified()
		{
			Dialogs.LoggedOn(delegate
			{
				using (AuditRackForm form = new AuditRackForm(ModelFacade.GetFloorEquipmentByBarcode("RA01")))
				{
					Assert.Equal(new[] { "Switch 1|U40 Front", "DB Server|U30 Front", "Enclosure 1|U20 Front", "App Server 2|U14 Front", "Web Server 1|U10 Front", "PDU A01-1|Rear" }, Lines(form, "c_listEquipment"));
					// Index 4 is Web Server 1, whose barcode WS1 the status text names; the list
					// runs from the highest U position down, with the rear PDU last.
					TestSupport.Field<SelectionList>(form, "c_listEquipment").SelectedIndex = 4;
					Click(form, "c_mnuVerified");
					Assert.Equal("WS1: " + Resources.StrVerified, TestSupport.Field<TextBoxEx>(form, "c_txtStatus").Text);
				}
			});
		}

		[Fact]
		public void PowerConsumerStoresANewPhaseAndRedundancyAndTheDistributorListsItsConsumers()
		{
			Dialogs.LoggedOn(delegate
			{
				FloorEquipment rack = ModelFacade.GetFloorEquipmentByBarcode("RA01");
				RackEquipment server = ModelFacade.GetRackEquipmentByBarcode("WS1");
				using (PowerConsumerForm form = new PowerConsumerForm(server, rack))
				{
					Assert.Equal(new[] { "PDU A01-1|" + string.Format(Resources.StrPhaseFormat, "L1") }, Lines(form, "c_listPower"));
					TestSupport.Field<SelectionList>(form, "c_listPower").SelectedIndex = 0;
					// The server's one cable runs to PDU A01-1 on L1; once that cable is selected,
					// L2 moves it to phase L2, and redundancy index 1 is read back below as
					// NPlusOne.
					Click(form, "c_mnuL2");
					TestSupport.Field<BoxMenu>(form, "c_boxPowerRedundancy").SelectedIndex = 1;
					Click(form, "c_mnuOk");
				}
				Assert.Equal(PowerRedundancy.NPlusOne, ModelFacade.DataSourceAdapter.GetRackEquipment(server.Identifier).PowerRedundancy);
				RackEquipment enclosure = ModelFacade.GetRackEquipmentByBarcode("BE1");
				using (PowerConsumerForm form = new PowerConsumerForm(enclosure, rack))
				{
					TestSupport.Field<BoxMenu>(form, "c_boxPowerRedundancy").SelectedIndex = 1;
					Click(form, "c_mnuOk");
				}
				Assert.Equal(PowerRedundancy.NPlusOne, ModelFacade.DataSourceAdapter.GetRackEquipment(enclosure.Identifier).PowerRedundancy);
				List<PowerCable> cables = new List<PowerCable>();
				ModelFacade.DataSourceAdapter.GetPowerCables(server, cables);
				Assert.Equal(PowerPhase.L2, cables.Single().PowerPhase);
				// The distributor's expected list shows the effect of the phase change made above:
				// Web Server 1 is now on phase L2.
				using (PowerDistributorForm form = new PowerDistributorForm(ModelFacade.GetRackEquipmentByBarcode("PDU1"), rack))
				{
					Assert.Equal(new[] { "Switch 1|Not connected", "DB Server|Not connected", "Enclosure 1|Phase L2", "App Server 2|Phase L3", "Web Server 1|Phase L2", "Storage 1|Not connected" },
						Lines(form, "c_listPower"));
				}
			});
		}

		[Fact]
		public void TagsAreAssignedFromTheCatalogButNotTwiceAndUnassigned()
		{
			Dialogs.LoggedOn(delegate
			{
				RackEquipment server = ModelFacade.GetRackEquipmentByBarcode("WS1");
				// Single requires exactly one catalog entry named Service; under it, the catalog
				// form is expected to offer only Test.
				TagItem service = ModelFacade.TagCatalog.GetTagItems(null).Single(t => t.Name == "Service");
				using (TagListCatalogForm form = new TagListCatalogForm(service, server))
				{
					Assert.Equal(new[] { "Test|Test systems" }, Lines(form, "c_listTagItems"));
					TestSupport.Field<SelectionList>(form, "c_listTagItems").SelectedIndex = 0;
					Click(form, "c_mnuAssign");
				}
				using (TagListEquipmentForm form = new TagListEquipmentForm(server))
				{
					// The list shows the assigned tag once the server's event has come; Production stays first.
					Assert.Equal("Production|Production systems", Lines(form, "c_listTags")[0]);
					TestSupport.Field<SelectionList>(form, "c_listTags").SelectedIndex = 0;
					// Unassign asks for confirmation; the answer sets Yes so the removal goes
					// ahead, and that confirmation is the only dialog expected.
					Assert.Equal(new[] { string.Format(Resources.StrRemoveTagFormat, "Production") },
						Dialogs.Answer(() => Click(form, "c_mnuUnassign"), box => box.DialogResult = DialogResult.Yes));
				}
				// Reading back from the adapter shows that Production is gone and that Test,
				// assigned above, is the server's only tag.
				List<TagItem> tags = new List<TagItem>();
				ModelFacade.DataSourceAdapter.GetTagsForEquipment(server, tags);
				Assert.Equal(new[] { "Test" }, tags.Select(t => t.Name));
			});
		}

		[Fact]
		public void DeviceDetailsShowTheDeviceAndItsLinkNamesItsAddress()
		{
			Dialogs.LoggedOn(delegate
			{
				using (DeviceDetailsForm form = new DeviceDetailsForm(ModelFacade.GetRackEquipmentByBarcode("WS1").GetDevice()))
				{
					Assert.Equal(new[] { "Web Server 1", "Server Room A, Rack A01", "ProLiant DL380", "ws1.example.local", "10.0.0.11", "CZ1234567" },
						new[] { "c_txtLabel", "c_txtLocation", "c_txtModel", "c_txtHostname", "c_txtIpAddress", "c_txtSerialNumber" }.Select(name => TestSupport.Field<TextBox>(form, name).Text));
					Assert.Contains("ip=10.0.0.11", Dialogs.Opened(() => Click(form, "c_mnuLanchToDevice")));
				}
			});
		}

		[Fact]
		public void AlarmDetailsShowTheAlarmAndOpenItsEquipment()
		{
			Dialogs.LoggedOn(delegate
			{
				// Active alarms are refreshed from the server first, so that GetAlarms holds the
				// one alarm that Single expects.
				ModelFacade.AlarmMonitor.RefreshAllActiveAlarms();
				Alarm alarm = ModelFacade.AlarmMonitor.GetAlarms(null).Single();
				using (AlarmDetailsForm form = new AlarmDetailsForm(alarm))
				{
					Assert.Equal(new[] { Resources.StrCritical, "temp-1", "Temperature high", "Check the cooling", Resources.StrNotResolved },
						new[] { "c_txtSeverity", "c_txtSensor", "c_txtDescription", "c_txtRecommendedAction", "c_txtResolved" }.Select(name => TestSupport.Field<Control>(form, name).Text));
					string opened = null;
					// The equipment item opens a RackEquipmentDetailsForm modally; the answer
					// keeps its caption before the form is closed with Cancel, and that caption
					// must name Web Server 1.
					Assert.Equal(new[] { "RackEquipmentDetailsForm" }, Dialogs.Answer(() => Click(form, "c_mnuEquipment"), details => opened = details.Text));
					Assert.Contains("Web Server 1", opened);
				}
			});
		}
	}
}
