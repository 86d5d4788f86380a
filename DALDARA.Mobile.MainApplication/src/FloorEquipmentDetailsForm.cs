/*
 * Shows read-only details of one floor-equipment item and its room, and keeps them current through
 * model event subscriptions. The constructor stores the item and room, connects the handlers, then
 * fills the fields by calling the update handlers itself. The four Connection fields hold those
 * subscriptions. OnReadId and OnClosed dispose them before the item changes or the form goes away,
 * so events from an old item cannot rewrite the display. A scanned barcode either loads another
 * floor item into this same form or opens a modal form for rack equipment, a container or a blade.
 * The context menu opens edit, custom-property, tag and device forms for the current item.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	public class FloorEquipmentDetailsForm : BaseForm
	{
		private System.ComponentModel.IContainer components = null;


		public FloorEquipmentDetailsForm(FloorEquipment floorEquipment, Room parentRoom)
		{
			InitializeComponent();

			m_floorEquipment = floorEquipment;
			m_parentRoom = parentRoom;

			ConnectEventHandlers();

			// The handlers are called by hand once to fill the fields, and after that they run on
			// model events.
			HandleFloorEquipmentUpdated(m_floorEquipment);
			HandleRoomNameUpdated(m_parentRoom);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Disconnecting after close stops model events from reaching the controls of a closed
		/// form.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			DisconnectEventHandlers();
		}

		protected override void OnOpenHelp(OpenHelpEventArgs e)
		{
			e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);

			base.OnOpenHelp(e);
		}

		/// <summary>
		/// Lookups run in the order floor equipment, rack equipment, blade, and the first match
		/// wins. Only a floor match changes what this form shows. The other matches open nested
		/// dialogs while this form keeps its current item, and a barcode matching nothing shows a
		/// message.
		/// </summary>
		protected override void OnReadId(String idData)
		{
			FloorEquipment floorEquipment = null;
			using (new WaitCursor())
			{
				floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
			}

			if (floorEquipment != null)
			{
				// The old subscriptions go before the fields are replaced, or the previous item's
				// events would keep overwriting the display.
				DisconnectEventHandlers();

				m_floorEquipment = floorEquipment;
				// The parent room may be null, which leaves the room fields empty and connects no
				// room subscription.
				m_parentRoom = m_floorEquipment.GetParentRoom();

				ConnectEventHandlers();

				HandleFloorEquipmentUpdated(m_floorEquipment);
				HandleRoomNameUpdated(m_parentRoom);

				return;
			}

			RackEquipment rackEquipment = null;
			using (new WaitCursor())
			{
				rackEquipment = ModelFacade.GetRackEquipmentByBarcode(idData);
			}

			if (rackEquipment != null)
			{
				// Rack equipment of any other type opens nothing and shows no message.
				if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
				{
					using (RackEquipmentDetailsForm detailsForm = new RackEquipmentDetailsForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
					{
						ShowDialogForm(detailsForm);
					}
				}
				else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
				{
					using (RackEquipmentContainerView view = new RackEquipmentContainerView(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
					{
						ShowDialogForm(view);
					}
				}

				return;
			}

			RackEquipmentContainerItem rackEquipmentContainerItem = null;
			using (new WaitCursor())
			{
				rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode(idData);
			}

			if (rackEquipmentContainerItem != null)
			{
				using (RackEquipmentContainerItemDetailsForm detailsForm = new RackEquipmentContainerItemDetailsForm(rackEquipmentContainerItem, rackEquipmentContainerItem.GetEnclosure(), rackEquipmentContainerItem.GetParentFloorEquipment(), rackEquipmentContainerItem.GetParentRoom()))
				{
					ShowDialogForm(detailsForm);
				}

				return;
			}

			MessageBox.Show(
				String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrEquipmentBarcodeNotFoundFormat, idData),
				Properties.Resources.StrMessageBoxHeader,
				MessageBoxButtons.OK,
				MessageBoxIcon.Information,
				MessageBoxDefaultButton.Button1);
		}

		private void ConnectEventHandlers()
		{
			m_floorEquipmentUpdatedConnection = m_floorEquipment.OnUpdated.Connect(HandleFloorEquipmentUpdated);
			m_floorEquipmentAddedToRoomConnection = m_floorEquipment.OnAddedToRoom.Connect(HandleRackAddedToRoom);
			m_floorEquipmentRemovedFromRoomConnection = m_floorEquipment.OnRemovedFromRoom.Connect(HandleRackRemovedFromRoom);

			// With no parent room there is no room subscription, so m_roomUpdatedConnection can
			// stay null.
			if (m_parentRoom != null)
			{
				m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomNameUpdated);
			}
		}

		/// <summary>
		/// Every connection is null-checked because the room one may never have been made.
		/// </summary>
		private void DisconnectEventHandlers()
		{
			if (m_floorEquipmentUpdatedConnection != null)
			{
				m_floorEquipmentUpdatedConnection.Dispose();
			}
			if (m_floorEquipmentAddedToRoomConnection != null)
			{
				m_floorEquipmentAddedToRoomConnection.Dispose();
			}
			if (m_floorEquipmentRemovedFromRoomConnection != null)
			{
				m_floorEquipmentRemovedFromRoomConnection.Dispose();
			}
			if (m_roomUpdatedConnection != null)
			{
				m_roomUpdatedConnection.Dispose();
			}
		}

		/// <summary>
		/// Reads m_floorEquipment, not the argument, so it always shows the item the form currently
		/// holds.
		/// </summary>
		private void HandleFloorEquipmentUpdated(FloorEquipment floorEquipment)
		{
			Text = String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrDetailsFormat, m_floorEquipment.DisplayName);
			c_txtName.Text = m_floorEquipment.Label;
			c_txtBarcode.Text = m_floorEquipment.Barcode;
			c_txtLogicName.Text = m_floorEquipment.RowLocationDisplayName;
			c_txtModelName.Text = m_floorEquipment.ModelName;
			c_txtManufacturer.Text = m_floorEquipment.Manufacturer;
			c_txtPartNumber.Text = m_floorEquipment.PartNumber;
		}

		private void HandleRoomNameUpdated(Room room)
		{
			// Shows empty strings when the item has no room.
			c_txtLocation.Text = m_parentRoom != null ? m_parentRoom.Location : "";
			c_txtRoom.Text = m_parentRoom != null ? m_parentRoom.DisplayName : "";
		}

		/// <summary>
		/// Moving to a room swaps the room subscription. For example, after a move from room A to
		/// room B, renaming A no longer changes the display, while renaming B updates the room box.
		/// </summary>
		private void HandleRackAddedToRoom(Room room)
		{
			if (m_roomUpdatedConnection != null)
			{
				m_roomUpdatedConnection.Dispose();
			}

			m_parentRoom = room;
			if (m_parentRoom != null)
			{
				m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomNameUpdated);
			}

			HandleRoomNameUpdated(m_parentRoom);
		}

		/// <summary>
		/// Removal drops the room subscription and clears the location and room fields.
		/// </summary>
		private void HandleRackRemovedFromRoom(Room room)
		{
			if (m_roomUpdatedConnection != null)
			{
				m_roomUpdatedConnection.Dispose();
			}

			m_parentRoom = null;

			HandleRoomNameUpdated(m_parentRoom);
		}

		private void c_mnuIdentification_Click(object sender, EventArgs e)
		{
			using (FloorEquipmentEditForm editForm = new FloorEquipmentEditForm(m_floorEquipment))
			{
				ShowDialogForm(editForm);
			}
		}

		private void c_mnuCustomProperties_Click(object sender, EventArgs e)
		{
			using (CustomPropertyListForm listForm = new CustomPropertyListForm(m_floorEquipment))
			{
				ShowDialogForm(listForm);
			}
		}

		private void c_mnuMenu_Click(object sender, EventArgs e)
		{
			// Opens the context menu at the form's lower-left corner.
			c_contextMenu.Show(this, ContextLocation.LowerLeft);
		}

		private void c_mnuTags_Click(object sender, EventArgs e)
		{
			using(TagListEquipmentForm tagListForm = new TagListEquipmentForm(m_floorEquipment))
			{
				ShowDialogForm(tagListForm);
			}
		}

		/// <summary>
		/// Tags is enabled from the capacity flag of the logon result, and Device only when the
		/// item has a non-empty DeviceId. Both are recomputed at every popup.
		/// </summary>
		private void c_contextMenu_Popup(object sender, EventArgs e)
		{
			c_mnuTags.Enabled = ModelFacade.LogOnResult.CapacityFeatureEnabled;
			
			if (String.IsNullOrEmpty(m_floorEquipment.DeviceId))
			{
				c_mnuDevice.Enabled = false;
			}
			else
			{
				c_mnuDevice.Enabled = true;
			}
		}

		/// <summary>
		/// GetDevice can still return null here, in which case nothing opens.
		/// </summary>
		private void c_mnuDevice_Click(object sender, EventArgs e)
		{
			Device device = null;
			using (new WaitCursor())
			{
				device = m_floorEquipment.GetDevice();
			}
			if (device != null)
			{
				using (DeviceDetailsForm deviceDetailsForm = new DeviceDetailsForm(device))
				{
					ShowDialogForm(deviceDetailsForm);
				}
			}
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloorEquipmentDetailsForm));
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_mnuMenu = new System.Windows.Forms.MenuItem();
			this.c_lblName = new System.Windows.Forms.Label();
			this.c_txtName = new System.Windows.Forms.TextBox();
			this.c_lblBarcode = new System.Windows.Forms.Label();
			this.c_txtBarcode = new System.Windows.Forms.TextBox();
			this.c_lblLogicName = new System.Windows.Forms.Label();
			this.c_txtRoom = new System.Windows.Forms.TextBox();
			this.c_txtLogicName = new System.Windows.Forms.TextBox();
			this.c_contextMenu = new DALDARA.Mobile.Controls.ContextMenuEx();
			this.c_mnuEdit = new System.Windows.Forms.MenuItem();
			this.c_mnuCustomProperties = new System.Windows.Forms.MenuItem();
			this.c_mnuTags = new System.Windows.Forms.MenuItem();
			this.c_mnuDevice = new System.Windows.Forms.MenuItem();
			this.c_lblManufacturer = new System.Windows.Forms.Label();
			this.c_txtManufacturer = new System.Windows.Forms.TextBox();
			this.c_txtModelName = new System.Windows.Forms.TextBox();
			this.c_lblModelName = new System.Windows.Forms.Label();
			this.c_lblPartNumber = new System.Windows.Forms.Label();
			this.c_txtPartNumber = new System.Windows.Forms.TextBox();
			this.c_lbRoom = new System.Windows.Forms.Label();
			this.c_txtLocation = new System.Windows.Forms.TextBox();
			this.c_lblLocation = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// c_mnuMain
			// 
			this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
			// 
			// c_mnuMenu
			// 
			resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
			this.c_mnuMenu.Click += new System.EventHandler(this.c_mnuMenu_Click);
			// 
			// c_lblName
			// 
			resources.ApplyResources(this.c_lblName, "c_lblName");
			this.c_lblName.Name = "c_lblName";
			// 
			// c_txtName
			// 
			resources.ApplyResources(this.c_txtName, "c_txtName");
			this.c_txtName.BackColor = System.Drawing.Color.Silver;
			this.c_txtName.Name = "c_txtName";
			this.c_txtName.ReadOnly = true;
			// 
			// c_lblBarcode
			// 
			resources.ApplyResources(this.c_lblBarcode, "c_lblBarcode");
			this.c_lblBarcode.Name = "c_lblBarcode";
			// 
			// c_txtBarcode
			// 
			resources.ApplyResources(this.c_txtBarcode, "c_txtBarcode");
			this.c_txtBarcode.BackColor = System.Drawing.Color.Silver;
			this.c_txtBarcode.Name = "c_txtBarcode";
			this.c_txtBarcode.ReadOnly = true;
			// 
			// c_lblLogicName
			// 
			resources.ApplyResources(this.c_lblLogicName, "c_lblLogicName");
			this.c_lblLogicName.Name = "c_lblLogicName";
			// 
			// c_txtRoom
			// 
			resources.ApplyResources(this.c_txtRoom, "c_txtRoom");
			this.c_txtRoom.BackColor = System.Drawing.Color.Silver;
			this.c_txtRoom.Name = "c_txtRoom";
			this.c_txtRoom.ReadOnly = true;
			// 
			// c_txtLogicName
			// 
			resources.ApplyResources(this.c_txtLogicName, "c_txtLogicName");
			this.c_txtLogicName.BackColor = System.Drawing.Color.Silver;
			this.c_txtLogicName.Name = "c_txtLogicName";
			this.c_txtLogicName.ReadOnly = true;
			// 
			// c_contextMenu
			// 
			this.c_contextMenu.HideDisabledMenuItems = true;
			this.c_contextMenu.MenuItems.Add(this.c_mnuEdit);
			this.c_contextMenu.MenuItems.Add(this.c_mnuCustomProperties);
			this.c_contextMenu.MenuItems.Add(this.c_mnuTags);
			this.c_contextMenu.MenuItems.Add(this.c_mnuDevice);
			this.c_contextMenu.Popup += new System.EventHandler(this.c_contextMenu_Popup);
			// 
			// c_mnuEdit
			// 
			resources.ApplyResources(this.c_mnuEdit, "c_mnuEdit");
			this.c_mnuEdit.Click += new System.EventHandler(this.c_mnuIdentification_Click);
			// 
			// c_mnuCustomProperties
			// 
			resources.ApplyResources(this.c_mnuCustomProperties, "c_mnuCustomProperties");
			this.c_mnuCustomProperties.Click += new System.EventHandler(this.c_mnuCustomProperties_Click);
			// 
			// c_mnuTags
			// 
			resources.ApplyResources(this.c_mnuTags, "c_mnuTags");
			this.c_mnuTags.Click += new System.EventHandler(this.c_mnuTags_Click);
			// 
			// c_mnuDevice
			// 
			resources.ApplyResources(this.c_mnuDevice, "c_mnuDevice");
			this.c_mnuDevice.Click += new System.EventHandler(this.c_mnuDevice_Click);
			// 
			// c_lblManufacturer
			// 
			resources.ApplyResources(this.c_lblManufacturer, "c_lblManufacturer");
			this.c_lblManufacturer.Name = "c_lblManufacturer";
			// 
			// c_txtManufacturer
			// 
			resources.ApplyResources(this.c_txtManufacturer, "c_txtManufacturer");
			this.c_txtManufacturer.BackColor = System.Drawing.Color.Silver;
			this.c_txtManufacturer.Name = "c_txtManufacturer";
			this.c_txtManufacturer.ReadOnly = true;
			// 
			// c_txtModelName
			// 
			resources.ApplyResources(this.c_txtModelName, "c_txtModelName");
			this.c_txtModelName.BackColor = System.Drawing.Color.Silver;
			this.c_txtModelName.Name = "c_txtModelName";
			this.c_txtModelName.ReadOnly = true;
			// 
			// c_lblModelName
			// 
			resources.ApplyResources(this.c_lblModelName, "c_lblModelName");
			this.c_lblModelName.Name = "c_lblModelName";
			// 
			// c_lblPartNumber
			// 
			resources.ApplyResources(this.c_lblPartNumber, "c_lblPartNumber");
			this.c_lblPartNumber.Name = "c_lblPartNumber";
			// 
			// c_txtPartNumber
			// 
			resources.ApplyResources(this.c_txtPartNumber, "c_txtPartNumber");
			this.c_txtPartNumber.BackColor = System.Drawing.Color.Silver;
			this.c_txtPartNumber.Name = "c_txtPartNumber";
			this.c_txtPartNumber.ReadOnly = true;
			// 
			// c_lbRoom
			// 
			resources.ApplyResources(this.c_lbRoom, "c_lbRoom");
			this.c_lbRoom.Name = "c_lbRoom";
			// 
			// c_txtLocation
			// 
			resources.ApplyResources(this.c_txtLocation, "c_txtLocation");
			this.c_txtLocation.BackColor = System.Drawing.Color.Silver;
			this.c_txtLocation.Name = "c_txtLocation";
			this.c_txtLocation.ReadOnly = true;
			// 
			// c_lblLocation
			// 
			resources.ApplyResources(this.c_lblLocation, "c_lblLocation");
			this.c_lblLocation.Name = "c_lblLocation";
			// 
			// FloorEquipmentDetailsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Gainsboro;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.c_lblLocation);
			this.Controls.Add(this.c_txtLocation);
			this.Controls.Add(this.c_lbRoom);
			this.Controls.Add(this.c_lblPartNumber);
			this.Controls.Add(this.c_txtPartNumber);
			this.Controls.Add(this.c_txtModelName);
			this.Controls.Add(this.c_lblModelName);
			this.Controls.Add(this.c_lblManufacturer);
			this.Controls.Add(this.c_txtManufacturer);
			this.Controls.Add(this.c_txtLogicName);
			this.Controls.Add(this.c_txtRoom);
			this.Controls.Add(this.c_lblLogicName);
			this.Controls.Add(this.c_txtBarcode);
			this.Controls.Add(this.c_lblBarcode);
			this.Controls.Add(this.c_txtName);
			this.Controls.Add(this.c_lblName);
			this.Menu = this.c_mnuMain;
			this.Name = "FloorEquipmentDetailsForm";
			this.Controls.SetChildIndex(this.c_lblName, 0);
			this.Controls.SetChildIndex(this.c_txtName, 0);
			this.Controls.SetChildIndex(this.c_lblBarcode, 0);
			this.Controls.SetChildIndex(this.c_txtBarcode, 0);
			this.Controls.SetChildIndex(this.c_lblLogicName, 0);
			this.Controls.SetChildIndex(this.c_txtRoom, 0);
			this.Controls.SetChildIndex(this.c_txtLogicName, 0);
			this.Controls.SetChildIndex(this.c_txtManufacturer, 0);
			this.Controls.SetChildIndex(this.c_lblManufacturer, 0);
			this.Controls.SetChildIndex(this.c_lblModelName, 0);
			this.Controls.SetChildIndex(this.c_txtModelName, 0);
			this.Controls.SetChildIndex(this.c_txtPartNumber, 0);
			this.Controls.SetChildIndex(this.c_lblPartNumber, 0);
			this.Controls.SetChildIndex(this.c_lbRoom, 0);
			this.Controls.SetChildIndex(this.c_txtLocation, 0);
			this.Controls.SetChildIndex(this.c_lblLocation, 0);
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.MainMenu c_mnuMain;
		private System.Windows.Forms.MenuItem c_mnuMenu;
		private System.Windows.Forms.Label c_lblName;
		private System.Windows.Forms.TextBox c_txtName;
		private System.Windows.Forms.Label c_lblBarcode;
		private System.Windows.Forms.TextBox c_txtBarcode;
		private System.Windows.Forms.Label c_lblLogicName;
		private System.Windows.Forms.TextBox c_txtRoom;
		private System.Windows.Forms.TextBox c_txtLogicName;
		private ContextMenuEx c_contextMenu;
		private System.Windows.Forms.MenuItem c_mnuEdit;
		private System.Windows.Forms.MenuItem c_mnuCustomProperties;
		private System.Windows.Forms.Label c_lblManufacturer;
		private System.Windows.Forms.TextBox c_txtManufacturer;
		private System.Windows.Forms.TextBox c_txtModelName;
		private System.Windows.Forms.Label c_lblModelName;
		private System.Windows.Forms.Label c_lblPartNumber;
		private System.Windows.Forms.TextBox c_txtPartNumber;
		private System.Windows.Forms.Label c_lbRoom;
		private System.Windows.Forms.TextBox c_txtLocation;
		private System.Windows.Forms.Label c_lblLocation;
		private System.Windows.Forms.MenuItem c_mnuTags;
		private System.Windows.Forms.MenuItem c_mnuDevice;


		/// <summary>
		/// Replaced when a scan finds other floor equipment.
		/// </summary>
		private FloorEquipment m_floorEquipment = null;
		/// <summary>
		/// Changed by scans and by the room add and remove handlers.
		/// </summary>
		private Room m_parentRoom = null;

		/// <summary>
		/// Subscriptions owned by this form that must be disposed before the item or room changes.
		/// </summary>
		private Connection<FloorEquipment> m_floorEquipmentUpdatedConnection = null;
		private Connection<Room> m_floorEquipmentAddedToRoomConnection = null;
		private Connection<Room> m_floorEquipmentRemovedFromRoomConnection = null;
		private Connection<Room> m_roomUpdatedConnection = null;
	}
}
