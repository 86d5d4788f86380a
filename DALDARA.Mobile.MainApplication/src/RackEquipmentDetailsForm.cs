/*
 * Shows read-only details of one rack-mounted equipment item, its parent floor equipment and its
 * room, split over two panels that a menu item swaps. The form keeps three references (equipment,
 * parent floor equipment, room) and one Connection per model event it subscribes to. Model events
 * either refresh text boxes directly or swap the parent references, re-subscribe and call
 * UpdateAll. Scanning a barcode or jumping to a linked move counterpart replaces the shown
 * equipment by disconnecting, reassigning all three references, reconnecting and refreshing, in
 * that order. A context menu offers edit, list, power, move, delete, execute and cancel actions,
 * and its Popup handler enables only those valid for the current stage.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.MainApplication
{
	/// <summary>
	/// Details form for a single RackEquipment. It reads the model and reacts to its events; edits
	/// and stage changes happen in other forms or through model calls made from the menu handlers.
	/// </summary>
	public class RackEquipmentDetailsForm : BaseForm
	{
		#region Constructors

		/// <summary>
		/// The equipment must not be null, because ConnectEventHandlers dereferences it with no
		/// check. Either parent may be null, which leaves the matching text boxes empty.
		/// </summary>
		public RackEquipmentDetailsForm(RackEquipment rackEquipment, FloorEquipment parentFloorEquipment, Room parentRoom)
		{
			InitializeComponent();
			m_rackEquipment = rackEquipment;
			m_parentFloorEquipment = parentFloorEquipment;
			m_parentRoom = parentRoom;
			// The fields must be assigned before this call, since the subscriptions are made on
			// whatever the fields hold at this point.
			ConnectEventHandlers();
			// Fills every text box once. After this, values change only through event handlers or
			// by swapping the shown equipment.
			UpdateAll();
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Builds both panels and all menus. Texts, positions and sizes come from resources, and
		/// every text box is read-only. The Source and Destination items share one click handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RackEquipmentDetailsForm));
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_mnuMenu = new System.Windows.Forms.MenuItem();
			this.c_mnuMore = new System.Windows.Forms.MenuItem();
			this.c_panelPage1 = new System.Windows.Forms.Panel();
			this.c_txtStage = new System.Windows.Forms.TextBox();
			this.c_lblStage = new System.Windows.Forms.Label();
			this.c_txtModelName = new System.Windows.Forms.TextBox();
			this.c_lblPartNumber = new System.Windows.Forms.Label();
			this.c_lblManufacturer = new System.Windows.Forms.Label();
			this.c_txtPartNumber = new System.Windows.Forms.TextBox();
			this.c_txtManufacturer = new System.Windows.Forms.TextBox();
			this.c_lblModelName = new System.Windows.Forms.Label();
			this.c_txtBarcode = new System.Windows.Forms.TextBox();
			this.c_lblBarcode = new System.Windows.Forms.Label();
			this.c_txtName = new System.Windows.Forms.TextBox();
			this.c_lblName = new System.Windows.Forms.Label();
			this.c_panelPage2 = new System.Windows.Forms.Panel();
			this.c_txtFamily = new System.Windows.Forms.TextBox();
			this.c_lbFamily = new System.Windows.Forms.Label();
			this.c_txtHeight = new System.Windows.Forms.TextBox();
			this.c_txtBaysNumber = new System.Windows.Forms.TextBox();
			this.c_lblBaysNumber = new System.Windows.Forms.Label();
			this.c_lblRackLogicName = new System.Windows.Forms.Label();
			this.c_txtRackLogicName = new System.Windows.Forms.TextBox();
			this.c_txtLocation = new System.Windows.Forms.TextBox();
			this.c_txtUHeight = new System.Windows.Forms.TextBox();
			this.c_lblUHeight = new System.Windows.Forms.Label();
			this.c_lblMountPosition = new System.Windows.Forms.Label();
			this.c_txtMountPosition = new System.Windows.Forms.TextBox();
			this.c_txtRackName = new System.Windows.Forms.TextBox();
			this.c_lblRackName = new System.Windows.Forms.Label();
			this.c_txtRoom = new System.Windows.Forms.TextBox();
			this.c_lblRoom = new System.Windows.Forms.Label();
			this.c_lblLocation = new System.Windows.Forms.Label();
			this.c_lbHeight = new System.Windows.Forms.Label();
			this.c_contextForm = new DALDARA.Mobile.Controls.ContextMenuEx();
			this.c_mnuEdit = new System.Windows.Forms.MenuItem();
			this.c_mnuCustomProperties = new System.Windows.Forms.MenuItem();
			this.c_mnuTags = new System.Windows.Forms.MenuItem();
			this.c_mnuPower = new System.Windows.Forms.MenuItem();
			this.c_mnuNetwork = new System.Windows.Forms.MenuItem();
			this.c_mnuDevice = new System.Windows.Forms.MenuItem();
			this.c_mnuSource = new System.Windows.Forms.MenuItem();
			this.c_mnuDestination = new System.Windows.Forms.MenuItem();
			this.c_mnuSeperator1 = new System.Windows.Forms.MenuItem();
			this.c_mnuMove = new System.Windows.Forms.MenuItem();
			this.c_mnuDelete = new System.Windows.Forms.MenuItem();
			this.c_mnuExecute = new System.Windows.Forms.MenuItem();
			this.c_mnuCancel = new System.Windows.Forms.MenuItem();
			this.c_panelPage1.SuspendLayout();
			this.c_panelPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// c_mnuMain
			// 
			this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
			this.c_mnuMain.MenuItems.Add(this.c_mnuMore);
			// 
			// c_mnuMenu
			// 
			resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
			this.c_mnuMenu.Click += new System.EventHandler(this.c_mnuMenu_Click);
			// 
			// c_mnuMore
			// 
			resources.ApplyResources(this.c_mnuMore, "c_mnuMore");
			this.c_mnuMore.Click += new System.EventHandler(this.c_mnuMoreDetails_Click);
			// 
			// c_panelPage1
			// 
			resources.ApplyResources(this.c_panelPage1, "c_panelPage1");
			this.c_panelPage1.BackColor = System.Drawing.Color.Gainsboro;
			this.c_panelPage1.Controls.Add(this.c_txtStage);
			this.c_panelPage1.Controls.Add(this.c_lblStage);
			this.c_panelPage1.Controls.Add(this.c_txtModelName);
			this.c_panelPage1.Controls.Add(this.c_lblPartNumber);
			this.c_panelPage1.Controls.Add(this.c_lblManufacturer);
			this.c_panelPage1.Controls.Add(this.c_txtPartNumber);
			this.c_panelPage1.Controls.Add(this.c_txtManufacturer);
			this.c_panelPage1.Controls.Add(this.c_lblModelName);
			this.c_panelPage1.Controls.Add(this.c_txtBarcode);
			this.c_panelPage1.Controls.Add(this.c_lblBarcode);
			this.c_panelPage1.Controls.Add(this.c_txtName);
			this.c_panelPage1.Controls.Add(this.c_lblName);
			this.c_panelPage1.Name = "c_panelPage1";
			// 
			// c_txtStage
			// 
			resources.ApplyResources(this.c_txtStage, "c_txtStage");
			this.c_txtStage.BackColor = System.Drawing.Color.Silver;
			this.c_txtStage.Name = "c_txtStage";
			this.c_txtStage.ReadOnly = true;
			// 
			// c_lblStage
			// 
			resources.ApplyResources(this.c_lblStage, "c_lblStage");
			this.c_lblStage.Name = "c_lblStage";
			// 
			// c_txtModelName
			// 
			resources.ApplyResources(this.c_txtModelName, "c_txtModelName");
			this.c_txtModelName.BackColor = System.Drawing.Color.Silver;
			this.c_txtModelName.Name = "c_txtModelName";
			this.c_txtModelName.ReadOnly = true;
			// 
			// c_lblPartNumber
			// 
			resources.ApplyResources(this.c_lblPartNumber, "c_lblPartNumber");
			this.c_lblPartNumber.Name = "c_lblPartNumber";
			// 
			// c_lblManufacturer
			// 
			resources.ApplyResources(this.c_lblManufacturer, "c_lblManufacturer");
			this.c_lblManufacturer.Name = "c_lblManufacturer";
			// 
			// c_txtPartNumber
			// 
			resources.ApplyResources(this.c_txtPartNumber, "c_txtPartNumber");
			this.c_txtPartNumber.BackColor = System.Drawing.Color.Silver;
			this.c_txtPartNumber.Name = "c_txtPartNumber";
			this.c_txtPartNumber.ReadOnly = true;
			// 
			// c_txtManufacturer
			// 
			resources.ApplyResources(this.c_txtManufacturer, "c_txtManufacturer");
			this.c_txtManufacturer.BackColor = System.Drawing.Color.Silver;
			this.c_txtManufacturer.Name = "c_txtManufacturer";
			this.c_txtManufacturer.ReadOnly = true;
			// 
			// c_lblModelName
			// 
			resources.ApplyResources(this.c_lblModelName, "c_lblModelName");
			this.c_lblModelName.Name = "c_lblModelName";
			// 
			// c_txtBarcode
			// 
			resources.ApplyResources(this.c_txtBarcode, "c_txtBarcode");
			this.c_txtBarcode.BackColor = System.Drawing.Color.Silver;
			this.c_txtBarcode.Name = "c_txtBarcode";
			this.c_txtBarcode.ReadOnly = true;
			// 
			// c_lblBarcode
			// 
			resources.ApplyResources(this.c_lblBarcode, "c_lblBarcode");
			this.c_lblBarcode.Name = "c_lblBarcode";
			// 
			// c_txtName
			// 
			resources.ApplyResources(this.c_txtName, "c_txtName");
			this.c_txtName.BackColor = System.Drawing.Color.Silver;
			this.c_txtName.Name = "c_txtName";
			this.c_txtName.ReadOnly = true;
			// 
			// c_lblName
			// 
			resources.ApplyResources(this.c_lblName, "c_lblName");
			this.c_lblName.Name = "c_lblName";
			// 
			// c_panelPage2
			// 
			resources.ApplyResources(this.c_panelPage2, "c_panelPage2");
			this.c_panelPage2.BackColor = System.Drawing.Color.Gainsboro;
			this.c_panelPage2.Controls.Add(this.c_txtFamily);
			this.c_panelPage2.Controls.Add(this.c_lbFamily);
			this.c_panelPage2.Controls.Add(this.c_txtHeight);
			this.c_panelPage2.Controls.Add(this.c_txtBaysNumber);
			this.c_panelPage2.Controls.Add(this.c_lblBaysNumber);
			this.c_panelPage2.Controls.Add(this.c_lblRackLogicName);
			this.c_panelPage2.Controls.Add(this.c_txtRackLogicName);
			this.c_panelPage2.Controls.Add(this.c_txtLocation);
			this.c_panelPage2.Controls.Add(this.c_txtUHeight);
			this.c_panelPage2.Controls.Add(this.c_lblUHeight);
			this.c_panelPage2.Controls.Add(this.c_lblMountPosition);
			this.c_panelPage2.Controls.Add(this.c_txtMountPosition);
			this.c_panelPage2.Controls.Add(this.c_txtRackName);
			this.c_panelPage2.Controls.Add(this.c_lblRackName);
			this.c_panelPage2.Controls.Add(this.c_txtRoom);
			this.c_panelPage2.Controls.Add(this.c_lblRoom);
			this.c_panelPage2.Controls.Add(this.c_lblLocation);
			this.c_panelPage2.Controls.Add(this.c_lbHeight);
			this.c_panelPage2.Name = "c_panelPage2";
			// 
			// c_txtFamily
			// 
			resources.ApplyResources(this.c_txtFamily, "c_txtFamily");
			this.c_txtFamily.BackColor = System.Drawing.Color.Silver;
			this.c_txtFamily.Name = "c_txtFamily";
			this.c_txtFamily.ReadOnly = true;
			// 
			// c_lbFamily
			// 
			resources.ApplyResources(this.c_lbFamily, "c_lbFamily");
			this.c_lbFamily.Name = "c_lbFamily";
			// 
			// c_txtHeight
			// 
			resources.ApplyResources(this.c_txtHeight, "c_txtHeight");
			this.c_txtHeight.BackColor = System.Drawing.Color.Silver;
			this.c_txtHeight.Name = "c_txtHeight";
			this.c_txtHeight.ReadOnly = true;
			// 
			// c_txtBaysNumber
			// 
			resources.ApplyResources(this.c_txtBaysNumber, "c_txtBaysNumber");
			this.c_txtBaysNumber.BackColor = System.Drawing.Color.Silver;
			this.c_txtBaysNumber.Name = "c_txtBaysNumber";
			this.c_txtBaysNumber.ReadOnly = true;
			// 
			// c_lblBaysNumber
			// 
			resources.ApplyResources(this.c_lblBaysNumber, "c_lblBaysNumber");
			this.c_lblBaysNumber.Name = "c_lblBaysNumber";
			// 
			// c_lblRackLogicName
			// 
			resources.ApplyResources(this.c_lblRackLogicName, "c_lblRackLogicName");
			this.c_lblRackLogicName.Name = "c_lblRackLogicName";
			// 
			// c_txtRackLogicName
			// 
			resources.ApplyResources(this.c_txtRackLogicName, "c_txtRackLogicName");
			this.c_txtRackLogicName.BackColor = System.Drawing.Color.Silver;
			this.c_txtRackLogicName.Name = "c_txtRackLogicName";
			this.c_txtRackLogicName.ReadOnly = true;
			// 
			// c_txtLocation
			// 
			resources.ApplyResources(this.c_txtLocation, "c_txtLocation");
			this.c_txtLocation.BackColor = System.Drawing.Color.Silver;
			this.c_txtLocation.Name = "c_txtLocation";
			this.c_txtLocation.ReadOnly = true;
			// 
			// c_txtUHeight
			// 
			resources.ApplyResources(this.c_txtUHeight, "c_txtUHeight");
			this.c_txtUHeight.BackColor = System.Drawing.Color.Silver;
			this.c_txtUHeight.Name = "c_txtUHeight";
			this.c_txtUHeight.ReadOnly = true;
			// 
			// c_lblUHeight
			// 
			resources.ApplyResources(this.c_lblUHeight, "c_lblUHeight");
			this.c_lblUHeight.Name = "c_lblUHeight";
			// 
			// c_lblMountPosition
			// 
			resources.ApplyResources(this.c_lblMountPosition, "c_lblMountPosition");
			this.c_lblMountPosition.Name = "c_lblMountPosition";
			// 
			// c_txtMountPosition
			// 
			resources.ApplyResources(this.c_txtMountPosition, "c_txtMountPosition");
			this.c_txtMountPosition.BackColor = System.Drawing.Color.Silver;
			this.c_txtMountPosition.Name = "c_txtMountPosition";
			this.c_txtMountPosition.ReadOnly = true;
			// 
			// c_txtRackName
			// 
			resources.ApplyResources(this.c_txtRackName, "c_txtRackName");
			this.c_txtRackName.BackColor = System.Drawing.Color.Silver;
			this.c_txtRackName.Name = "c_txtRackName";
			this.c_txtRackName.ReadOnly = true;
			// 
			// c_lblRackName
			// 
			resources.ApplyResources(this.c_lblRackName, "c_lblRackName");
			this.c_lblRackName.Name = "c_lblRackName";
			// 
			// c_txtRoom
			// 
			resources.ApplyResources(this.c_txtRoom, "c_txtRoom");
			this.c_txtRoom.BackColor = System.Drawing.Color.Silver;
			this.c_txtRoom.Name = "c_txtRoom";
			this.c_txtRoom.ReadOnly = true;
			// 
			// c_lblRoom
			// 
			resources.ApplyResources(this.c_lblRoom, "c_lblRoom");
			this.c_lblRoom.Name = "c_lblRoom";
			// 
			// c_lblLocation
			// 
			resources.ApplyResources(this.c_lblLocation, "c_lblLocation");
			this.c_lblLocation.Name = "c_lblLocation";
			// 
			// c_lbHeight
			// 
			resources.ApplyResources(this.c_lbHeight, "c_lbHeight");
			this.c_lbHeight.Name = "c_lbHeight";
			// 
			// c_contextForm
			// 
			this.c_contextForm.HideDisabledMenuItems = true;
			this.c_contextForm.MenuItems.Add(this.c_mnuEdit);
			this.c_contextForm.MenuItems.Add(this.c_mnuCustomProperties);
			this.c_contextForm.MenuItems.Add(this.c_mnuTags);
			this.c_contextForm.MenuItems.Add(this.c_mnuPower);
			this.c_contextForm.MenuItems.Add(this.c_mnuNetwork);
			this.c_contextForm.MenuItems.Add(this.c_mnuDevice);
			this.c_contextForm.MenuItems.Add(this.c_mnuSource);
			this.c_contextForm.MenuItems.Add(this.c_mnuDestination);
			this.c_contextForm.MenuItems.Add(this.c_mnuSeperator1);
			this.c_contextForm.MenuItems.Add(this.c_mnuMove);
			this.c_contextForm.MenuItems.Add(this.c_mnuDelete);
			this.c_contextForm.MenuItems.Add(this.c_mnuExecute);
			this.c_contextForm.MenuItems.Add(this.c_mnuCancel);
			this.c_contextForm.Popup += new System.EventHandler(this.c_contextForm_Popup);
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
			// c_mnuPower
			// 
			resources.ApplyResources(this.c_mnuPower, "c_mnuPower");
			this.c_mnuPower.Click += new System.EventHandler(this.c_mnuPower_Click);
			// 
			// c_mnuNetwork
			// 
			resources.ApplyResources(this.c_mnuNetwork, "c_mnuNetwork");
			this.c_mnuNetwork.Click += new System.EventHandler(this.c_mnuNetwork_Click);
			// 
			// c_mnuDevice
			// 
			resources.ApplyResources(this.c_mnuDevice, "c_mnuDevice");
			this.c_mnuDevice.Click += new System.EventHandler(this.c_mnuDevice_Click);
			// 
			// c_mnuSource
			// 
			resources.ApplyResources(this.c_mnuSource, "c_mnuSource");
			this.c_mnuSource.Click += new System.EventHandler(this.c_mnuGoToLinkedEquipment_Click);
			// 
			// c_mnuDestination
			// 
			resources.ApplyResources(this.c_mnuDestination, "c_mnuDestination");
			this.c_mnuDestination.Click += new System.EventHandler(this.c_mnuGoToLinkedEquipment_Click);
			// 
			// c_mnuSeperator1
			// 
			resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
			// 
			// c_mnuMove
			// 
			resources.ApplyResources(this.c_mnuMove, "c_mnuMove");
			this.c_mnuMove.Click += new System.EventHandler(this.c_mnuMove_Click);
			// 
			// c_mnuDelete
			// 
			resources.ApplyResources(this.c_mnuDelete, "c_mnuDelete");
			this.c_mnuDelete.Click += new System.EventHandler(this.c_mnuDelete_Click);
			// 
			// c_mnuExecute
			// 
			resources.ApplyResources(this.c_mnuExecute, "c_mnuExecute");
			this.c_mnuExecute.Click += new System.EventHandler(this.c_mnuExecute_Click);
			// 
			// c_mnuCancel
			// 
			resources.ApplyResources(this.c_mnuCancel, "c_mnuCancel");
			this.c_mnuCancel.Click += new System.EventHandler(this.c_mnuCancel_Click);
			// 
			// RackEquipmentDetailsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.c_panelPage2);
			this.Controls.Add(this.c_panelPage1);
			this.Menu = this.c_mnuMain;
			this.Name = "RackEquipmentDetailsForm";
			this.Controls.SetChildIndex(this.c_panelPage1, 0);
			this.Controls.SetChildIndex(this.c_panelPage2, 0);
			this.c_panelPage1.ResumeLayout(false);
			this.c_panelPage2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region Public/Protected Methods

		/// <summary>
		/// Dispose pattern
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose (disposing);
		}

		/// <summary>
		/// OnClosed override
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed( EventArgs e )
		{
			// Unsubscribing on close stops model events from calling back into a form that is
			// already closed.
			base.OnClosed (e);
			DisconnectEventHandlers();
		}

		#region OnReadId

		/// <summary>
		/// read a barcode and find a rackEquipment
		/// if found, display its infomation
		/// </summary>
		/// <param name="idData">read barcode value</param>
		protected override void OnReadId(string idData)
		{
			// Returns early when the barcode matches. Only a failed lookup falls through to the
			// message below.
			RackEquipment rackEquipment;
			// The lookup runs inside the wait cursor's using block. The not-found message is shown
			// after the block, so the cursor is restored before the dialog appears.
			using (WaitCursor waitCursor = new WaitCursor())
			{
				rackEquipment = ModelFacade.GetRackEquipmentByBarcode(idData);
				if (rackEquipment != null)
				{
					// Disconnect must come before the fields are reassigned, because the
					// connections belong to the old objects. Reversing the order would leave the
					// old equipment's events feeding this form.
					DisconnectEventHandlers();
					m_rackEquipment = rackEquipment;
					// Both parents are re-read from the new equipment rather than kept, since a
					// different item may sit in a different rack or room.
					m_parentFloorEquipment = m_rackEquipment.GetParentFloorEquipment();
					m_parentRoom = m_rackEquipment.GetParentRoom();
					ConnectEventHandlers();
					UpdateAll();
					return;
				}
			}
			// Reached only when no rack equipment has this barcode. The scanned value is inserted
			// into the message text.
			MessageBox.Show(
				string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrBarcodeNotAssociatedWithRackMountableEquipment, idData),
				Properties.Resources.StrMessageBoxHeader,
				MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
				MessageBoxDefaultButton.Button1 );
		}

		#endregion

		/// <summary>
		/// open help file method (called to process F1 press)
		/// </summary>
		/// <param name="e">void</param>
		protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
		{
			// Handled reports whether the help topic opened. The base class receives the event
			// after the flag is set.
			e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
			base.OnOpenHelp(e);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Connect event handlers
		/// </summary>
		private void ConnectEventHandlers ()
		{
			// Connect to m_rackEquipment
			m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect(HandleEquipmentUpdated);
			// Along with the line above, the five subscriptions on the equipment itself are made
			// unconditionally. Their handlers re-target the parent and room subscriptions when the
			// equipment moves.
			m_rackEquipmentAddedToFloorEquipmentConnection = m_rackEquipment.OnAddedToFloorEquipment.Connect(HandleRackEquipmentAddedToFloorEquipment);
			m_rackEquipmentRemovedFromFloorEquipmentConnection = m_rackEquipment.OnRemovedFromFloorEquipment.Connect(HandleRackEquipmentRemovedFromFloorEquipment);
			m_rackEquipmentAddedToRoomConnection = m_rackEquipment.OnAddedToRoom.Connect(HandleEquipmentAddedToRoom);
			m_rackEquipmentRemovedFromRoomConnection = m_rackEquipment.OnRemovedFromRoom.Connect(HandleEquipmentRemovedFromRoom);
			// Connect to m_parentFloorEquipment
			if (m_parentFloorEquipment != null)
			{
				// Made only when there is a parent. Name changes refresh the rack text boxes, and
				// moving the parent between rooms re-targets the room subscription.
				m_floorEquipmentUpdatedConnection = m_parentFloorEquipment.OnUpdated.Connect(HandleFloorEquipmentNameUpdated);
				m_parentFloorEquipmentAddedToRoomConnection = m_parentFloorEquipment.OnAddedToRoom.Connect(HandleParentRackAddedToRoom);
				m_parentFloorEquipmentRemovedFromRoomConnection = m_parentFloorEquipment.OnRemovedFromRoom.Connect(HandleParentRackRemovedFromRoom);
			}
			// Connect to m_room
			if (m_parentRoom != null)
			{
				// Made only when a room is known. Room changes refresh the room and location text
				// boxes.
				m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomNameUpdated);
			}
		}

		/// <summary>
		/// Disconnect event handlers
		/// </summary>
		private void DisconnectEventHandlers ()
		{
			// Disconnect from m_rackEquipment
			if (m_rackEquipmentUpdatedConnection != null)
				m_rackEquipmentUpdatedConnection.Dispose();
			// Each connection is disposed only if it was created. For example, the floor-equipment
			// ones are null when the equipment had no parent at the first connect. The fields are
			// not reset afterwards.
			if (m_rackEquipmentAddedToFloorEquipmentConnection != null)
				m_rackEquipmentAddedToFloorEquipmentConnection.Dispose();
			if (m_rackEquipmentRemovedFromFloorEquipmentConnection != null)
				m_rackEquipmentRemovedFromFloorEquipmentConnection.Dispose();
			if (m_rackEquipmentAddedToRoomConnection != null)
				m_rackEquipmentAddedToRoomConnection.Dispose();
			if (m_rackEquipmentRemovedFromRoomConnection != null)
				m_rackEquipmentRemovedFromRoomConnection.Dispose();
			// Disconnect from m_parentFloorEquipment
			if (m_floorEquipmentUpdatedConnection != null)
				m_floorEquipmentUpdatedConnection.Dispose();
			if (m_parentFloorEquipmentAddedToRoomConnection != null)
				m_parentFloorEquipmentAddedToRoomConnection.Dispose();
			if (m_parentFloorEquipmentRemovedFromRoomConnection != null)
				m_parentFloorEquipmentRemovedFromRoomConnection.Dispose();
			// Disconnect from m_room
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
		}

		/// <summary>
		/// event handler for m_rackEquipmentUpdatedConnection
		/// </summary>
		/// <param name="rackEquipment"></param>
		private void HandleEquipmentUpdated (Equipment rackEquipment)
		{
			// The argument is ignored, and every value is read from m_rackEquipment. This lets
			// UpdateAll pass null.
			Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrDetailsFormat, m_rackEquipment.DisplayName);
			c_txtName.Text = m_rackEquipment.Label;
			c_txtBarcode.Text = m_rackEquipment.Barcode;
			c_txtManufacturer.Text = m_rackEquipment.Manufacturer;
			c_txtPartNumber.Text = m_rackEquipment.PartNumber;
			c_txtModelName.Text = m_rackEquipment.ModelName;
			// Empty when there is no parent floor equipment. A Front mount shows the bottom U
			// position plus the localized front label; for example, BottomUPosition 12 gives "U-12
			// " followed by StrFront. Other positions use the helper's text.
			c_txtMountPosition.Text = m_parentFloorEquipment == null ? "" : (m_rackEquipment.RackMountPosition == RackMountPosition.Front ? String.Format(CultureInfo.CurrentCulture, "U-{0} {1}", m_rackEquipment.BottomUPosition.ToString(CultureInfo.CurrentCulture), Properties.Resources.StrFront) : UIHelpers.RackMountPositionToString(m_rackEquipment.RackMountPosition));
			c_txtUHeight.Text = m_rackEquipment.UHeight.ToString(CultureInfo.CurrentCulture);
            // Only containers fill bay count, height and family. For any other type these six
            // controls are hidden here, and c_mnuMoreDetails_Click shows them again only for
            // containers.
            if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
            {
                c_txtBaysNumber.Text = m_rackEquipment.BayCount.ToString();
                c_txtHeight.Text = UIHelpers.RackEquipmentContainerHeightToString(m_rackEquipment.BladeEnclosureHeight);
                c_txtFamily.Text = m_rackEquipment.Family;
            }
            else
            {
                c_lblBaysNumber.Visible = false;
                c_txtBaysNumber.Visible = false;
                c_lbHeight.Visible = false;
                c_txtHeight.Visible = false;
                c_lbFamily.Visible = false;
                c_txtFamily.Visible = false;
            }
            // Maps each of the six handled stages to its resource string. A stage not listed
            // leaves the previous text in place.
            switch (m_rackEquipment.Stage)
			{
				case EquipmentStage.New:
					c_txtStage.Text = Properties.Resources.StrStageNew;
					break;

				case EquipmentStage.PendingAdd:
					c_txtStage.Text = Properties.Resources.StrStageAdd;
					break;

				case EquipmentStage.PendingDelete:
					c_txtStage.Text = Properties.Resources.StrStageDelete;
					break;

                case EquipmentStage.Existing:
					c_txtStage.Text = Properties.Resources.StrStageExisting;
					break;

				case EquipmentStage.PendingMoveDestination:
					c_txtStage.Text = Properties.Resources.StrStageMoveDestination;
					break;

				case EquipmentStage.PendingMoveSource:
					c_txtStage.Text = Properties.Resources.StrStageMoveSource;
					break;
			}
		}

		/// <summary>
		/// event handler for m_rackEquipmentAddedToFloorEquipmentConnection
		/// </summary>
		/// <param name="floorEquipment"></param>
		private void HandleRackEquipmentAddedToFloorEquipment (FloorEquipment floorEquipment)
		{
			// disconnect floor equipment connection
			if (m_floorEquipmentUpdatedConnection != null)
				m_floorEquipmentUpdatedConnection.Dispose();
			// Together with the line above, this drops every parent-side subscription before the
			// parents are replaced. The equipment's own five subscriptions stay live.
			if (m_parentFloorEquipmentAddedToRoomConnection != null)
				m_parentFloorEquipmentAddedToRoomConnection.Dispose();
			if (m_parentFloorEquipmentRemovedFromRoomConnection != null)
				m_parentFloorEquipmentRemovedFromRoomConnection.Dispose();
			// disconnect room connnection
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
			// update floor equipment and room
			m_parentFloorEquipment = floorEquipment;
			// The room comes from the equipment itself and not from the new floor equipment
			// argument. The lookup runs under a wait cursor.
			using (new WaitCursor())
			{
				m_parentRoom = m_rackEquipment.GetParentRoom();
			}
			// connect floor equipment
			if (m_parentFloorEquipment != null)
			{
				// Subscribes to the new parent only when one was supplied, mirroring
				// ConnectEventHandlers.
				m_floorEquipmentUpdatedConnection = m_parentFloorEquipment.OnUpdated.Connect(HandleFloorEquipmentNameUpdated);
				m_parentFloorEquipmentAddedToRoomConnection = m_parentFloorEquipment.OnAddedToRoom.Connect(HandleParentRackAddedToRoom);
				m_parentFloorEquipmentRemovedFromRoomConnection = m_parentFloorEquipment.OnRemovedFromRoom.Connect(HandleParentRackRemovedFromRoom);
			}
			// connect room
			if (m_parentRoom != null)
			{
				m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomNameUpdated);
			}
			// update
			UpdateAll();
		}

		/// <summary>
		/// event handler for m_rackEquipmentRemovedFromFloorEquipmentConnection
		/// </summary>
		/// <param name="floorEquipment"></param>
		private void HandleRackEquipmentRemovedFromFloorEquipment (FloorEquipment floorEquipment)
		{
			// disconnect floor equipment
			if (m_floorEquipmentUpdatedConnection != null)
				m_floorEquipmentUpdatedConnection.Dispose();
			// When the equipment leaves its floor equipment, both parents are cleared, so
			// UpdateAll blanks the rack, mount position, room and location fields.
			if (m_parentFloorEquipmentAddedToRoomConnection != null)
				m_parentFloorEquipmentAddedToRoomConnection.Dispose();
			if (m_parentFloorEquipmentRemovedFromRoomConnection != null)
				m_parentFloorEquipmentRemovedFromRoomConnection.Dispose();
			// disconnect room
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
			// update floor equipment and room
			m_parentFloorEquipment = null;
			// No room subscription is remade here, because the room is now unknown.
			m_parentRoom = null;
			// update
			UpdateAll();
		}

		/// <summary>
		/// event handler for m_rackEquipmentAddedToRoomConnection
		/// </summary>
		/// <param name="room"></param>
		private void HandleEquipmentAddedToRoom (Room room)
		{
			// disconnect floor equipment
			if (m_floorEquipmentUpdatedConnection != null)
				m_floorEquipmentUpdatedConnection.Dispose();
			// Placed directly in a room, the equipment has no floor equipment, so the floor-side
			// subscriptions are only dropped and never remade.
			if (m_parentFloorEquipmentAddedToRoomConnection != null)
				m_parentFloorEquipmentAddedToRoomConnection.Dispose();
			if (m_parentFloorEquipmentRemovedFromRoomConnection != null)
				m_parentFloorEquipmentRemovedFromRoomConnection.Dispose();
			// disconnect room
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
			// update floor equipment and room
			m_parentFloorEquipment = null;
			// The room comes straight from the event argument. A null argument leaves the room
			// fields empty.
			m_parentRoom = room;
			// connect room
			if (m_parentRoom != null)
			{
				m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomNameUpdated);
			}
			// update
			UpdateAll();
		}

		/// <summary>
		/// event handler for m_rackEquipmentRemovedFromRoomConnection
		/// </summary>
		/// <param name="room"></param>
		private void HandleEquipmentRemovedFromRoom (Room room)
		{
			// disconnect floor equipment
			if (m_floorEquipmentUpdatedConnection != null)
				m_floorEquipmentUpdatedConnection.Dispose();
			// Same clean-up as removal from floor equipment: both parents are cleared and only the
			// equipment's own subscriptions remain.
			if (m_parentFloorEquipmentAddedToRoomConnection != null)
				m_parentFloorEquipmentAddedToRoomConnection.Dispose();
			if (m_parentFloorEquipmentRemovedFromRoomConnection != null)
				m_parentFloorEquipmentRemovedFromRoomConnection.Dispose();
			// disconnect room
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
			// update floor equipment and room
			m_parentFloorEquipment = null;
			m_parentRoom = null;
			// update
			UpdateAll();
		}

		/// <summary>
		/// event handler for m_floorEquipmentUpdatedConnection
		/// </summary>
		/// <param name="floorEquipment"></param>
		private void HandleFloorEquipmentNameUpdated (FloorEquipment floorEquipment)
		{
			// Reads the field, not the argument, so UpdateAll can pass null. With no parent, both
			// rack fields become empty strings.
			c_txtRackName.Text = m_parentFloorEquipment == null ? "" : m_parentFloorEquipment.DisplayName;
			c_txtRackLogicName.Text = m_parentFloorEquipment == null ? "" : m_parentFloorEquipment.RowLocationDisplayName;
		}

		/// <summary>
		/// event handler for m_parentFloorEquipmentAddedToRoom
		/// </summary>
		/// <param name="room"></param>
		private void HandleParentRackAddedToRoom (Room room)
		{
			// disconnect room
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
			// update room
			m_parentRoom = room;
			// connect room
			if (m_parentRoom != null)
			{
				// Only the room changes here; the parent floor equipment and its subscriptions
				// stay as they are.
				m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomNameUpdated);
			}
			// update
			UpdateAll();
		}

		/// <summary>
		/// event handler for m_parentFloorEquipmentRemovedFromRoom
		/// </summary>
		/// <param name="room"></param>
		private void HandleParentRackRemovedFromRoom (Room room)
		{
			// disconnect room
			if (m_roomUpdatedConnection != null)
				m_roomUpdatedConnection.Dispose();
			// update room
			m_parentRoom = null;
			// update
			UpdateAll();
		}

		/// <summary>
		/// event handler for m_roomUpdatedConnection
		/// </summary>
		/// <param name="room"></param>
		private void HandleRoomNameUpdated (Room room)
		{
			// Reads the field, not the argument. With no room, location and room name are blank.
			c_txtLocation.Text = m_parentRoom == null ? "" : m_parentRoom.Location;
			c_txtRoom.Text = m_parentRoom == null ? "" : m_parentRoom.DisplayName;
		}

		/// <summary>
		/// Update all UI elements
		/// </summary>
		private void UpdateAll()
		{
			// Refreshes the equipment, then the rack, then the room. Each handler ignores its
			// argument, so null is passed.
			HandleEquipmentUpdated(null);
			HandleFloorEquipmentNameUpdated(null);
			HandleRoomNameUpdated(null);
		}

		/// <summary>
		/// event handler for details menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuMoreDetails_Click(object sender, EventArgs e)
		{
			// Flips both panels. With one shown and the other hidden, this swaps which one is
			// visible.
			c_panelPage1.Visible = !(c_panelPage1.Visible);
			c_panelPage2.Visible = !(c_panelPage2.Visible);
            // Undoes the hiding done in HandleEquipmentUpdated for containers when the page is
            // switched.
            if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
            {
                c_lblBaysNumber.Visible = true;
                c_txtBaysNumber.Visible = true;
                c_lbHeight.Visible = true;
                c_txtHeight.Visible = true;
                c_lbFamily.Visible = true;
                c_txtFamily.Visible = true;
            }
		}

		/// <summary>
		/// event handler for main menu options
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuMenu_Click (object sender, EventArgs e)
		{
			// Opening the menu raises Popup, which sets which items are enabled before the user
			// sees them.
			c_contextForm.Show(this, DALDARA.Mobile.Controls.ContextLocation.LowerLeft);
		}

		/// <summary>
		/// event handler for context form popup
		/// enable/disable on option on context menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_contextForm_Popup(object sender, EventArgs e)
		{
			// Power needs a specified power type and a non-zero PowerPhaseVoltageBits value.
			// Either one missing disables the item.
			c_mnuPower.Enabled = !(m_rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.Unspecified) && m_rackEquipment.PowerPhaseVoltageBits != 0;
			// A pending move source can jump to its destination, and a pending move destination
			// can jump to its source. Both items use c_mnuGoToLinkedEquipment_Click.
			c_mnuDestination.Enabled = m_rackEquipment.Stage == EquipmentStage.PendingMoveSource;
			c_mnuSource.Enabled = m_rackEquipment.Stage == EquipmentStage.PendingMoveDestination;
			// Move and Delete are offered only when no change is pending, and Execute and Cancel
			// only when one is. The click handlers check the same rule again.
			c_mnuMove.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
			c_mnuDelete.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
			c_mnuExecute.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
			c_mnuCancel.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage);
			c_mnuTags.Enabled = ModelFacade.LogOnResult.CapacityFeatureEnabled;
			// The device item is enabled only when a device id is present, null or empty disables
			// it.
			if (String.IsNullOrEmpty(m_rackEquipment.DeviceId))
			{
				c_mnuDevice.Enabled = false;
				return;
			}
			c_mnuDevice.Enabled = true;
		}

		/// <summary>
		/// event handler for edit rack equipment
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuIdentification_Click(object sender, EventArgs e)
		{
			// This form does not refresh itself after the dialog closes. Its text boxes change
			// only through the model events it subscribes to.
			using (RackEquipmentEditForm form = new RackEquipmentEditForm(m_rackEquipment))
			{
				ShowDialogForm(form);
			}
		}

		/// <summary>
		/// event handler for view rack equipment custom properties
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuCustomProperties_Click(object sender, EventArgs e)
		{
			using (CustomPropertyListForm form = new CustomPropertyListForm(m_rackEquipment))
			{
				ShowDialogForm(form);
			}
		}

		/// <summary>
		/// event handler for power list
		/// if power type is pdu, open PowerDistributorForm
		/// if power type is it or computer device, open PowerConsumerForm
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuPower_Click(object sender, EventArgs e)
		{
			// Power consumers and power distributors open different forms, and both receive the
			// parent floor equipment, which may be null. Any other power type does nothing.
			if (m_rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerConsumer)
			{
				using (PowerConsumerForm form = new PowerConsumerForm(m_rackEquipment, m_parentFloorEquipment))
				{
					ShowDialogForm(form);
				}
				return;
			}
			if (m_rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerDistributor)
			{
				using (PowerDistributorForm form = new PowerDistributorForm(m_rackEquipment, m_parentFloorEquipment))
				{
					ShowDialogForm(form);
				}
			}
		}

		/// <summary>
		/// event handler for move menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuMove_Click(object sender, EventArgs e)
		{
			// Repeats the Popup rule, so a pending item can never be moved even if this handler is
			// reached another way.
			if (UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
				return;
			using (RackEquipmentMoveForm form = new RackEquipmentMoveForm(m_rackEquipment, m_parentFloorEquipment, m_parentRoom))
			{
				ShowDialogForm(form);
			}
		}

		/// <summary>
		/// event handler for delete menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuDelete_Click(object sender, EventArgs e)
		{
			if (UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
				return;
			// The confirmation defaults to the second button, No, so an accidental Enter does not
			// delete.
			DialogResult result = MessageBox.Show(
				string.Format(CultureInfo.CurrentCulture,
							Properties.Resources.StrDeleteFormat,
							m_rackEquipment.DisplayName),
				Properties.Resources.StrMessageBoxHeader,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2 );

			if (result == DialogResult.Yes)
			{
				// Setting DialogResult on a modal form closes it, which returns control to the
				// form that opened this one.
				m_rackEquipment.DeleteEquipment();
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// event handler for execute menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuExecute_Click(object sender, EventArgs e)
		{
			// Runs only while a change is pending, and asks for confirmation with the second
			// button, No, as the default.
			if (!UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
				return;
			if (DialogResult.Yes == MessageBox.Show(
					UIHelpers.ExecuteChangeString(m_rackEquipment),
					Properties.Resources.StrMessageBoxHeader,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2 ))
			{
				m_rackEquipment.ExecuteChange();
				// The stage is read again after ExecuteChange. If it is then
				// PendingMoveDestination or PendingDelete, the form closes; otherwise it stays
				// open.
				if (m_rackEquipment.Stage == EquipmentStage.PendingMoveDestination || m_rackEquipment.Stage == EquipmentStage.PendingDelete)
					DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// event handler for cancel menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuCancel_Click(object sender, EventArgs e)
		{
			if (!UIHelpers.IsPendingEquipmentStage(m_rackEquipment.Stage))
				return;
			if (DialogResult.Yes == MessageBox.Show(
					UIHelpers.CancelChangeString(m_rackEquipment),
					Properties.Resources.StrMessageBoxHeader,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2 ))
			{
				m_rackEquipment.CancelChange();
				// After CancelChange, the form closes if the stage reads PendingMoveDestination or
				// PendingAdd, and stays open for any other stage.
				if (m_rackEquipment.Stage == EquipmentStage.PendingMoveDestination || m_rackEquipment.Stage == EquipmentStage.PendingAdd)
					DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// event handler for MoveSource/MoveDestination menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuGoToLinkedEquipment_Click(object sender, EventArgs e)
		{
			// Serves both the Source and Destination items. The swap follows the same disconnect,
			// reassign, reconnect and refresh order as OnReadId.
			RackEquipment linkedRackEquipment;
			using (new WaitCursor())
			{
				linkedRackEquipment = m_rackEquipment.GetLinkedEquipment();
				// When no linked equipment is found, nothing changes and no message is shown.
				if (linkedRackEquipment != null)
				{
					DisconnectEventHandlers();
					m_rackEquipment = linkedRackEquipment;
					m_parentFloorEquipment = m_rackEquipment.GetParentFloorEquipment();
					m_parentRoom = m_rackEquipment.GetParentRoom();
					ConnectEventHandlers();
					UpdateAll();
				}
			}
		}

		/// <summary>
		/// event handler for tags menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuTags_Click(object sender, EventArgs e)
		{
			using (TagListEquipmentForm form = new TagListEquipmentForm(m_rackEquipment))
			{
				ShowDialogForm(form);
			}
		}

		/// <summary>
		/// event handler for networks menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuNetwork_Click(object sender, EventArgs e)
		{
			using (NetworkListForm form = new NetworkListForm(m_rackEquipment))
			{
				ShowDialogForm(form);
			}
		}

		/// <summary>
		/// event handler for device menu
		/// show device information
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void c_mnuDevice_Click(object sender, EventArgs e)
		{
			// Only the lookup runs under the wait cursor. If no device is returned, no form opens
			// and no message is shown.
			Device device = null;
			using (new WaitCursor())
				device = m_rackEquipment.GetDevice();
			if (device != null)
			{
				using (DeviceDetailsForm deviceForm = new DeviceDetailsForm(device))
				{
					ShowDialogForm(deviceForm);
				}
			}
		}
		
		#endregion

		#region Variables and Properties

		#region Controls

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu c_mnuMain;
		private System.Windows.Forms.MenuItem c_mnuMenu;
		private System.Windows.Forms.MenuItem c_mnuMore;
		private System.Windows.Forms.Label c_lblPartNumber;
		private System.Windows.Forms.Label c_lblManufacturer;
		private System.Windows.Forms.TextBox c_txtPartNumber;
		private System.Windows.Forms.TextBox c_txtManufacturer;
		private System.Windows.Forms.Label c_lblModelName;
		private System.Windows.Forms.TextBox c_txtBarcode;
		private System.Windows.Forms.Label c_lblBarcode;
		private System.Windows.Forms.TextBox c_txtName;
		private System.Windows.Forms.Label c_lblName;
		/// <summary>
		/// Second details page, holding the rack, mount, room, location and container-only fields.
		/// </summary>
		private System.Windows.Forms.Panel c_panelPage2;
		private System.Windows.Forms.Label c_lblUHeight;
		private System.Windows.Forms.Label c_lblMountPosition;
		private System.Windows.Forms.TextBox c_txtMountPosition;
		private System.Windows.Forms.TextBox c_txtRoom;
		private System.Windows.Forms.Label c_lblRoom;
		/// <summary>
		/// Context menu opened by c_mnuMenu. Which of its items are enabled is set each time in
		/// c_contextForm_Popup.
		/// </summary>
		private DALDARA.Mobile.Controls.ContextMenuEx c_contextForm;
		private System.Windows.Forms.MenuItem c_mnuCancel;
		private System.Windows.Forms.MenuItem c_mnuExecute;
		private System.Windows.Forms.MenuItem c_mnuSeperator1;
		private System.Windows.Forms.MenuItem c_mnuCustomProperties;
		private System.Windows.Forms.MenuItem c_mnuDelete;
		private System.Windows.Forms.MenuItem c_mnuPower;
		private System.Windows.Forms.MenuItem c_mnuEdit;
		private System.Windows.Forms.MenuItem c_mnuMove;
		private System.Windows.Forms.TextBox c_txtUHeight;
		private System.Windows.Forms.MenuItem c_mnuSource;
		private System.Windows.Forms.MenuItem c_mnuDestination;
		private System.Windows.Forms.TextBox c_txtModelName;
		private System.Windows.Forms.TextBox c_txtLocation;
		private System.Windows.Forms.Label c_lblLocation;
		private System.Windows.Forms.TextBox c_txtStage;
		private System.Windows.Forms.Label c_lblStage;
		private System.Windows.Forms.MenuItem c_mnuTags;
		private System.Windows.Forms.MenuItem c_mnuDevice;
		private System.Windows.Forms.TextBox c_txtRackName;
		private System.Windows.Forms.Label c_lblRackName;
		private System.Windows.Forms.Label c_lblRackLogicName;
		private System.Windows.Forms.TextBox c_txtRackLogicName;
		/// <summary>
		/// The bay count, height and family controls apply only to container equipment, and their
		/// visibility is switched by code, not by the designer.
		/// </summary>
		private System.Windows.Forms.TextBox c_txtBaysNumber;
		private System.Windows.Forms.Label c_lblBaysNumber;
		private System.Windows.Forms.TextBox c_txtHeight;
		private System.Windows.Forms.Label c_lbHeight;
		private System.Windows.Forms.MenuItem c_mnuNetwork;
		private System.Windows.Forms.TextBox c_txtFamily;
		private System.Windows.Forms.Label c_lbFamily;
		/// <summary>
		/// First details page, holding identification fields such as name, barcode, manufacturer,
		/// part number, model and stage.
		/// </summary>
		private System.Windows.Forms.Panel c_panelPage1;

		#endregion

		/// <summary>
		/// rack equipment
		/// </summary>
		private RackEquipment m_rackEquipment;

		/// <summary>
		/// parent floor equipment
		/// </summary>
		private FloorEquipment m_parentFloorEquipment;

		/// <summary>
		/// parent room
		/// </summary>
		private Room m_parentRoom;

		#region Connections

		/// <summary>
		/// rack equipment's update connection
		/// </summary>
		private Connection<Equipment> m_rackEquipmentUpdatedConnection;
		
		/// <summary>
		/// rack equipment's added floor equipment connection
		/// </summary>
		private Connection<FloorEquipment> m_rackEquipmentAddedToFloorEquipmentConnection;

		/// <summary>
		/// rack equipment's removed floor equipment connection
		/// </summary>
		private Connection<FloorEquipment> m_rackEquipmentRemovedFromFloorEquipmentConnection;
		
		/// <summary>
		/// rack equipment's added room connection
		/// </summary>
		private Connection<Room> m_rackEquipmentAddedToRoomConnection;
		
		/// <summary>
		/// rack equipment's removed room connection
		/// </summary>
		private Connection<Room> m_rackEquipmentRemovedFromRoomConnection;

		/// <summary>
		/// floor equipment's update connection
		/// </summary>
		private Connection<FloorEquipment> m_floorEquipmentUpdatedConnection;

		/// <summary>
		/// floor equipment's added to room connection
		/// </summary>
		private Connection<Room> m_parentFloorEquipmentAddedToRoomConnection;

		/// <summary>
		/// floor equipment's removed from room connection
		/// </summary>
		private Connection<Room> m_parentFloorEquipmentRemovedFromRoomConnection;
		
		/// <summary>
		/// room's update connection
		/// </summary>
		private Connection<Room> m_roomUpdatedConnection;

		#endregion

		#endregion
	}
}
