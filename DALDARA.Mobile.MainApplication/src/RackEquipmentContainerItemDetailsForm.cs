/*
 * Shows a read-only details view of one rack equipment container item (a blade in the code) on two
 * swappable panels, plus a context menu of actions on it. The constructor stores the item, its
 * enclosure, floor equipment and room, builds the controls, subscribes to the item's OnUpdated,
 * and then fills every field through UpdateAll. A barcode scan or a jump to linked equipment swaps
 * the shown item in the same order: disconnect, replace the four fields, reconnect, refresh. Which
 * menu items are enabled depends on the stage of the item and of its enclosure.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;

using DALDARA.Mobile.Model;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.MainApplication
{
	#region Class RackEquipmentContainerItemDetailsForm
	/// <summary>
	/// Summary description for RackEquipmentContainerItemDetailsForm.
	/// </summary>
	public class RackEquipmentContainerItemDetailsForm : BaseForm
	{
		#region Private Data Members

		private IContainer components;
		private MainMenu c_ContextMenu;
		private MenuItem c_mnuMainMenu;
		private MenuItem c_mnuMore;
		private Panel c_panelPage1;
		private TextBox c_txtStage;
		private Label c_lblStage;
		private TextBox c_txtModelName;
		private Label c_lblPartNumber;
		private Label c_lblManufacturer;
		private TextBox c_txtPartNumber;
		private TextBox c_txtManufacturer;
		private Label c_lblModelName;
		private TextBox c_txtBarcode;
		private Label c_lblBarcode;
		private TextBox c_txtName;
		private Label c_lblName;
		private Panel c_panelPage2;
		private TextBox c_txtWidth;
		private Label c_lblWidth;
		private Label c_lblRackLogicName;
		private TextBox c_txtRackLogicName;
		private Label c_lblLocation;
		private TextBox c_txtLocation;
		private TextBox c_txtHeight;
		private Label c_lblHeight;
		private Label c_lblMountPosition;
		private TextBox c_txtMountPosition;
		private TextBox c_txtRackName;
		private Label c_lblRackName;
		private TextBox c_txtRoom;
		private Label c_lblRoom;
		private TextBox c_txtBladeEnclosure;
		private Label c_lbBladeEnclosure;
		private ContextMenuEx c_contextForm;
		private MenuItem c_mnuEdit;
		private MenuItem c_mnuCustomProps;
		private MenuItem c_mnuTags;
		private MenuItem c_seperator1;
		private MenuItem c_mnuMove;
		private MenuItem c_mnuDelete;
		private MenuItem c_mnuNetwork;
		private MenuItem c_mnuDevice;
		private MenuItem c_mnuExecute;
		private MenuItem c_mnuCancel;
		private MenuItem c_mnuSource;
		private MenuItem c_mnuDestination;
		private TextBox c_txtFamily;
		private Label c_lbFamily;

		/// <summary>
		/// The item being displayed. The popup and action handlers read its Stage directly, so they
		/// expect it to be set.
		/// </summary>
		private RackEquipmentContainerItem		m_rackEquipmentContainerItem
			= null;

		/// <summary>
		/// May be null; the rack name fields then show empty strings.
		/// </summary>
		private FloorEquipment					m_parentFloorEquipment;

		/// <summary>
		/// The enclosure holding the item. It may be null, which empties the enclosure field and
		/// skips the enclosure-based menu rules.
		/// </summary>
		private RackEquipment					m_rackEquipmentContainer;

		/// <summary>
		/// May be null; the location and room fields then show empty strings.
		/// </summary>
		private Room							m_parentRoom;

		/// <summary>
		/// The handle returned by OnUpdated.Connect; disposing it ends the subscription to the
		/// current item.
		/// </summary>
		private Connection<Equipment>			m_rackEquipmentContainerItemUpdatedConnection;
		#endregion


		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from a finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion


		#region Windows Form Designer generated code
	
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RackEquipmentContainerItemDetailsForm));
            this.c_ContextMenu = new System.Windows.Forms.MainMenu();
            this.c_mnuMainMenu = new System.Windows.Forms.MenuItem();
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
            this.c_txtBladeEnclosure = new System.Windows.Forms.TextBox();
            this.c_lbBladeEnclosure = new System.Windows.Forms.Label();
            this.c_txtWidth = new System.Windows.Forms.TextBox();
            this.c_lblWidth = new System.Windows.Forms.Label();
            this.c_lblRackLogicName = new System.Windows.Forms.Label();
            this.c_txtRackLogicName = new System.Windows.Forms.TextBox();
            this.c_lblLocation = new System.Windows.Forms.Label();
            this.c_txtLocation = new System.Windows.Forms.TextBox();
            this.c_txtHeight = new System.Windows.Forms.TextBox();
            this.c_lblHeight = new System.Windows.Forms.Label();
            this.c_lblMountPosition = new System.Windows.Forms.Label();
            this.c_txtMountPosition = new System.Windows.Forms.TextBox();
            this.c_txtRackName = new System.Windows.Forms.TextBox();
            this.c_lblRackName = new System.Windows.Forms.Label();
            this.c_txtRoom = new System.Windows.Forms.TextBox();
            this.c_lblRoom = new System.Windows.Forms.Label();
            this.c_contextForm = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuEdit = new System.Windows.Forms.MenuItem();
            this.c_mnuCustomProps = new System.Windows.Forms.MenuItem();
            this.c_mnuTags = new System.Windows.Forms.MenuItem();
            this.c_mnuDevice = new System.Windows.Forms.MenuItem();
            this.c_mnuNetwork = new System.Windows.Forms.MenuItem();
            this.c_mnuSource = new System.Windows.Forms.MenuItem();
            this.c_mnuDestination = new System.Windows.Forms.MenuItem();
            this.c_seperator1 = new System.Windows.Forms.MenuItem();
            this.c_mnuMove = new System.Windows.Forms.MenuItem();
            this.c_mnuDelete = new System.Windows.Forms.MenuItem();
            this.c_mnuExecute = new System.Windows.Forms.MenuItem();
            this.c_mnuCancel = new System.Windows.Forms.MenuItem();
            this.c_panelPage1.SuspendLayout();
            this.c_panelPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_ContextMenu
            // 
            this.c_ContextMenu.MenuItems.Add(this.c_mnuMainMenu);
            this.c_ContextMenu.MenuItems.Add(this.c_mnuMore);
            // 
            // c_mnuMainMenu
            // 
            resources.ApplyResources(this.c_mnuMainMenu, "c_mnuMainMenu");
            this.c_mnuMainMenu.Click += new System.EventHandler(this.c_mnuMainMenu_Click);
            // 
            // c_mnuMore
            // 
            resources.ApplyResources(this.c_mnuMore, "c_mnuMore");
            this.c_mnuMore.Click += new System.EventHandler(this.c_mnuMore_Click);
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
            this.c_panelPage2.Controls.Add(this.c_txtBladeEnclosure);
            this.c_panelPage2.Controls.Add(this.c_lbBladeEnclosure);
            this.c_panelPage2.Controls.Add(this.c_txtWidth);
            this.c_panelPage2.Controls.Add(this.c_lblWidth);
            this.c_panelPage2.Controls.Add(this.c_lblRackLogicName);
            this.c_panelPage2.Controls.Add(this.c_txtRackLogicName);
            this.c_panelPage2.Controls.Add(this.c_lblLocation);
            this.c_panelPage2.Controls.Add(this.c_txtLocation);
            this.c_panelPage2.Controls.Add(this.c_txtHeight);
            this.c_panelPage2.Controls.Add(this.c_lblHeight);
            this.c_panelPage2.Controls.Add(this.c_lblMountPosition);
            this.c_panelPage2.Controls.Add(this.c_txtMountPosition);
            this.c_panelPage2.Controls.Add(this.c_txtRackName);
            this.c_panelPage2.Controls.Add(this.c_lblRackName);
            this.c_panelPage2.Controls.Add(this.c_txtRoom);
            this.c_panelPage2.Controls.Add(this.c_lblRoom);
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
            // c_txtBladeEnclosure
            // 
            resources.ApplyResources(this.c_txtBladeEnclosure, "c_txtBladeEnclosure");
            this.c_txtBladeEnclosure.BackColor = System.Drawing.Color.Silver;
            this.c_txtBladeEnclosure.Name = "c_txtBladeEnclosure";
            this.c_txtBladeEnclosure.ReadOnly = true;
            // 
            // c_lbBladeEnclosure
            // 
            resources.ApplyResources(this.c_lbBladeEnclosure, "c_lbBladeEnclosure");
            this.c_lbBladeEnclosure.Name = "c_lbBladeEnclosure";
            // 
            // c_txtWidth
            // 
            resources.ApplyResources(this.c_txtWidth, "c_txtWidth");
            this.c_txtWidth.BackColor = System.Drawing.Color.Silver;
            this.c_txtWidth.Name = "c_txtWidth";
            this.c_txtWidth.ReadOnly = true;
            // 
            // c_lblWidth
            // 
            resources.ApplyResources(this.c_lblWidth, "c_lblWidth");
            this.c_lblWidth.Name = "c_lblWidth";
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
            // c_lblLocation
            // 
            resources.ApplyResources(this.c_lblLocation, "c_lblLocation");
            this.c_lblLocation.Name = "c_lblLocation";
            // 
            // c_txtLocation
            // 
            resources.ApplyResources(this.c_txtLocation, "c_txtLocation");
            this.c_txtLocation.BackColor = System.Drawing.Color.Silver;
            this.c_txtLocation.Name = "c_txtLocation";
            this.c_txtLocation.ReadOnly = true;
            // 
            // c_txtHeight
            // 
            resources.ApplyResources(this.c_txtHeight, "c_txtHeight");
            this.c_txtHeight.BackColor = System.Drawing.Color.Silver;
            this.c_txtHeight.Name = "c_txtHeight";
            this.c_txtHeight.ReadOnly = true;
            // 
            // c_lblHeight
            // 
            resources.ApplyResources(this.c_lblHeight, "c_lblHeight");
            this.c_lblHeight.Name = "c_lblHeight";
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
            // c_contextForm
            // 
            this.c_contextForm.HideDisabledMenuItems = true;
            this.c_contextForm.MenuItems.Add(this.c_mnuEdit);
            this.c_contextForm.MenuItems.Add(this.c_mnuCustomProps);
            this.c_contextForm.MenuItems.Add(this.c_mnuTags);
            this.c_contextForm.MenuItems.Add(this.c_mnuDevice);
            this.c_contextForm.MenuItems.Add(this.c_mnuNetwork);
            this.c_contextForm.MenuItems.Add(this.c_mnuSource);
            this.c_contextForm.MenuItems.Add(this.c_mnuDestination);
            this.c_contextForm.MenuItems.Add(this.c_seperator1);
            this.c_contextForm.MenuItems.Add(this.c_mnuMove);
            this.c_contextForm.MenuItems.Add(this.c_mnuDelete);
            this.c_contextForm.MenuItems.Add(this.c_mnuExecute);
            this.c_contextForm.MenuItems.Add(this.c_mnuCancel);
            this.c_contextForm.Popup += new System.EventHandler(this.c_contextForm_Popup);
            // 
            // c_mnuEdit
            // 
            resources.ApplyResources(this.c_mnuEdit, "c_mnuEdit");
            this.c_mnuEdit.Click += new System.EventHandler(this.c_mnuEdit_Click);
            // 
            // c_mnuCustomProps
            // 
            resources.ApplyResources(this.c_mnuCustomProps, "c_mnuCustomProps");
            this.c_mnuCustomProps.Click += new System.EventHandler(this.c_mnuCustomProps_Click);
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
            // c_mnuNetwork
            // 
            resources.ApplyResources(this.c_mnuNetwork, "c_mnuNetwork");
            this.c_mnuNetwork.Click += new System.EventHandler(this.c_mnuNetwork_Click);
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
            // c_seperator1
            // 
            resources.ApplyResources(this.c_seperator1, "c_seperator1");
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
            // RackEquipmentContainerItemDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_panelPage2);
            this.Controls.Add(this.c_panelPage1);
            this.Menu = this.c_ContextMenu;
            this.Name = "RackEquipmentContainerItemDetailsForm";
            this.Controls.SetChildIndex(this.c_panelPage1, 0);
            this.Controls.SetChildIndex(this.c_panelPage2, 0);
            this.c_panelPage1.ResumeLayout(false);
            this.c_panelPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


		#region Constructors and Cleanup

		/// <summary>
		/// The fields are stored before InitializeComponent. UpdateAll must run after it, because
		/// it writes into the text boxes created there.
		/// </summary>
		public RackEquipmentContainerItemDetailsForm( RackEquipmentContainerItem rackEquipmentContainerItem,
			RackEquipment rackEquipmentContainer,
			FloorEquipment parentFloorEquipment,
			Room parentRoom)
			: base()
		{
			// Required for Windows Form Designer support
			this.m_rackEquipmentContainerItem = rackEquipmentContainerItem;
			this.m_parentFloorEquipment = parentFloorEquipment;
			this.m_parentRoom = parentRoom;
			this.m_rackEquipmentContainer = rackEquipmentContainer;

			InitializeComponent();

			ConnectEventHandlers();

			UpdateAll();
		}
		
		
		/// <summary>
		/// Disposes the update subscription once the form closes, so later item updates no longer
		/// reach this form.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			DisconnectEventHandlers();
		}
		#endregion


		#region Event Handlers

		void ConnectEventHandlers()
		{
			// The connection is kept so that DisconnectEventHandlers can end exactly this
			// subscription.
			m_rackEquipmentContainerItemUpdatedConnection = m_rackEquipmentContainerItem.OnUpdated.Connect(
				new Action<Equipment>(HandleEquipmentUpdated));

		}
		
		
		void DisconnectEventHandlers()
		{
			// Guards the case where no subscription was ever made.
			if (m_rackEquipmentContainerItemUpdatedConnection != null)
			{
				m_rackEquipmentContainerItemUpdatedConnection.Dispose();
			}
		}
		#endregion


		#region Public Methods

		/// <summary>
		/// Looks up a blade by the scanned barcode. On a match, it switches the form to that blade
		/// and derives the enclosure, floor equipment and room from the blade itself. The early
		/// return leaves the using block, so the wait cursor is restored either way. With no match,
		/// the message box appears after the cursor is restored.
		/// </summary>
		protected override void OnReadId(string idData)
		{
			using (new WaitCursor())
			{
        RackEquipmentContainerItem rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode(idData);
				if (rackEquipmentContainerItem != null)
				{
					// The old item's subscription is dropped before the field is replaced, so only
					// the new item can trigger refreshes.
					DisconnectEventHandlers();
					m_rackEquipmentContainerItem = rackEquipmentContainerItem;
					m_rackEquipmentContainer = m_rackEquipmentContainerItem.GetEnclosure();
					m_parentFloorEquipment = m_rackEquipmentContainerItem.GetParentFloorEquipment();
					m_parentRoom = m_rackEquipmentContainerItem.GetParentRoom();
					ConnectEventHandlers();
					UpdateAll();
					return;
				}
			}
			MessageBox.Show(string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrBarcodeNotAssociatedWithBladeEnclosureMountableEquipment, idData),
				Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}
		#endregion


		#region Private Methods

		/// <summary>
		/// Each handler ignores its argument and reads the current fields. Calling all three
		/// repaints every field on both panels.
		/// </summary>
		void UpdateAll()
		{
			HandleEquipmentUpdated(m_rackEquipmentContainerItem);
			HandleFloorEquipmentNameUpdated(m_parentFloorEquipment);
			HandleRoomNameUpdated(m_parentRoom);
		}
		
		/// <summary>
		/// Fills the title and page fields from m_rackEquipmentContainerItem, not from the
		/// argument. Height and width are formatted through UIHelpers.
		/// </summary>
		private void HandleEquipmentUpdated(Equipment rackEquipmentContainerItem)
		{
			Text = string.Format( CultureInfo.CurrentCulture, Properties.Resources.StrDetailsFormat, m_rackEquipmentContainerItem.DisplayName );

			c_txtName.Text = m_rackEquipmentContainerItem.Label;
			c_txtBarcode.Text = m_rackEquipmentContainerItem.Barcode;
			c_txtManufacturer.Text = m_rackEquipmentContainerItem.Manufacturer;
			c_txtPartNumber.Text = m_rackEquipmentContainerItem.PartNumber;
			c_txtModelName.Text = m_rackEquipmentContainerItem.ModelName;
			c_txtBladeEnclosure.Text = ( m_rackEquipmentContainer != null ) ? m_rackEquipmentContainer.DisplayName : "";
			c_txtMountPosition.Text = m_rackEquipmentContainerItem.BayPositionNumber.ToString();
			c_txtHeight.Text = UIHelpers.RackEquipmentContainerItemHeightToString( m_rackEquipmentContainerItem.BladeHeight );
			c_txtWidth.Text = UIHelpers.RackEquipmentContainerItemWidthToString( m_rackEquipmentContainerItem.BladeWidth );
			c_txtFamily.Text = m_rackEquipmentContainerItem.BladeFamily;
			// A Stage outside the six listed cases leaves the stage box holding its previous text.
			if( m_rackEquipmentContainerItem != null )
			{
				switch( m_rackEquipmentContainerItem.Stage )
				{
				case EquipmentStage.Existing:
					c_txtStage.Text = Properties.Resources.StrStageExisting;
					break;
				case EquipmentStage.PendingDelete:
					c_txtStage.Text = Properties.Resources.StrStageDelete;
					break;
				case EquipmentStage.PendingMoveDestination:
					c_txtStage.Text = Properties.Resources.StrStageMoveDestination;
					break;
				case EquipmentStage.PendingAdd:
					c_txtStage.Text = Properties.Resources.StrStageAdd;
					break;
				case EquipmentStage.PendingMoveSource:
					c_txtStage.Text = Properties.Resources.StrStageMoveSource;
					break;
				case EquipmentStage.New:
					c_txtStage.Text = Properties.Resources.StrStageNew;
					break;
				}
			}
		}
		
		/// <summary>
		/// Reads m_parentFloorEquipment rather than the argument.
		/// </summary>
		private void HandleFloorEquipmentNameUpdated(FloorEquipment floorEquipment)
		{
			c_txtRackName.Text = ( m_parentFloorEquipment != null ) ? m_parentFloorEquipment.DisplayName : "";
			c_txtRackLogicName.Text = ( m_parentFloorEquipment != null ) ? m_parentFloorEquipment.LogicName : "";
		}
		
		/// <summary>
		/// Reads m_parentRoom rather than the argument.
		/// </summary>
		private void HandleRoomNameUpdated(Room room)
		{
			c_txtLocation.Text = ( m_parentRoom != null ) ? m_parentRoom.Location : "";
			c_txtRoom.Text = ( m_parentRoom != null ) ? m_parentRoom.DisplayName : "";
		}
		#endregion


		#region Menu Event Handlers

		/// <summary>
		/// Inverts both panels. When exactly one is visible, this swaps between the two pages.
		/// </summary>
		void c_mnuMore_Click(object sender, EventArgs e)
		{
            c_panelPage1.Visible = !c_panelPage1.Visible;
            c_panelPage2.Visible = !c_panelPage2.Visible;
		}

		/// <summary>
		/// The soft-key menu item only opens the context menu at the form's top-left corner.
		/// </summary>
		void c_mnuMainMenu_Click(object sender, EventArgs e)
		{
			c_contextForm.Show( this, ContextLocation.TopLeft );
		}
		
		/// <summary>
		/// Deletion is offered only for an item that is not in a pending stage, and the
		/// confirmation defaults to No. Setting DialogResult closes this modal form whether or not
		/// anything was deleted.
		/// </summary>
		void c_mnuDelete_Click(object sender, EventArgs e)
		{
			if( m_rackEquipmentContainerItem != null &&
				!UIHelpers.IsPendingEquipmentStage( m_rackEquipmentContainerItem.Stage ) )
			{
				DialogResult result = MessageBox.Show( string.Format( CultureInfo.CurrentCulture, Properties.Resources.StrDeleteFormat, m_rackEquipmentContainerItem.DisplayName ),
					Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
				if( result == DialogResult.Yes )
				{
					m_rackEquipmentContainerItem.DeleteRackEquipmentContainerItem();
				}
			}
			this.DialogResult = DialogResult.Cancel;
		}
		
		void c_mnuMove_Click(object sender, EventArgs e)
		{
			// Builds a move record from the current item, room and floor equipment, with the last
			// two arguments null, and shows it in the location form.
			AddMoveRackEquipmentRecord move = new AddMoveRackEquipmentRecord(m_rackEquipmentContainerItem, m_parentRoom, m_parentFloorEquipment, null, null);
			using( AddRackEquipmentLocationForm moveForm = new AddRackEquipmentLocationForm( move ) )
			{
				ShowDialogForm( moveForm );
			}
		}

		void c_mnuTags_Click(object sender, EventArgs e)
		{
			// Each sub-form is created inside using, so it is disposed once its modal dialog
			// returns.
			using (TagListEquipmentForm tagForm = new TagListEquipmentForm(m_rackEquipmentContainerItem))
			{
				ShowDialogForm(tagForm);
			}
		}

		void c_mnuCustomProps_Click(object sender, EventArgs e)
		{
			using (CustomPropertyListForm tagForm = new CustomPropertyListForm(m_rackEquipmentContainerItem))
			{
				ShowDialogForm(tagForm);
			}
		}

		void c_mnuEdit_Click(object sender, EventArgs e)
		{
			using (RackEquipmentEditForm editForm = new RackEquipmentEditForm(m_rackEquipmentContainerItem))
			{
				ShowDialogForm(editForm);
			}
		}
		
		void c_mnuNetwork_Click(object sender, EventArgs e)
		{
			using (NetworkListForm networkeListForm = new NetworkListForm(m_rackEquipmentContainerItem))
			{
				ShowDialogForm(networkeListForm);
			}
		}

		/// <summary>
		/// The device lookup runs under a wait cursor. If the item has no device, nothing is shown.
		/// </summary>
		void c_mnuDevice_Click(object sender, EventArgs e)
		{
			Device device = null;
			using (new WaitCursor())
			{
				device = m_rackEquipmentContainerItem.GetDevice();
			}

			if (device != null)
			{
				using (DeviceDetailsForm form = new DeviceDetailsForm(device))
				{
					ShowDialogForm(form);
				}
			}
		}
		
		/// <summary>
		/// Because HideDisabledMenuItems is set, every item disabled here is hidden. Network is
		/// always disabled. Example: for an Existing item in a PendingAdd enclosure, Move and
		/// Delete stay enabled, Execute is turned off, and Cancel is turned on. Cancel's handler
		/// then does nothing, since the item itself is not pending.
		/// </summary>
		void c_contextForm_Popup(object sender, EventArgs e)
		{
			// Menus state should be based on the state of the Blade
			c_mnuMove.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage);
			c_mnuDelete.Enabled = !UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage);
			c_mnuTags.Enabled = ModelFacade.LogOnResult.CapacityFeatureEnabled;
			c_mnuDevice.Enabled = !string.IsNullOrEmpty(m_rackEquipmentContainerItem.DeviceId);
			c_mnuExecute.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage);
			c_mnuCancel.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage);

			// If the Blade belongs to an enclosure, menus state also depends on the state of the Enclosure
			if (m_rackEquipmentContainer != null)
			{
				// With an enclosure that is Existing or New, the item's own stage decides Execute
				// and Cancel, just as above.
				if (m_rackEquipmentContainer.Stage == EquipmentStage.Existing || m_rackEquipmentContainer.Stage == EquipmentStage.New)
				{
					c_mnuExecute.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage);
					c_mnuCancel.Enabled = UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage);
				}
				else
				{
					// we can only cancel this Blade change since that the Enclosure is pending
					c_mnuExecute.Enabled = false;
					c_mnuCancel.Enabled = true;
					c_seperator1.Enabled = true;
				}
			}

			// Destination shows for a move source and Source for a move destination. Both items
			// are wired to the same linked-equipment handler.
			c_mnuDestination.Enabled = (m_rackEquipmentContainerItem.Stage == EquipmentStage.PendingMoveSource);
			c_mnuSource.Enabled = (m_rackEquipmentContainerItem.Stage == EquipmentStage.PendingMoveDestination);

			c_mnuNetwork.Enabled = false;
		}

		/// <summary>
		/// Switches the form to the other half of a move, deriving the enclosure, floor equipment
		/// and room from the linked blade. If there is no linked blade, the form stays as it is.
		/// </summary>
		void c_mnuGoToLinkedEquipment_Click(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				RackEquipmentContainerItem linkedBlade = m_rackEquipmentContainerItem.GetLinkedEquipment();
				if (linkedBlade != null)
				{
					DisconnectEventHandlers();
					m_rackEquipmentContainerItem = linkedBlade;
					m_rackEquipmentContainer = linkedBlade.GetEnclosure();
					m_parentFloorEquipment = linkedBlade.GetParentFloorEquipment();
					m_parentRoom = linkedBlade.GetParentRoom();
					ConnectEventHandlers();
					UpdateAll();
					return;
        }
			}
		}
		
		void c_mnuExecute_Click(object sender, EventArgs e)
		{
			// Can only execute Change (or Move) if in a Pending Stage
			if (UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage))
			{
				// The confirmation text comes from UIHelpers, and the dialog defaults to No.
				DialogResult result = MessageBox.Show( UIHelpers.ExecuteChangeString(m_rackEquipmentContainerItem),
					Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
				if( result == DialogResult.Yes )
				{
					m_rackEquipmentContainerItem.ExecuteChange();

					// The stage is read again after ExecuteChange. If it is now
					// PendingMoveDestination or PendingDelete, the form closes; otherwise it stays
					// open.
					if (m_rackEquipmentContainerItem.Stage == EquipmentStage.PendingMoveDestination ||
						m_rackEquipmentContainerItem.Stage == EquipmentStage.PendingDelete)
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
		}
		}
		
		void c_mnuCancel_Click(object sender, EventArgs e)
		{
			// Can only cancel a change in a pending Stage
			if (UIHelpers.IsPendingEquipmentStage(m_rackEquipmentContainerItem.Stage))
			{
				// Same pattern as execute: a confirmation that defaults to No, then CancelChange.
				DialogResult result = MessageBox.Show( UIHelpers.CancelChangeString(m_rackEquipmentContainerItem),
					Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
				if( result == DialogResult.Yes )
				{
					m_rackEquipmentContainerItem.CancelChange();

				// After cancelling, a stage of PendingMoveDestination or PendingAdd closes the
				// form; any other stage leaves it open.
				if (m_rackEquipmentContainerItem.Stage == EquipmentStage.PendingMoveDestination ||
					m_rackEquipmentContainerItem.Stage == EquipmentStage.PendingAdd)
				{
					this.DialogResult = DialogResult.Cancel;
				}
			}
		}
		}
		#endregion
	}
	#endregion // Class RackEquipmentContainerItemDetailsForm
}
