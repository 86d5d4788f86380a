/*
 * Runs the main menu screen of the mobile application. Buttons and a context menu open modal forms
 * for work orders, assets, adding and auditing rack equipment, alarms, help and connections. On
 * load the form shows itself and then a logon dialog; cancelling that dialog closes the form, and
 * closing or logging off saves settings and calls ModelFacade.LogOff. The shared state is the data
 * source adapter held by ModelFacade: adapter changes update the sync button and mode menu, and
 * synchronizing or switching mode logs on again with a new adapter. Scanned ids are looked up as
 * floor equipment, then rack equipment, then blade.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using SMR = DALDARA.Mobile.MainApplication.Properties.Resources;
using DALDARA.Mobile.Foundation;
using MG = DALDARA.Mobile.Model.ModelFacade;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;
using DALDARA.Mobile.SQLCompact;

namespace DALDARA.Mobile.MainApplication
{
	public class MainForm : BaseForm
	{
		private IContainer components;
		private Controls.ImageButton c_btnWorkOrders;
		private Controls.ImageButton c_btnAssetManagment;
		private MainMenu c_mnuMain;
		private MenuItem c_mnuMenu;
		private Controls.ContextMenuEx c_contextForm;
		private MenuItem c_mnuClose;
		private MenuItem c_mnuAbout;
		private MenuItem c_mnuSeperator2;
		private MenuItem c_mnuLogOff;
		private MenuItem c_mnuHelp;
		private MenuItem c_mnuMode;
		private MenuItem c_mnuSeperator1;
		private Controls.ImageButton c_btnSynchronize;
		private Controls.ImageButton c_btnAudit;
		private Controls.ImageButton c_btnAdd;
		private Label c_lblWorkOrders;
		private Label c_lblAssetManagement;
		private Label c_lblAdd;
		private Label c_lblAudit;
		private Label c_lblSynchronize;
		private Controls.ImageButton c_btnAlarms;
		private Label c_lblAlarms;
		private MenuItem c_mnuConnections;
		private MenuItem c_mnuSeperator3;
		/// <summary>
		/// Design-time position of the sync button, kept so ShowLogOn can put the button back after
		/// moving it into the audit slot.
		/// </summary>
		private System.Drawing.Point m_synchronizeButtonLocation;
		private System.Drawing.Point m_synchronizeLabelLocation;

		/// <summary>
		/// Constructor
		/// </summary>
		public MainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// These are captured before anything moves the controls, so they are the only record
			// of the original layout.
			m_synchronizeButtonLocation = c_btnSynchronize.Location;
			m_synchronizeLabelLocation = c_lblSynchronize.Location;
			// InitializeComponent leaves every button image null, so the images are assigned here.
			c_btnWorkOrders.Image = SMR.ImgWorkOrder;
			c_btnAssetManagment.Image = SMR.ImgAsset;
			c_btnAdd.Image = SMR.ImgAdd;
			c_btnAudit.Image = SMR.ImgAudit;
			c_btnAlarms.Image = SMR.ImgAlarms;
			c_btnSynchronize.Image = SMR.ImgSynchronize;

			//Load the settings
			Configurator config = new Configurator();
			// The filter is read from the container, filled from stored settings, then assigned
			// back to the container.
			WorkOrderFilter filter = ModelFacade.WorkOrderContainer.WorkOrderFilter;
			config.LoadWorkOrderFilterSettings(filter);
			ModelFacade.WorkOrderContainer.WorkOrderFilter = filter;

			// The quick list loaded here is written back by LogOff.
			config.LoadCatalogQuickListSetting(ModelFacade.ProductCatalog.RecentItemsIdentifierList);
		}

		protected override void OnCloseClick()
		{
			// Only a Yes answer reaches the base close handling, and Yes is the default button.
			if (MessageBox.Show(SMR.StrCloseConfirm, SMR.StrMessageBoxHeader,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				base.OnCloseClick();
			}
		}

		protected override void OnOpenHelp(OpenHelpEventArgs e)
		{
			// Handled records whether help actually opened, and it is set before the base handler
			// runs.
			e.Handled = HelpManager.OpenHelp(HelpTopic.MainScreen);
			base.OnOpenHelp(e);
		}

		protected override void OnDataSourceAdapterChanged(IDataSourceAdapter dataSourceAdapter)
		{
			base.OnDataSourceAdapterChanged(dataSourceAdapter);
			// The mode menu text names the mode the user can switch to, not the current one.
			if (dataSourceAdapter is WebServiceAdapter)
			{
				//Webservice Mode -> hide sync button
				c_btnSynchronize.Visible = false;
				c_lblSynchronize.Visible = false;
				c_mnuMode.Text = SMR.StrLocalMode;
			}
			else if (dataSourceAdapter is SQLCompactAdapter)
			{
				//Local Mode -> show sync button
				c_btnSynchronize.Visible = true;
				c_lblSynchronize.Visible = true;
				c_mnuMode.Text = SMR.StrServerMode;
			}
			else
			{
				//"Logged Off" -> hide sync button and clear mode menu item
				c_btnSynchronize.Visible = false;
				c_lblSynchronize.Visible = false;
				// This branch covers every other adapter, including none after logging off.
				c_mnuMode.Text = "";
			}
		}

		/// <summary>
		/// Each lookup runs under a wait cursor, and the first match opens its form and returns. A
		/// rack equipment whose type is neither plain equipment nor a container also returns,
		/// without opening a form.
		/// </summary>
		protected override void OnReadId(string idData)
		{
			//Try to locate a matching floor equipment
			FloorEquipment equipment;
			using (new WaitCursor())
			{
				equipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
			}
			if (equipment != null)
			{
				//Show floor equipment details
				using (Form form = UIHelpers.GetDefaultFloorEquipmentForm(equipment, equipment.GetParentRoom()))
				{
					ShowDialogForm(form);
				}
				return;
			}

			//Not found, try rack equipment
			RackEquipment rackEquipment;
			using (new WaitCursor())
			{
				rackEquipment = ModelFacade.GetRackEquipmentByBarcode(idData);
			}
			if (rackEquipment != null)
			{
				if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
				{
					//Show rack equipment details
					using (RackEquipmentDetailsForm form = new RackEquipmentDetailsForm(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
					{
						ShowDialogForm(form);
					}
				}
				else if (rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
				{
					//Show rack equipment container content
					using (RackEquipmentContainerView form = new RackEquipmentContainerView(rackEquipment, rackEquipment.GetParentFloorEquipment(), rackEquipment.GetParentRoom()))
					{
						ShowDialogForm(form);
					}
				}
				return;
			}

			//Not found, try rack equipment container item
			RackEquipmentContainerItem rackEquipmentContainerItem;
			using (new WaitCursor())
			{
				rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode(idData);
			}
			if (rackEquipmentContainerItem != null)
			{
				using (Form form = new RackEquipmentContainerItemDetailsForm(
					rackEquipmentContainerItem, 
					rackEquipmentContainerItem.GetEnclosure(), 
					rackEquipmentContainerItem.GetParentFloorEquipment(), 
					rackEquipmentContainerItem.GetParentRoom()))
				{
					ShowDialogForm(form);
				}
				return;
			}

			//Still not found, offer to create a new rack equipment
			if (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, SMR.StrEquipmentBarcodeNotFoundAddFormat, idData), SMR.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
			{
				//Create empty device
				RackEquipment newRackEquipment = new RackEquipment(
					Guid.Empty, 
					RackEquipmentPowerType.Unspecified,
					RackEquipmentType.RackEquipment,
					"",
					"",
					"",
					idData,
					"",
					"",
					"",
					Guid.Empty,
					EquipmentStage.Existing,
					RackMountPosition.Front,
					1, 
					1,
					PowerRedundancy.None,
					0,
					new List<RackMountPosition>(),
					new List<PowerPhase>()
					);

				//Show dialog
				using (Form form = new AddRackEquipmentForm(null, null, newRackEquipment, null))
				{
					// The device exists only in memory here; it carries the scanned id with empty
					// Guids and strings elsewhere.
					ShowDialogForm(form);
				}
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The form is shown first so it stays visible behind the modal logon dialog.
			Show();
			ShowLogOn();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// LogOff also runs when ShowLogOn closed the form after a cancelled logon.
			LogOff();
		}

		private void ShowLogOn()
		{
			using (LogOnForm form = new LogOnForm())
			{
				if (ShowDialogForm(form) == DialogResult.OK)
				{
					// When the change feature is off, audit and work orders are hidden.
					c_btnAudit.Visible = MG.LogOnResult.ChangeFeatureEnabled;
					c_lblAudit.Visible = MG.LogOnResult.ChangeFeatureEnabled;
					c_btnWorkOrders.Visible = MG.LogOnResult.ChangeFeatureEnabled;
					c_lblWorkOrders.Visible = MG.LogOnResult.ChangeFeatureEnabled;

					// With the feature off, the sync button and its label move into the hidden
					// audit button's place. With the feature on, they return to the positions
					// saved in the constructor.
					c_btnSynchronize.Location = MG.LogOnResult.ChangeFeatureEnabled ? m_synchronizeButtonLocation : c_btnAudit.Location;
					c_lblSynchronize.Location = MG.LogOnResult.ChangeFeatureEnabled ? m_synchronizeLabelLocation : c_lblAudit.Location;
				}
				else
				{
					// A cancelled logon closes the main form, which ends in OnClosed and LogOff.
					Close();
				}
			}
		}

		private static void LogOff()
		{
			using (new WaitCursor())
			{
				Configurator config = new Configurator();
				config.SaveCatalogQuickListSetting(ModelFacade.ProductCatalog.RecentItemsIdentifierList);

				//Save last connection
				if (ModelFacade.DataSourceAdapter != null)
				{
					// The adapter may be null if no logon succeeded. The check ensures the
					// local-mode flag is saved only when there is a connection to remember.
					config.SaveLocalModeSetting(ModelFacade.DataSourceAdapter is SQLCompactAdapter);
				}

				ModelFacade.LogOff();
			}
		}

		private void c_btnAlarms_Click(object sender, EventArgs e)
		{
			using (AlarmListForm form = new AlarmListForm())
			{
				ShowDialogForm(form);
			}
		}

		private void c_btnWorkOrders_Click(object sender, EventArgs e)
		{
			using (WorkOrderListForm form = new WorkOrderListForm())
			{
				ShowDialogForm(form);
			}
		}

		private void c_btnAssetManagment_Click(object sender, EventArgs e)
		{
			using (BrowseRoomsForm form = new BrowseRoomsForm())
			{
				ShowDialogForm(form);
			}
		}

		private void c_btnAdd_Click(object sender, EventArgs e)
		{
			using (AddRackEquipmentForm form = new AddRackEquipmentForm(null, null, null, null))
			{
				ShowDialogForm(form);
			}
		}

		private void c_btnAudit_Click(object sender, EventArgs e)
		{
			using (AuditRackForm form = new AuditRackForm(null))
			{
				ShowDialogForm(form);
			}
		}

		private void c_btnSynchronize_Click(object sender, EventArgs e)
		{
			// Synchronizing is offered only in local mode; in any other mode the click does
			// nothing.
			if (ModelFacade.DataSourceAdapter is SQLCompactAdapter)
			{
				LogOnResult result = null;

				using (new WaitCursor())
				{
					// A logon to the web service is attempted with the current identity. The
					// result decides whether a server is reachable at all.
					result = MG.LogOn(MG.LogOnIdentity, new WebServiceAdapter());
				}

				//Only when WS connection is available.
				if (result.ConnectionAvailable)
				{
					DialogResult logonResult = DialogResult.OK;
						
					//Only show logon form to enable user to select which WS to connect to.
					if (result.Success == false)
					{
						// A server is reachable but the logon failed. The logon form lets the user
						// pick the web service, and the mode option is disabled so the form cannot
						// switch modes.
						using (LogOnForm form = new LogOnForm())
						{
							form.Owner = this;
							form.DisableModeOption();
							logonResult = form.ShowDialog();
						}
					}

					//Proceed to sync if successfully connected in webservice mode.
					if (logonResult == DialogResult.OK)
					{
						//Sync out
						using (SynchronizeForm form = new SynchronizeForm(SynchronizeMode.Local))
						{
							form.Owner = this;
							// The dialog result of the sync is ignored, and the local adapter is
							// restored in every case.
							form.ShowDialog();
						}

						//Switch back to local mode again.
						using (new WaitCursor())
						{
							MG.LogOn(MG.LogOnIdentity, new SQLCompactAdapter());
						}
					}
				}
			}
		}

		/// <summary>
		/// The single soft-key menu item opens the context menu along the bottom edge.
		/// </summary>
		private void c_mnuMenu_Click(object sender, EventArgs e)
		{
			c_contextForm.Show(this, DALDARA.Mobile.Controls.ContextLocation.Bottom);
		}

		private void c_mnuAbout_Click(object sender, EventArgs e)
		{
			using (AboutForm form = new AboutForm(MG.LogOnResult, MG.LogOnIdentity))
			{
				ShowDialogForm(form);
			}
		}

		private void c_mnuLogOff_Click(object sender, EventArgs e)
		{
			// If the new logon is cancelled the form closes, and OnClosed calls LogOff a second
			// time.
			LogOff();

			ShowLogOn();
		}

		private void c_mnuClose_Click(object sender, EventArgs e)
		{
			Close();
		}


		/// <summary>
		/// This mirrors the sync button, but a successful LocalToServer sync leaves the web service
		/// adapter in place. That is how the app moves to online mode.
		/// </summary>
		private void c_mnuMode_Click(object sender, EventArgs e)
		{
			if (ModelFacade.DataSourceAdapter is SQLCompactAdapter)
			{
				LogOnResult result = null;

				using (new WaitCursor())
				{
					result = MG.LogOn(MG.LogOnIdentity, new WebServiceAdapter());
				}

				//Only when WS connection is available.
				if (result.ConnectionAvailable)
				{
					DialogResult logonResult = DialogResult.OK;

					//Only show logon form to enable user to select which WS to connect to.
					if (result.Success == false)
					{
						using (LogOnForm form = new LogOnForm())
						{
							form.Owner = this;
							form.DisableModeOption();
							logonResult = form.ShowDialog();
						}
					}

					//Proceed to sync if successfully connected in webservice mode.
					if (logonResult == DialogResult.OK)
					{
						//We are in local mode. Switch to online
						//Sync out
						DialogResult synchResult;
						using (SynchronizeForm form = new SynchronizeForm(SynchronizeMode.LocalToServer))
						{
							form.Owner = this;
							synchResult = form.ShowDialog();
						}

						//Cancel or failure -> Go back to local mode
						if (synchResult != DialogResult.OK)
						{
							using (new WaitCursor())
							{
								// After a cancelled or failed upload the app logs on locally
								// again, so it stays in local mode.
								MG.LogOn(MG.LogOnIdentity, new SQLCompactAdapter());
							}
						}
						//Successful -> go to web service mode
					}
				}
			}
			else if (ModelFacade.DataSourceAdapter is WebServiceAdapter)
			{
				//We are in online mode. Switch to local
				if (File.Exists(SQLCompactFiles.ChangeLogFile))
				{
					//Local mode is out of sync -> Warn for data lost and abort of neccessary
					if (MessageBox.Show(SMR.StrLoseChanges, SMR.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
					{
						// No is the default button, so dismissing the warning keeps online mode.
						return;
					}
				}

				//Sync in
				DialogResult synchResult = DialogResult.Cancel;
				using (SynchronizeForm form = new SynchronizeForm(SynchronizeMode.ServerToLocal))
				{
					form.Owner = this;
					synchResult = form.ShowDialog();
				}

				// The app switches to the local adapter only when the download succeeded;
				// otherwise it stays online.
				if (synchResult == DialogResult.OK)
				{
					using (new WaitCursor())
					{
						MG.LogOn(MG.LogOnIdentity, new SQLCompactAdapter());
					}
				}
			}
		}

		private void c_mnuConnections_Click(object sender, EventArgs e)
		{
			using (ConnectionsForm form = new ConnectionsForm())
			{
				ShowDialogForm(form);
			}
		}

		#region Help
		private void c_mnuHelp_Click(object sender, EventArgs e)
		{
			using (new WaitCursor())
			{
				//Show default help
				if (HelpManager.OpenHelp(HelpTopic.Default) == false)
				{
					// The warning appears only when the default help topic could not be opened.
					MessageBox.Show(SMR.StrHelpError, SMR.StrMessageBoxHeader, 
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">Boolean that indicates whether this object is being disposed</param>
		protected override void Dispose(bool disposing)
		{
			// The container is disposed only on an explicit Dispose, not from a finalizer.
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
		/// Layout code: ApplyResources reads each control's placement and text from the form's
		/// resources. The context menu items are added in display order, and disabled items are
		/// hidden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.c_btnWorkOrders = new DALDARA.Mobile.Controls.ImageButton();
            this.c_btnAssetManagment = new DALDARA.Mobile.Controls.ImageButton();
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuMenu = new System.Windows.Forms.MenuItem();
            this.c_contextForm = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuMode = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator1 = new System.Windows.Forms.MenuItem();
            this.c_mnuConnections = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator2 = new System.Windows.Forms.MenuItem();
            this.c_mnuHelp = new System.Windows.Forms.MenuItem();
            this.c_mnuAbout = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator3 = new System.Windows.Forms.MenuItem();
            this.c_mnuLogOff = new System.Windows.Forms.MenuItem();
            this.c_mnuClose = new System.Windows.Forms.MenuItem();
            this.c_btnSynchronize = new DALDARA.Mobile.Controls.ImageButton();
            this.c_btnAudit = new DALDARA.Mobile.Controls.ImageButton();
            this.c_btnAdd = new DALDARA.Mobile.Controls.ImageButton();
            this.c_lblWorkOrders = new System.Windows.Forms.Label();
            this.c_lblAssetManagement = new System.Windows.Forms.Label();
            this.c_lblAdd = new System.Windows.Forms.Label();
            this.c_lblAudit = new System.Windows.Forms.Label();
            this.c_lblSynchronize = new System.Windows.Forms.Label();
            this.c_btnAlarms = new DALDARA.Mobile.Controls.ImageButton();
            this.c_lblAlarms = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_btnWorkOrders
            // 
            this.c_btnWorkOrders.Center = true;
            this.c_btnWorkOrders.Image = null;
            resources.ApplyResources(this.c_btnWorkOrders, "c_btnWorkOrders");
            this.c_btnWorkOrders.Name = "c_btnWorkOrders";
            this.c_btnWorkOrders.RoundedCorners = true;
            this.c_btnWorkOrders.Spacing = 0;
            this.c_btnWorkOrders.TabStop = false;
            this.c_btnWorkOrders.TransparentImageColor = System.Drawing.Color.Black;
            this.c_btnWorkOrders.Click += new System.EventHandler(this.c_btnWorkOrders_Click);
            // 
            // c_btnAssetManagment
            // 
            resources.ApplyResources(this.c_btnAssetManagment, "c_btnAssetManagment");
            this.c_btnAssetManagment.Center = true;
            this.c_btnAssetManagment.Image = null;
            this.c_btnAssetManagment.Name = "c_btnAssetManagment";
            this.c_btnAssetManagment.RoundedCorners = true;
            this.c_btnAssetManagment.Spacing = 0;
            this.c_btnAssetManagment.TabStop = false;
            this.c_btnAssetManagment.TransparentImageColor = System.Drawing.Color.White;
            this.c_btnAssetManagment.Click += new System.EventHandler(this.c_btnAssetManagment_Click);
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
            // c_contextForm
            // 
            this.c_contextForm.HideDisabledMenuItems = true;
            this.c_contextForm.MenuItems.Add(this.c_mnuMode);
            this.c_contextForm.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextForm.MenuItems.Add(this.c_mnuConnections);
            this.c_contextForm.MenuItems.Add(this.c_mnuSeperator2);
            this.c_contextForm.MenuItems.Add(this.c_mnuHelp);
            this.c_contextForm.MenuItems.Add(this.c_mnuAbout);
            this.c_contextForm.MenuItems.Add(this.c_mnuSeperator3);
            this.c_contextForm.MenuItems.Add(this.c_mnuLogOff);
            this.c_contextForm.MenuItems.Add(this.c_mnuClose);
            // 
            // c_mnuMode
            // 
            resources.ApplyResources(this.c_mnuMode, "c_mnuMode");
            this.c_mnuMode.Click += new System.EventHandler(this.c_mnuMode_Click);
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // c_mnuConnections
            // 
            resources.ApplyResources(this.c_mnuConnections, "c_mnuConnections");
            this.c_mnuConnections.Click += new System.EventHandler(this.c_mnuConnections_Click);
            // 
            // c_mnuSeperator2
            // 
            resources.ApplyResources(this.c_mnuSeperator2, "c_mnuSeperator2");
            // 
            // c_mnuHelp
            // 
            resources.ApplyResources(this.c_mnuHelp, "c_mnuHelp");
            this.c_mnuHelp.Click += new System.EventHandler(this.c_mnuHelp_Click);
            // 
            // c_mnuAbout
            // 
            resources.ApplyResources(this.c_mnuAbout, "c_mnuAbout");
            this.c_mnuAbout.Click += new System.EventHandler(this.c_mnuAbout_Click);
            // 
            // c_mnuSeperator3
            // 
            resources.ApplyResources(this.c_mnuSeperator3, "c_mnuSeperator3");
            // 
            // c_mnuLogOff
            // 
            resources.ApplyResources(this.c_mnuLogOff, "c_mnuLogOff");
            this.c_mnuLogOff.Click += new System.EventHandler(this.c_mnuLogOff_Click);
            // 
            // c_mnuClose
            // 
            resources.ApplyResources(this.c_mnuClose, "c_mnuClose");
            this.c_mnuClose.Click += new System.EventHandler(this.c_mnuClose_Click);
            // 
            // c_btnSynchronize
            // 
            resources.ApplyResources(this.c_btnSynchronize, "c_btnSynchronize");
            this.c_btnSynchronize.Center = true;
            this.c_btnSynchronize.Image = null;
            this.c_btnSynchronize.Name = "c_btnSynchronize";
            this.c_btnSynchronize.RoundedCorners = true;
            this.c_btnSynchronize.Spacing = 0;
            this.c_btnSynchronize.TabStop = false;
            this.c_btnSynchronize.TransparentImageColor = System.Drawing.Color.White;
            this.c_btnSynchronize.Click += new System.EventHandler(this.c_btnSynchronize_Click);
            // 
            // c_btnAudit
            // 
            resources.ApplyResources(this.c_btnAudit, "c_btnAudit");
            this.c_btnAudit.Center = true;
            this.c_btnAudit.Image = null;
            this.c_btnAudit.Name = "c_btnAudit";
            this.c_btnAudit.RoundedCorners = true;
            this.c_btnAudit.Spacing = 0;
            this.c_btnAudit.TabStop = false;
            this.c_btnAudit.TransparentImageColor = System.Drawing.Color.White;
            this.c_btnAudit.Click += new System.EventHandler(this.c_btnAudit_Click);
            // 
            // c_btnAdd
            // 
            this.c_btnAdd.Center = true;
            this.c_btnAdd.Image = null;
            resources.ApplyResources(this.c_btnAdd, "c_btnAdd");
            this.c_btnAdd.Name = "c_btnAdd";
            this.c_btnAdd.RoundedCorners = true;
            this.c_btnAdd.Spacing = 0;
            this.c_btnAdd.TabStop = false;
            this.c_btnAdd.TransparentImageColor = System.Drawing.Color.White;
            this.c_btnAdd.Click += new System.EventHandler(this.c_btnAdd_Click);
            // 
            // c_lblWorkOrders
            // 
            resources.ApplyResources(this.c_lblWorkOrders, "c_lblWorkOrders");
            this.c_lblWorkOrders.Name = "c_lblWorkOrders";
            // 
            // c_lblAssetManagement
            // 
            resources.ApplyResources(this.c_lblAssetManagement, "c_lblAssetManagement");
            this.c_lblAssetManagement.Name = "c_lblAssetManagement";
            // 
            // c_lblAdd
            // 
            resources.ApplyResources(this.c_lblAdd, "c_lblAdd");
            this.c_lblAdd.Name = "c_lblAdd";
            // 
            // c_lblAudit
            // 
            resources.ApplyResources(this.c_lblAudit, "c_lblAudit");
            this.c_lblAudit.Name = "c_lblAudit";
            // 
            // c_lblSynchronize
            // 
            resources.ApplyResources(this.c_lblSynchronize, "c_lblSynchronize");
            this.c_lblSynchronize.Name = "c_lblSynchronize";
            // 
            // c_btnAlarms
            // 
            this.c_btnAlarms.Center = true;
            this.c_btnAlarms.Image = null;
            resources.ApplyResources(this.c_btnAlarms, "c_btnAlarms");
            this.c_btnAlarms.Name = "c_btnAlarms";
            this.c_btnAlarms.RoundedCorners = true;
            this.c_btnAlarms.Spacing = 0;
            this.c_btnAlarms.TabStop = false;
            this.c_btnAlarms.TransparentImageColor = System.Drawing.Color.White;
            this.c_btnAlarms.Click += new System.EventHandler(this.c_btnAlarms_Click);
            // 
            // c_lblAlarms
            // 
            resources.ApplyResources(this.c_lblAlarms, "c_lblAlarms");
            this.c_lblAlarms.Name = "c_lblAlarms";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_lblAlarms);
            this.Controls.Add(this.c_btnAlarms);
            this.Controls.Add(this.c_lblSynchronize);
            this.Controls.Add(this.c_lblAudit);
            this.Controls.Add(this.c_lblAdd);
            this.Controls.Add(this.c_lblAssetManagement);
            this.Controls.Add(this.c_lblWorkOrders);
            this.Controls.Add(this.c_btnAdd);
            this.Controls.Add(this.c_btnAudit);
            this.Controls.Add(this.c_btnSynchronize);
            this.Controls.Add(this.c_btnAssetManagment);
            this.Controls.Add(this.c_btnWorkOrders);
            this.Menu = this.c_mnuMain;
            this.Name = "MainForm";
            this.Controls.SetChildIndex(this.c_btnWorkOrders, 0);
            this.Controls.SetChildIndex(this.c_btnAssetManagment, 0);
            this.Controls.SetChildIndex(this.c_btnSynchronize, 0);
            this.Controls.SetChildIndex(this.c_btnAudit, 0);
            this.Controls.SetChildIndex(this.c_btnAdd, 0);
            this.Controls.SetChildIndex(this.c_lblWorkOrders, 0);
            this.Controls.SetChildIndex(this.c_lblAssetManagement, 0);
            this.Controls.SetChildIndex(this.c_lblAdd, 0);
            this.Controls.SetChildIndex(this.c_lblAudit, 0);
            this.Controls.SetChildIndex(this.c_lblSynchronize, 0);
            this.Controls.SetChildIndex(this.c_btnAlarms, 0);
            this.Controls.SetChildIndex(this.c_lblAlarms, 0);
            this.ResumeLayout(false);

		}

        


	}
}
