/*
 * Lets the user assign power phases from a rack equipment of the power-distributor type to the
 * power consumers in its parent floor equipment. The constructor subscribes to signals on the rack
 * equipment and its parent, and each relevant signal rebuilds the list through UpdatePowerList,
 * which pairs each consumer with its matching cable and adds leftover cables as separate rows. The
 * phase context menu only changes a row's pending NewPowerPhase. The model is changed only when OK
 * is pressed: each changed row's cable is disconnected and, unless the new phase is None, a new
 * connection is made. OnClosed disposes the signal connections held by the form and by its rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	/// <summary>
	/// Summary description for PowerDistributorForm.
	/// </summary>
	public class PowerDistributorForm : BaseForm
	{
		#region Fields

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu c_mnuMain;
		private DALDARA.Mobile.Controls.SelectionList c_listPower;
		private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollPower;
		private System.Windows.Forms.Label c_lblPowerCables;
		private System.Windows.Forms.MenuItem c_mnuLeftBlank;
		private DALDARA.Mobile.Controls.ContextMenuEx c_contextPhase;
		private System.Windows.Forms.MenuItem c_mnuNotConnected;
		private System.Windows.Forms.MenuItem c_mnuL1;
		private System.Windows.Forms.MenuItem c_mnuL2;
		private System.Windows.Forms.MenuItem c_mnuL3;
		private System.Windows.Forms.MenuItem c_mnuL1_L2;
		private System.Windows.Forms.MenuItem c_mnuL1_L3;
		private System.Windows.Forms.MenuItem c_mnuL2_L3;
		private System.Windows.Forms.MenuItem c_mnuL1_L2_L3;
		private System.Windows.Forms.MenuItem c_mnuOk;

		/// <summary>
		/// The equipment whose cables are listed and edited; it supplies the title, the cables, the
		/// allowed phases and the connect call used on OK.
		/// </summary>
		private RackEquipment m_rackEquipment;
		/// <summary>
		/// May be null, both from the constructor and after the rack is removed or moved to a room;
		/// while null, the list holds no consumer rows, only unmatched cables.
		/// </summary>
		private FloorEquipment m_parentFloorEquipment;
		/// <summary>
		/// Each Connection is a signal subscription handle; disposing it ends the subscription, and
		/// OnClosed does this for all eight fields.
		/// </summary>
		private Connection<Equipment> m_rackEquipmentUpdatedConnection;
		private Connection<FloorEquipment> m_rackEquipmentAddedToFloorEquipmentConnection;
		private Connection<FloorEquipment> m_rackEquipmentRemovedFromFloorEquipmentConnection;
		private Connection<Room> m_rackEquipmentAddedToRoomConnection;
		private Connection<PowerCable> m_rackEquipmentConnectedToPowerCableConnection;
		private Connection<PowerCable> m_rackEquipmentDisconnectedFromPowerCableConnection;
		/// <summary>
		/// These two are the only connections replaced at runtime, when the parent changes; they
		/// are null if no parent was ever given, hence the null checks before each Dispose.
		/// </summary>
		private Connection<RackEquipment> m_rackEquipmentAddedToParentFloorEquipmentConnection;
		private Connection<RackEquipment> m_rackEquipmentRemovedFromParentFloorEquipmentConnection;

		#endregion //-- Fields

		#region Constructors

		/// <summary>
		/// floorEquipment may be null. The title and list are filled directly at the end because no
		/// signal has fired yet.
		/// </summary>
		public PowerDistributorForm(RackEquipment rackEquipment, FloorEquipment floorEquipment)
		{
			InitializeComponent();

			//*-- Initialize our data.
			m_rackEquipment = rackEquipment;
			m_parentFloorEquipment = floorEquipment;

			//*-- Connect to some signals.
			m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect(HandleRackEquipmentUpdated);
			// Fires when the rack equipment itself is placed into a floor equipment, which then
			// becomes the parent whose consumers are listed.
			m_rackEquipmentAddedToFloorEquipmentConnection = m_rackEquipment.OnAddedToFloorEquipment.Connect(HandleEquipmentAddedToRack);
			m_rackEquipmentRemovedFromFloorEquipmentConnection = m_rackEquipment.OnRemovedFromFloorEquipment.Connect(HandleEquipmentRemovedFromRack);
			m_rackEquipmentAddedToRoomConnection = m_rackEquipment.OnAddedToRoom.Connect(HandleEquipmentAddedToRoom);
			// Connecting and disconnecting both rebuild the list through the same handler.
			m_rackEquipmentConnectedToPowerCableConnection = m_rackEquipment.OnConnectedToPowerCable.Connect(HandleEquipmentPowerConnectionChanged);
			m_rackEquipmentDisconnectedFromPowerCableConnection = m_rackEquipment.OnDisconnectedFromPowerCable.Connect(HandleEquipmentPowerConnectionChanged);
			if (m_parentFloorEquipment != null)
			{
				m_rackEquipmentAddedToParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentAdded.Connect(HandleParentRackEquipmentListChanged);
				m_rackEquipmentRemovedFromParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentRemoved.Connect(HandleParentRackEquipmentListChanged);
			}

			//*-- Initialize our UI.
			HandleRackEquipmentUpdated(m_rackEquipment);
			UpdatePowerList();
		}

		#endregion //-- Constructors

		#region Methods

		/// <summary>
		/// Releases only designer components; the signal subscriptions are released in OnClosed
		/// instead.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerDistributorForm));
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
			this.c_mnuOk = new System.Windows.Forms.MenuItem();
			this.c_listPower = new SelectionList();
			this.c_contextPhase = new DALDARA.Mobile.Controls.ContextMenuEx();
			this.c_mnuNotConnected = new System.Windows.Forms.MenuItem();
			this.c_mnuL1 = new System.Windows.Forms.MenuItem();
			this.c_mnuL2 = new System.Windows.Forms.MenuItem();
			this.c_mnuL3 = new System.Windows.Forms.MenuItem();
			this.c_mnuL1_L2 = new System.Windows.Forms.MenuItem();
			this.c_mnuL1_L3 = new System.Windows.Forms.MenuItem();
			this.c_mnuL2_L3 = new System.Windows.Forms.MenuItem();
			this.c_mnuL1_L2_L3 = new System.Windows.Forms.MenuItem();
			this.c_scrollPower = new DALDARA.Mobile.Controls.VerticalScrollBar();
			this.c_lblPowerCables = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// c_mnuMain
			// 
			this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
			this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
			resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
			// 
			// c_mnuOk
			// 
			resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
			this.c_mnuOk.Click += new System.EventHandler(this.c_mnuOk_Click);
			// 
			// c_listPower
			// 
			resources.ApplyResources(this.c_listPower, "c_listPower");
			this.c_listPower.CheckBoxes = false;
			this.c_listPower.ContextMenu = this.c_contextPhase;
			this.c_listPower.Name = "c_listPower";
			this.c_listPower.SelectedIndex = -1;
			this.c_listPower.TabStop = false;
			this.c_listPower.TransparentImageColor = System.Drawing.Color.White;
			this.c_listPower.VerticalScrollBar = this.c_scrollPower;
			// 
			// c_contextPhase
			// 
			this.c_contextPhase.HideDisabledMenuItems = true;
			this.c_contextPhase.MenuItems.Add(this.c_mnuNotConnected);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL1);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL2);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL3);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL1_L2);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL1_L3);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL2_L3);
			this.c_contextPhase.MenuItems.Add(this.c_mnuL1_L2_L3);
			this.c_contextPhase.Popup += new System.EventHandler(this.c_contextPhase_Popup);
			// 
			// c_mnuNotConnected
			// 
			resources.ApplyResources(this.c_mnuNotConnected, "c_mnuNotConnected");
			this.c_mnuNotConnected.Click += new System.EventHandler(this.c_mnuNotConnected_Click);
			// 
			// c_mnuL1
			// 
			resources.ApplyResources(this.c_mnuL1, "c_mnuL1");
			this.c_mnuL1.Click += new System.EventHandler(this.c_mnuL1_Click);
			// 
			// c_mnuL2
			// 
			resources.ApplyResources(this.c_mnuL2, "c_mnuL2");
			this.c_mnuL2.Click += new System.EventHandler(this.c_mnuL2_Click);
			// 
			// c_mnuL3
			// 
			resources.ApplyResources(this.c_mnuL3, "c_mnuL3");
			this.c_mnuL3.Click += new System.EventHandler(this.c_mnuL3_Click);
			// 
			// c_mnuL1_L2
			// 
			resources.ApplyResources(this.c_mnuL1_L2, "c_mnuL1_L2");
			this.c_mnuL1_L2.Click += new System.EventHandler(this.c_mnuL1_L2_Click);
			// 
			// c_mnuL1_L3
			// 
			resources.ApplyResources(this.c_mnuL1_L3, "c_mnuL1_L3");
			this.c_mnuL1_L3.Click += new System.EventHandler(this.c_mnuL1_L3_Click);
			// 
			// c_mnuL2_L3
			// 
			resources.ApplyResources(this.c_mnuL2_L3, "c_mnuL2_L3");
			this.c_mnuL2_L3.Click += new System.EventHandler(this.c_mnuL2_L3_Click);
			// 
			// c_mnuL1_L2_L3
			// 
			resources.ApplyResources(this.c_mnuL1_L2_L3, "c_mnuL1_L2_L3");
			this.c_mnuL1_L2_L3.Click += new System.EventHandler(this.c_mnuL1_L2_L3_Click);
			// 
			// c_scrollPower
			// 
			resources.ApplyResources(this.c_scrollPower, "c_scrollPower");
			this.c_scrollPower.Name = "c_scrollPower";
			this.c_scrollPower.TabStop = false;
			this.c_scrollPower.Value = 0;
			// 
			// c_lblPowerCables
			// 
			resources.ApplyResources(this.c_lblPowerCables, "c_lblPowerCables");
			this.c_lblPowerCables.Name = "c_lblPowerCables";
			// 
			// PowerDistributorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.Color.Gainsboro;
			this.Controls.Add(this.c_listPower);
			this.Controls.Add(this.c_scrollPower);
			this.Controls.Add(this.c_lblPowerCables);
			this.Menu = this.c_mnuMain;
			this.Name = "PowerDistributorForm";
			this.Controls.SetChildIndex(this.c_lblPowerCables, 0);
			this.Controls.SetChildIndex(this.c_scrollPower, 0);
			this.Controls.SetChildIndex(this.c_listPower, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rows are disposed first because each row's subscriptions call UpdatePowerList; left
		/// connected, they would keep rebuilding a closed form.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			// Dispose of our SelectionListItems to ensure that we destroy
			// our signal connections.
			foreach (PowerSelectionListItem listItem in c_listPower.Items)
			{
				listItem.Dispose();
			}

			// Dispose of our Rack Equipment signal connections.
			if (m_rackEquipmentUpdatedConnection != null) { m_rackEquipmentUpdatedConnection.Dispose(); }
			if (m_rackEquipmentAddedToFloorEquipmentConnection != null) { m_rackEquipmentAddedToFloorEquipmentConnection.Dispose(); }
			if (m_rackEquipmentRemovedFromFloorEquipmentConnection != null) { m_rackEquipmentRemovedFromFloorEquipmentConnection.Dispose(); }
			if (m_rackEquipmentAddedToRoomConnection != null) { m_rackEquipmentAddedToRoomConnection.Dispose(); }
			if (m_rackEquipmentConnectedToPowerCableConnection != null) { m_rackEquipmentConnectedToPowerCableConnection.Dispose(); }
			if (m_rackEquipmentDisconnectedFromPowerCableConnection != null) { m_rackEquipmentDisconnectedFromPowerCableConnection.Dispose(); }
			if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null) { m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose(); }
			if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null) { m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose(); }
		}

		/// <summary>
		/// Handled is set from OpenHelp's result before the base class sees the event.
		/// </summary>
		protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
		{
			// try to open help
			e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
			base.OnOpenHelp(e);
		}

		#region Event Handlers

		/// <summary>
		/// The argument is ignored; the title always uses m_rackEquipment's DisplayName as the only
		/// argument of the format resource.
		/// </summary>
		private void HandleRackEquipmentUpdated(Equipment rackEquipment)
		{
			// Update our form title.
			Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrPowerFormat, m_rackEquipment.DisplayName);
		}

		/// <summary>
		/// The old parent subscriptions are dropped before the reference changes so the previous
		/// parent can no longer trigger rebuilds. A null floorEquipment leaves the form with no
		/// parent subscriptions.
		/// </summary>
		private void HandleEquipmentAddedToRack(FloorEquipment floorEquipment)
		{
			// Dispose of our parent FloorEquipment signal connections.
			if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null) { m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose(); }
			if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null) { m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose(); }

			// Update our references.
			m_parentFloorEquipment = floorEquipment;

			// Connect to the parent FloorEquipment's signals.
			if (m_parentFloorEquipment != null)
			{
				m_rackEquipmentAddedToParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentAdded.Connect(HandleParentRackEquipmentListChanged);
				m_rackEquipmentRemovedFromParentFloorEquipmentConnection = m_parentFloorEquipment.OnRackEquipmentRemoved.Connect(HandleParentRackEquipmentListChanged);
			}

			// Update our Power List.
			UpdatePowerList();
		}

		/// <summary>
		/// The rack no longer has a parent, so the parent subscriptions are dropped and the list
		/// shrinks to unmatched cables only.
		/// </summary>
		private void HandleEquipmentRemovedFromRack(FloorEquipment floorEquipment)
		{
			// Dispose of our parent FloorEquipment signal connections.
			if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null) { m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose(); }
			if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null) { m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose(); }

			// Update our reference.
			m_parentFloorEquipment = null;

			// Update our Power List.
			UpdatePowerList();
		}

		/// <summary>
		/// Being placed in a room directly rather than in a floor equipment leaves no parent, so
		/// this is handled like removal.
		/// </summary>
		private void HandleEquipmentAddedToRoom(Room room)
		{
			// Dispose of our parent FloorEquipment signal connections.
			if (m_rackEquipmentAddedToParentFloorEquipmentConnection != null) { m_rackEquipmentAddedToParentFloorEquipmentConnection.Dispose(); }
			if (m_rackEquipmentRemovedFromParentFloorEquipmentConnection != null) { m_rackEquipmentRemovedFromParentFloorEquipmentConnection.Dispose(); }

			// Update our reference.
			m_parentFloorEquipment = null;

			// Update our Power List.
			UpdatePowerList();
		}

		private void HandleEquipmentPowerConnectionChanged(PowerCable powerCable)
		{
			// Update our Power List.
			UpdatePowerList();
		}

		private void HandleParentRackEquipmentListChanged(RackEquipment rackEquipment)
		{
			// Update our Power List.
			UpdatePowerList();
		}

		#endregion //-- Event Handlers

		#region Private Methods

		/// <summary>
		/// Rebuilds all rows from scratch. For example, with cables A (consumer 5) and B (consumer
		/// 9), and consumers 5 and 7 sorted by UPos, the rows are: 5 with A, 7 with no cable, then
		/// B as an unknown row.
		/// </summary>
		private void UpdatePowerList()
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				// Dispose of our list items to remove their signal connections.
				foreach (PowerSelectionListItem listItem in c_listPower.Items)
				{
					// Rows are disposed before Clear because once cleared, the form holds no other
					// reference to end their subscriptions.
					listItem.Dispose();
				}

				// Update our power list.
				c_listPower.BeginUpdate();
				c_listPower.Items.Clear();

				// For any other power type the list stays empty.
				if (m_rackEquipment.RackEquipmentPowerType == RackEquipmentPowerType.PowerDistributor)
				{
					// Create a List of existing PowerCables.
					List<PowerCable> powerCables = new List<PowerCable>(m_rackEquipment.GetPowerCables());

					// Add an entry for each Power Consumer in our rack, removing its matching PowerCable from the List.
					if (m_parentFloorEquipment != null)
					{
						IList<RackEquipment> powerConsumers = m_parentFloorEquipment.FindAllPowerConsumers(new RackEquipmentSortByUPos());
						foreach (RackEquipment powerConsumer in powerConsumers)
						{
							bool powerCablesMatchingConsumerExist = false;
							foreach (PowerCable powerCable in powerCables)
							{
								// Only the first matching cable is paired with a consumer. The
								// break is also needed because removing from powerCables inside
								// its foreach would throw on the next iteration.
								if (powerConsumer.Identifier == powerCable.PowerConsumerIdentifier)
								{
									c_listPower.Items.Add(new PowerSelectionListItem(powerConsumer, powerCable, UpdatePowerList));
									powerCables.Remove(powerCable);
									powerCablesMatchingConsumerExist = true;
									break;
								}
							}

							if (!powerCablesMatchingConsumerExist)
							{
								c_listPower.Items.Add(new PowerSelectionListItem(powerConsumer, null, UpdatePowerList));
							}
						}
					}

					// Add a generic entry for each remaining PowerCable.
					foreach (PowerCable powerCable in powerCables)
					{
						// A null consumer makes the row show the unknown header in red; the popup
						// then allows only Not Connected for it.
						c_listPower.Items.Add(new PowerSelectionListItem(null, powerCable, UpdatePowerList));
					}
				}
				// The WaitCursor covers the rebuild and ends when the using block exits.
				c_listPower.EndUpdate();
			}
		}

		/// <summary>
		/// Acts only on the focused row and does nothing if none is focused; it changes the pending
		/// phase and footer, not the model.
		/// </summary>
		private void SetPowerPhase(PowerPhase powerPhase)
		{
			PowerSelectionListItem listItem = (c_listPower.FocusedItem as PowerSelectionListItem);
			if (listItem != null)
			{
				listItem.NewPowerPhase = powerPhase;
			}
		}

		private void c_mnuNotConnected_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.None);
		}

		private void c_mnuL1_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L1);
		}

		private void c_mnuL2_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L2);
		}

		private void c_mnuL3_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L3);
		}

		private void c_mnuL1_L2_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L1_L2);
		}

		private void c_mnuL1_L3_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L1_L3);
		}

		private void c_mnuL2_L3_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L2_L3);
		}

		private void c_mnuL1_L2_L3_Click(object sender, EventArgs e)
		{
			SetPowerPhase(PowerPhase.L1_L2_L3);
		}

		/// <summary>
		/// Phase entries are enabled only when the focused row has a consumer that CanConnect
		/// accepts and the phase is in PowerPhases. Because HideDisabledMenuItems is true, disabled
		/// entries are hidden rather than greyed.
		/// </summary>
		private void c_contextPhase_Popup(object sender, EventArgs e)
		{
			PowerSelectionListItem listItem = (c_listPower.FocusedItem as PowerSelectionListItem);

			// Only enable "Not Connected" when an Item is focused.
			c_mnuNotConnected.Enabled = (listItem != null);

			// Only enable the Menu Items for the Power Phases that this RackEquipment can handle.
			if ((listItem != null) && (listItem.PowerConsumer != null) && m_rackEquipment.CanConnect(listItem.PowerConsumer))
			{
				c_mnuL1.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L1);
				c_mnuL2.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L2);
				c_mnuL3.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L3);
				c_mnuL1_L2.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L1_L2);
				c_mnuL1_L3.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L1_L3);
				c_mnuL2_L3.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L2_L3);
				c_mnuL1_L2_L3.Enabled = m_rackEquipment.PowerPhases.Contains(PowerPhase.L1_L2_L3);
			}
			else
			{
				c_mnuL1.Enabled = false;
				c_mnuL2.Enabled = false;
				c_mnuL3.Enabled = false;
				c_mnuL1_L2.Enabled = false;
				c_mnuL1_L3.Enabled = false;
				c_mnuL2_L3.Enabled = false;
				c_mnuL1_L2_L3.Enabled = false;
			}
		}

		/// <summary>
		/// Rows are first copied to a separate list: if a disconnect or connect raises a subscribed
		/// signal, UpdatePowerList clears and refills Items, and the copy keeps the loop on the
		/// original rows.
		/// </summary>
		private void c_mnuOk_Click(object sender, EventArgs e)
		{
			using (WaitCursor waitCursor = new WaitCursor())
			{
				// Update our Power Phases.
				List<PowerSelectionListItem> listItems = new List<PowerSelectionListItem>();
				foreach (PowerSelectionListItem listItem in c_listPower.Items)
				{
					listItems.Add(listItem);
				}
				foreach (PowerSelectionListItem listItem in listItems)
				{
					// For example, a row at L1 changed to L2 is disconnected and then reconnected
					// as L2. A row set to None is only disconnected, and an unchanged row is
					// skipped.
					if (listItem.NewPowerPhase != listItem.OriginalPowerPhase)
					{
						if (listItem.PowerCable != null)
						{
							listItem.PowerCable.DisconnectPowerConnection();
						}

						if (listItem.NewPowerPhase != PowerPhase.None)
						{
							// Rows without a consumer can only be set to None from the menu, so
							// this branch is not reached for them.
							m_rackEquipment.ConnectPowerConnection(listItem.PowerConsumer, listItem.NewPowerPhase);
						}
					}
				}

				// Setting DialogResult ends the form when it is shown as a dialog.
				DialogResult = DialogResult.OK;
			}
		}

		#endregion //-- Private Methods

		#endregion //-- Methods

		#region PowerSelectionListItem Class

		/// <summary>
		/// Called by rows to ask the form for a full rebuild; the form passes UpdatePowerList.
		/// </summary>
		private delegate void PowerUpdateCallback();

		/// <summary>
		/// One list row, which has three shapes: consumer with cable, consumer alone, or cable
		/// alone. It owns the subscriptions that keep the list current when either of them changes.
		/// </summary>
		private class PowerSelectionListItem : SelectionListItem, IDisposable
		{
			#region Fields

			private RackEquipment m_powerConsumer = null;
			private PowerCable m_powerCable = null;
			private PowerUpdateCallback m_powerUpdateCallback = null;
			private Connection<Equipment> m_powerConsumerUpdatedConnection = null;
			private Connection<PowerCable> m_powerCableUpdatedConnection = null;
			/// <summary>
			/// The pending phase, which starts from the cable's phase (None if there is no cable)
			/// and is applied only on OK.
			/// </summary>
			private PowerPhase m_newPowerPhase = PowerPhase.None;

			#endregion //-- Fields

			#region Constructors

			public PowerSelectionListItem(RackEquipment powerConsumer, PowerCable powerCable, PowerUpdateCallback powerUpdateCallback)
			{
				m_powerConsumer = powerConsumer;
				m_powerCable = powerCable;
				m_powerUpdateCallback = powerUpdateCallback;

				// The consumer's name takes precedence; a cable-only row shows the unknown text in
				// red. With neither, Header is left unset, but UpdatePowerList never builds such a
				// row.
				if (m_powerConsumer != null)
				{
					Header = m_powerConsumer.DisplayName;
					m_powerConsumerUpdatedConnection = m_powerConsumer.OnUpdated.Connect(HandlePowerConsumerUpdated);
				}
				else if (m_powerCable != null)
				{
					Header = Properties.Resources.StrUnknown;
					TextColor = Color.Red;
					m_powerCableUpdatedConnection = m_powerCable.OnUpdated.Connect(HandlePowerCableUpdated);
				}

				m_newPowerPhase = m_powerCable != null ? m_powerCable.PowerPhase : PowerPhase.None;
				Footer = (m_newPowerPhase == PowerPhase.None) ? Properties.Resources.StrNotConnected : string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrPhaseFormat, m_newPowerPhase.ToString());
			}

			#endregion //-- Constructors

			#region Properties

			public RackEquipment PowerConsumer
			{
				get { return m_powerConsumer; }
			}

			public PowerCable PowerCable
			{
				get { return m_powerCable; }
			}

			/// <summary>
			/// Read live from the cable, so OK compares against the cable's current phase, not the
			/// phase held when the row was built.
			/// </summary>
			public PowerPhase OriginalPowerPhase
			{
				get { return m_powerCable == null ? PowerPhase.None : m_powerCable.PowerPhase; }
			}

			public PowerPhase NewPowerPhase
			{
				get { return m_newPowerPhase; }
				// The footer is kept in step with the pending phase, showing Not Connected for
				// None and the phase-format resource otherwise.
				set
				{
					m_newPowerPhase = value;
					Footer = (m_newPowerPhase == PowerPhase.None) ? Properties.Resources.StrNotConnected : string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrPhaseFormat, m_newPowerPhase.ToString());
				}
			}

			#endregion //-- Properties

			#region Methods

			/// <summary>
			/// This only ends the signal subscriptions; the form calls it before clearing the list
			/// and on close.
			/// </summary>
			public void Dispose()
			{
				if (m_powerConsumerUpdatedConnection != null) { m_powerConsumerUpdatedConnection.Dispose(); }
				if (m_powerCableUpdatedConnection != null) { m_powerCableUpdatedConnection.Dispose(); }
			}

			#region Event Handlers

			/// <summary>
			/// The callback rebuilds the whole list, replacing this row; the new rows start again
			/// from the cables' phases, so all pending changes are lost.
			/// </summary>
			private void HandlePowerConsumerUpdated(Equipment rackEquipment)
			{
				// Trigger our callback.
				m_powerUpdateCallback();
			}

			private void HandlePowerCableUpdated(PowerCable powerCable)
			{
				// Trigger our callback.
				m_powerUpdateCallback();
			}

			#endregion //-- Event Handlers

			#endregion //-- Methods
		}

		#endregion //-- PowerSelectionListItem Class
	}
}
