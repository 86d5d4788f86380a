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
	/// The asset management forms of 004 on the stand-in server's data: rooms, floor equipment, blades,
	/// audit, power, tags, devices and alarms.
	/// </summary>
	[Collection("DataSource")]
	public class AssetFormsTests
	{
		private static string[] Lines(Form form, string list)
		{
			return TestSupport.Field<SelectionList>(form, list).Items.Select(i => i.Header + "|" + i.Footer).ToArray();
		}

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
					List<string> shown = Dialogs.Answer(delegate
					{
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
				Room serverRoom = ModelFacade.GetFloorEquipmentByBarcode("RA01").GetParentRoom();
				using (BrowseRoomContentForm form = new BrowseRoomContentForm(serverRoom))
				{
					Click(form, "c_mnuShowAll");
					Assert.Equal(new[] { "Rack A01|Row A-1", "Rack A02|Row A-2", "CRAC 1|Row B-1" }, Lines(form, "c_listRoomContent"));
					BoxMenu rows = TestSupport.Field<BoxMenu>(form, "c_boxRowName");
					Assert.Equal(new[] { Resources.StrAll, "Row A", "Row B" }, rows.Items.Select(i => i.Text));
					rows.SelectedIndex = 2;
					Click(form, "c_mnuShowAll");
					Assert.Equal(new[] { "CRAC 1|Row B-1" }, Lines(form, "c_listRoomContent"));
					rows.SelectedIndex = 0;
					Click(form, "c_mnuShowRacks");
					Assert.Equal(new[] { "Rack A01|Row A-1", "Rack A02|Row A-2" }, Lines(form, "c_listRoomContent"));
					Click(form, "c_mnuShowAll");
				}
				Room storeRoom = ModelFacade.RoomContainer.GetRooms(null).Single(r => r.RoomType == RoomType.StoreRoom);
				using (BrowseRoomContentForm form = new BrowseRoomContentForm(storeRoom))
				{
					Assert.Equal(new[] { "Spare Server|", "Spare Blade|" }, Lines(form, "c_listRoomContent"));
				}
			});
		}
	}
}
