/*
 * Shows the content of one room in a scrollable list: its floor equipment, and in store rooms also
 * its loose rack equipment, containers and container items. Context commands on the list open,
 * add, audit, move or delete equipment, or execute or cancel its pending changes. The constructor
 * connects to the room's change signals, and every add, remove or item update leads to
 * UpdateContentList. UpdateContentList disposes the old list items, rebuilds the row-name filter
 * box, and refills the list from the selected row and the racks-only flag. Each list item holds
 * its own connection to its model object and must be disposed before it is dropped; OnClosed
 * disposes the remaining items and every room connection. Barcode reads open the matching details
 * form, or offer to add new rack equipment under the scanned barcode.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	/// <summary>
	/// Form that browses one room's equipment, filtered by row and by the racks-only setting, and
	/// routes list commands to the dialogs that act on the selected item.
	/// </summary>
	public class BrowseRoomContentForm : BaseForm
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu c_mnuMain;
		private DALDARA.Mobile.Controls.SelectionList c_listRoomContent;
		private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollRoomContent;
		/// <summary>
		/// Context menu of the list. HideDisabledMenuItems is true, so the Popup handler decides
		/// which commands are visible by setting their Enabled flags.
		/// </summary>
		private DALDARA.Mobile.Controls.ContextMenuEx c_contextRoomContent;
		private System.Windows.Forms.MenuItem c_mnuContextAdd;
		private System.Windows.Forms.MenuItem c_mnuAudit;
		private System.Windows.Forms.MenuItem c_mnuMove;
		private System.Windows.Forms.MenuItem c_mnuDelete;
		private System.Windows.Forms.MenuItem c_mnuExecute;
		private System.Windows.Forms.MenuItem c_mnuCancel;
		private System.Windows.Forms.MenuItem c_mnuFilter;
		private System.Windows.Forms.MenuItem c_mnuMainAdd;
		private System.Windows.Forms.MenuItem c_mnuContextOpen;
        private System.Windows.Forms.MenuItem c_mnuSeperator1;
        /// <summary>
        /// Filter menu opened from the main Filter command; its two items switch m_showRacksOnly.
        /// </summary>
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextFilterEquipment;
        private System.Windows.Forms.MenuItem c_mnuShowAll;
        private System.Windows.Forms.MenuItem c_mnuShowRacks;
		/// <summary>
		/// When true, only floor equipment of type Rack is listed and the store-room rack lists are
		/// skipped. It is loaded from the saved setting only for non-store rooms and saved again on
		/// each filter change; in store rooms it keeps its default false.
		/// </summary>
		private bool m_showRacksOnly;
		/// <summary>
		/// Row filter box. Its first entry is always the "All" text resource; the other entries are
		/// distinct, non-empty row location names of the room's floor equipment.
		/// </summary>
		private DALDARA.Mobile.Controls.BoxMenu c_boxRowName;
		private System.Windows.Forms.Label c_lbRows;

		/// <summary>
		/// Room whose content is browsed; set once in the constructor and passed to every dialog
		/// opened from here.
		/// </summary>
		private Room m_parentRoom;
		/// <summary>
		/// Connections returned by Connect are kept so OnClosed can dispose them and stop the
		/// room's signals from calling into a closed form.
		/// </summary>
		private Connection<Room> m_roomUpdatedConnection;
		private Connection<FloorEquipment> m_floorEquipmentAddedConnection;
		private Connection<FloorEquipment> m_floorEquipmentRemovedConnection;
		private Connection<RackEquipment> m_rackEquipmentAddedConnection;
		private Connection<RackEquipment> m_rackEquipmentRemovedConnection;
		private Connection<RackEquipmentContainerItem> m_rackEquipmentContainerItemAddedConnection;
		private Connection<RackEquipmentContainerItem> m_rackEquipmentContainerItemRemovedConnection;

		/// <summary>
		/// Disposes the component container only when disposing is true and the container exists,
		/// then lets the base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the menus, list, scrollbar and row box, applies localized resources to each
		/// control by name, and wires the event handlers. The context Open item shares the list's
		/// ItemActivate handler, so both paths open the same form.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowseRoomContentForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuFilter = new System.Windows.Forms.MenuItem();
            this.c_mnuMainAdd = new System.Windows.Forms.MenuItem();
            this.c_listRoomContent = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextRoomContent = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuContextOpen = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator1 = new System.Windows.Forms.MenuItem();
            this.c_mnuContextAdd = new System.Windows.Forms.MenuItem();
            this.c_mnuAudit = new System.Windows.Forms.MenuItem();
            this.c_mnuMove = new System.Windows.Forms.MenuItem();
            this.c_mnuDelete = new System.Windows.Forms.MenuItem();
            this.c_mnuExecute = new System.Windows.Forms.MenuItem();
            this.c_mnuCancel = new System.Windows.Forms.MenuItem();
            this.c_scrollRoomContent = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_contextFilterEquipment = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuShowAll = new System.Windows.Forms.MenuItem();
            this.c_mnuShowRacks = new System.Windows.Forms.MenuItem();
            this.c_boxRowName = new DALDARA.Mobile.Controls.BoxMenu();
            this.c_lbRows = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuFilter);
            this.c_mnuMain.MenuItems.Add(this.c_mnuMainAdd);
            // 
            // c_mnuFilter
            // 
            resources.ApplyResources(this.c_mnuFilter, "c_mnuFilter");
            this.c_mnuFilter.Click += new System.EventHandler(this.c_mnuFilter_Click);
            // 
            // c_mnuMainAdd
            // 
            resources.ApplyResources(this.c_mnuMainAdd, "c_mnuMainAdd");
            this.c_mnuMainAdd.Click += new System.EventHandler(this.c_mnuMainAdd_Click);
            // 
            // c_listRoomContent
            // 
            this.c_listRoomContent.CheckBoxes = false;
            this.c_listRoomContent.ContextMenu = this.c_contextRoomContent;
            resources.ApplyResources(this.c_listRoomContent, "c_listRoomContent");
            this.c_listRoomContent.Name = "c_listRoomContent";
            this.c_listRoomContent.SelectedIndex = -1;
            this.c_listRoomContent.TabStop = false;
            this.c_listRoomContent.TransparentImageColor = System.Drawing.Color.White;
            this.c_listRoomContent.VerticalScrollBar = this.c_scrollRoomContent;
            this.c_listRoomContent.ItemActivate += new System.EventHandler(this.c_listRoomContent_ItemActivate);
            // 
            // c_contextRoomContent
            // 
            this.c_contextRoomContent.HideDisabledMenuItems = true;
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuContextOpen);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuContextAdd);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuAudit);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuMove);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuDelete);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuExecute);
            this.c_contextRoomContent.MenuItems.Add(this.c_mnuCancel);
            this.c_contextRoomContent.Popup += new System.EventHandler(this.c_contextRoomContent_Popup);
            // 
            // c_mnuContextOpen
            // 
            resources.ApplyResources(this.c_mnuContextOpen, "c_mnuContextOpen");
            this.c_mnuContextOpen.Click += new System.EventHandler(this.c_listRoomContent_ItemActivate);
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // c_mnuContextAdd
            // 
            resources.ApplyResources(this.c_mnuContextAdd, "c_mnuContextAdd");
            this.c_mnuContextAdd.Click += new System.EventHandler(this.c_mnuContextAdd_Click);
            // 
            // c_mnuAudit
            // 
            resources.ApplyResources(this.c_mnuAudit, "c_mnuAudit");
            this.c_mnuAudit.Click += new System.EventHandler(this.c_mnuAudit_Click);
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
            // c_scrollRoomContent
            // 
            resources.ApplyResources(this.c_scrollRoomContent, "c_scrollRoomContent");
            this.c_scrollRoomContent.Name = "c_scrollRoomContent";
            this.c_scrollRoomContent.TabStop = false;
            this.c_scrollRoomContent.Value = 0;
            // 
            // c_contextFilterEquipment
            // 
            this.c_contextFilterEquipment.HideDisabledMenuItems = false;
            this.c_contextFilterEquipment.MenuItems.Add(this.c_mnuShowAll);
            this.c_contextFilterEquipment.MenuItems.Add(this.c_mnuShowRacks);
            this.c_contextFilterEquipment.Popup += new System.EventHandler(this.c_contextFilterEquipment_Popup);
            // 
            // c_mnuShowAll
            // 
            resources.ApplyResources(this.c_mnuShowAll, "c_mnuShowAll");
            this.c_mnuShowAll.Click += new System.EventHandler(this.c_mnuShowAll_Click);
            // 
            // c_mnuShowRacks
            // 
            resources.ApplyResources(this.c_mnuShowRacks, "c_mnuShowRacks");
            this.c_mnuShowRacks.Click += new System.EventHandler(this.c_mnuShowRacks_Click);
            // 
            // c_boxRowName
            // 
            resources.ApplyResources(this.c_boxRowName, "c_boxRowName");
            this.c_boxRowName.Name = "c_boxRowName";
            this.c_boxRowName.SelectedIndex = -1;
            this.c_boxRowName.SelectedItem = null;
            this.c_boxRowName.TabStop = false;
            this.c_boxRowName.SelectedIndexChanged += new System.EventHandler(this.c_boxRowName_SelectedIndexChanged);
            // 
            // c_lbRows
            // 
            resources.ApplyResources(this.c_lbRows, "c_lbRows");
            this.c_lbRows.Name = "c_lbRows";
            // 
            // BrowseRoomContentForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_lbRows);
            this.Controls.Add(this.c_boxRowName);
            this.Controls.Add(this.c_listRoomContent);
            this.Controls.Add(this.c_scrollRoomContent);
            this.Menu = this.c_mnuMain;
            this.Name = "BrowseRoomContentForm";
            this.Controls.SetChildIndex(this.c_scrollRoomContent, 0);
            this.Controls.SetChildIndex(this.c_listRoomContent, 0);
            this.Controls.SetChildIndex(this.c_boxRowName, 0);
            this.Controls.SetChildIndex(this.c_lbRows, 0);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Order matters here: the controls must exist before the row box is seeded, and the row
		/// box must have a selection before UpdateContentList reads SelectedItem.Text.
		/// </summary>
		public BrowseRoomContentForm( Room parentRoom )
		{
			InitializeComponent();

			m_parentRoom = parentRoom;
			// Every room signal is routed to a handler that rebuilds the whole list, except
			// OnUpdated, which only refreshes the title.
			m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect( HandleRoomUpdated );
			m_floorEquipmentAddedConnection = m_parentRoom.OnFloorEquipmentAdded.Connect( HandleFloorEquipmentListChanged );
			m_floorEquipmentRemovedConnection = m_parentRoom.OnFloorEquipmentRemoved.Connect( HandleFloorEquipmentListChanged );
			m_rackEquipmentAddedConnection = m_parentRoom.OnRackEquipmentAdded.Connect( HandleRackEquipmentListChanged );
			m_rackEquipmentRemovedConnection = m_parentRoom.OnRackEquipmentRemoved.Connect( HandleRackEquipmentListChanged );
			m_rackEquipmentContainerItemAddedConnection = m_parentRoom.OnRackEquipmentContainerItemAdded.Connect( HandleRackEquipmentContainerItemListChanged );
			m_rackEquipmentContainerItemRemovedConnection = m_parentRoom.OnRackEquipmentContainerItemRemoved.Connect( HandleRackEquipmentContainerItemListChanged );

			// Seeds the box with the single "All" entry and selects it. UpdateRowMenuItemList and
			// UpdateContentList both dereference SelectedItem, so a selection must exist before
			// the first rebuild.
			c_boxRowName.SelectedItem = null;
            c_boxRowName.Items.Add( new RowMenuItem( DALDARA.Mobile.MainApplication.Properties.Resources.StrAll ) );
			c_boxRowName.SelectedIndex = 0;

			// Non-store rooms restore the saved racks-only flag and lose the main Add command;
			// adding there goes through the context menu on a rack.
			if ( m_parentRoom.RoomType != RoomType.StoreRoom )
			{
				Configurator c = new Configurator();
				m_showRacksOnly = c.LoadShowRacksOnlyFilterSetting();
				c_mnuMain.MenuItems.Remove( c_mnuMainAdd );
			}

			// Store rooms have no row filter or racks-only filter. Their list and scrollbar move
			// up to y 30 and grow to height 235 to fill the space the hidden row box and label
			// leave.
			if ( parentRoom.RoomType == RoomType.StoreRoom )
			{
				c_mnuMain.MenuItems.Remove( c_mnuFilter );
				c_lbRows.Visible = false;
				c_boxRowName.Visible = false;
				c_listRoomContent.Location = new Point( 3, 30 );
				c_listRoomContent.Size = new Size( 211, 235 );
				c_scrollRoomContent.Location = new Point( 213, 30 );
				c_scrollRoomContent.Size = new Size( 24, 235 );
			}

			// Called directly once so the title is set before any OnUpdated signal arrives.
			HandleRoomUpdated( m_parentRoom );
			UpdateContentList();
		}

		/// <summary>
		/// Runs the base close first, then releases every per-item model connection and every room
		/// connection. The null checks keep this from failing if a connection was never made.
		/// </summary>
		protected override void OnClosed( EventArgs e )
 		{
			base.OnClosed( e );

			// Every list item comes from UpdateContentList and is one of the three nested item
			// types, all IDisposable, so the foreach cast holds.
			foreach( IDisposable obj in c_listRoomContent.Items )
			{
				obj.Dispose();
			}

			if ( m_roomUpdatedConnection != null )
			{
				m_roomUpdatedConnection.Dispose();
			}

			if ( m_floorEquipmentAddedConnection != null )
			{
				m_floorEquipmentAddedConnection.Dispose();
			}

			if ( m_floorEquipmentRemovedConnection != null )
			{
				m_floorEquipmentRemovedConnection.Dispose();
			}

			if ( m_rackEquipmentAddedConnection != null )
			{
				m_rackEquipmentAddedConnection.Dispose();
			}

			if ( m_rackEquipmentRemovedConnection != null )
			{
				m_rackEquipmentRemovedConnection.Dispose();
			}

			if ( m_rackEquipmentContainerItemAddedConnection != null )
			{
				m_rackEquipmentContainerItemAddedConnection.Dispose();
			}

			if ( m_rackEquipmentContainerItemRemovedConnection != null )
			{
				m_rackEquipmentContainerItemRemovedConnection.Dispose();
			}
		}

		protected override void OnOpenHelp( OpenHelpEventArgs e )
		{
			// Handled reports whether the asset management help topic was opened; it is set before
			// the base handler sees the event.
			e.Handled = HelpManager.OpenHelp( HelpTopic.AssetManagement );
			base.OnOpenHelp(e);
		}

		/// <summary>
		/// List row for floor equipment, showing its display name and row location, with a rack
		/// icon for racks and a general icon otherwise. It forwards the equipment's update signal
		/// to the callback it was given. The form passes HandleFloorEquipmentListChanged, so any
		/// update rebuilds the whole list.
		/// </summary>
		private class FloorEquipmentSelectionListItem : SelectionListItem, IDisposable
		{
			private FloorEquipment m_floorEquipment;
			private Action< FloorEquipment > m_floorEquipmentUpdateCallback;
			private Connection< FloorEquipment > m_floorEquipmentUpdatedConnection;

			public FloorEquipmentSelectionListItem(
				FloorEquipment		floorEquipment,
				Action<FloorEquipment>	floorEquipmentUpdateCallback )
				: base(
					floorEquipment.DisplayName,
					floorEquipment.RowLocationDisplayName )
			{
				m_floorEquipment = floorEquipment;
				m_floorEquipmentUpdateCallback = floorEquipmentUpdateCallback;
				// The connection lives until Dispose; an item dropped without disposal would keep
				// calling the callback on each update.
				m_floorEquipmentUpdatedConnection = m_floorEquipment.OnUpdated.Connect( HandleFloorEquipmentUpdated );
				Image = m_floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack
					? DALDARA.Mobile.MainApplication.Properties.Resources.ImgRack
					: DALDARA.Mobile.MainApplication.Properties.Resources.ImgFloorEquipment;
			}

			public FloorEquipment FloorEquipment
			{
				get { return m_floorEquipment; }
			}

			/// <summary>
			/// Disconnects from the equipment's update signal; the form calls this before clearing
			/// the list and on close.
			/// </summary>
			public void Dispose()
			{
				m_floorEquipmentUpdatedConnection.Dispose();
			}

			private void HandleFloorEquipmentUpdated( FloorEquipment floorEquipment )
			{
				m_floorEquipmentUpdateCallback( floorEquipment );
			}
		}

		/// <summary>
		/// List row for rack equipment or a rack equipment container, with an empty second text
		/// line. Its icon reflects the pending stage and whether it is a container.
		/// </summary>
		private class RackEquipmentSelectionListItem : SelectionListItem, IDisposable
		{
			private RackEquipment m_rackEquipment;
			private Action< Equipment > m_rackEquipmentUpdateCallback;
			private Connection< Equipment > m_rackEquipmentUpdatedConnection;

			public RackEquipmentSelectionListItem(
				RackEquipment	rackEquipment,
				Action<Equipment> rackEquipmentUpdateCallback )
				: base( 
					rackEquipment.DisplayName,
					"" )
			{
				m_rackEquipment = rackEquipment;
				m_rackEquipmentUpdateCallback = rackEquipmentUpdateCallback;
				m_rackEquipmentUpdatedConnection = m_rackEquipment.OnUpdated.Connect( HandleRackEquipmentUpdated );
				Image = GetImage( m_rackEquipment );
			}

			public RackEquipment RackEquipment
			{
				get { return m_rackEquipment; }
			}

			public void Dispose()
			{
				m_rackEquipmentUpdatedConnection.Dispose();
			}

			private void HandleRackEquipmentUpdated( Equipment rackEquipment )
			{
				m_rackEquipmentUpdateCallback( rackEquipment );
			}

			/// <summary>
			/// Picks the icon from the stage, using the container variant when the type is
			/// RackEquipmentContainer. Stages not listed fall to the Existing icons. Example: a
			/// container in PendingAdd gets ImgEquipmentContainerStagePendingAdd, while plain rack
			/// equipment in PendingAdd gets ImgEquipmentStagePendingAdd.
			/// </summary>
			private static Bitmap GetImage( RackEquipment rackEquipment )
			{
				switch ( rackEquipment.Stage )
				{
					case EquipmentStage.PendingMoveDestination:
						return ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer )
							? DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentContainerStagePendingMoveDestination
							: DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingMoveDestination;
					case EquipmentStage.PendingAdd:
						return ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer )
							? DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentContainerStagePendingAdd
							: DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingAdd;
					case EquipmentStage.PendingMoveSource:
						return ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer )
							? DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentContainerStagePendingMoveSource
							: DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingMoveSource;
					case EquipmentStage.PendingDelete:
						return ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer )
							? DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentContainerStagePendingDelete
							: DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingDelete;
					default:
						return ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer )
							? DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentContainerStageExisting
							: DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStageExisting;
				}
			}
		}

		/// <summary>
		/// List row for a rack equipment container item, with an empty second text line. It
		/// forwards the item's update signal to the given callback, as the other item types do.
		/// </summary>
		private class RackEquipmentContainerItemSelectionListItem : SelectionListItem, IDisposable
		{
			private RackEquipmentContainerItem m_rackEquipmentContainerItem;
			private Action< Equipment > m_rackEquipmentUpdateCallback;
			private Connection< Equipment > m_rackEquipmentUpdatedConnection;

			public RackEquipmentContainerItemSelectionListItem(
				RackEquipmentContainerItem	rackEquipmentContainerItem,
				Action<Equipment> rackEquipmentUpdateCallback )
				: base( 
					rackEquipmentContainerItem.DisplayName,
					"" )
			{
				m_rackEquipmentContainerItem = rackEquipmentContainerItem;
				m_rackEquipmentUpdateCallback = rackEquipmentUpdateCallback;
				m_rackEquipmentUpdatedConnection = m_rackEquipmentContainerItem.OnUpdated.Connect( HandleRackEquipmentUpdated );
				Image = GetImage( m_rackEquipmentContainerItem );
			}

			/// <summary>
			/// Same stage-to-icon mapping as for rack equipment, but always uses the plain
			/// equipment icons, with no container variant.
			/// </summary>
			private static Bitmap GetImage( Equipment rackEquipment )
			{
				switch ( rackEquipment.Stage )
				{
					case EquipmentStage.PendingMoveDestination:
						return DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingMoveDestination;
					case EquipmentStage.PendingAdd:
						return DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingAdd;
					case EquipmentStage.PendingMoveSource:
						return DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingMoveSource;
					case EquipmentStage.PendingDelete:
						return DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStagePendingDelete;
					default:
						return DALDARA.Mobile.MainApplication.Properties.Resources.ImgEquipmentStageExisting;
				}
			}

			public RackEquipmentContainerItem RackEquipmentContainerItem
			{
				get { return m_rackEquipmentContainerItem; }
			}

			public void Dispose()
			{
				m_rackEquipmentUpdatedConnection.Dispose();
			}

			private void HandleRackEquipmentUpdated( Equipment rackEquipmentContainerItem )
			{
				m_rackEquipmentUpdateCallback( rackEquipmentContainerItem );
			}
		}

		/// <summary>
		/// Resolves a scanned barcode by trying floor equipment, then rack equipment, then
		/// container items, and acts on the first match. Each lookup runs under a wait cursor that
		/// ends before any dialog is shown.
		/// </summary>
		protected override void OnReadId( string idData )
		{
			FloorEquipment floorEquipment;
			using ( new WaitCursor() )
			{
				floorEquipment = ModelFacade.GetFloorEquipmentByBarcode( idData );
			}

			if ( floorEquipment != null )
			{
				// Uses the equipment's own parent room rather than m_parentRoom, so equipment
				// scanned from another room opens in its own context.
				Form defaultFloorEquipmentForm = UIHelpers.GetDefaultFloorEquipmentForm( floorEquipment, floorEquipment.GetParentRoom() );

				try
				{
					ShowDialogForm( defaultFloorEquipmentForm );
				}
				finally
				{
					// The form is disposed in finally, so it is released even if showing it
					// throws.
					if ( defaultFloorEquipmentForm != null )
					{
						defaultFloorEquipmentForm.Dispose();
					}
				}
			}
			else
			{
				RackEquipment rackEquipment;
				using ( new WaitCursor() )
				{
					rackEquipment = ModelFacade.GetRackEquipmentByBarcode( idData );
				}

				if ( rackEquipment != null )
				{
					// Only the RackEquipment and RackEquipmentContainer types are handled; rack
					// equipment of any other type opens nothing.
					if ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment )
					{
						RackEquipmentDetailsForm rackEquipmentDetailsForm = new RackEquipmentDetailsForm( rackEquipment,
						                                                                                  rackEquipment.GetParentFloorEquipment(),
						                                                                                  rackEquipment.GetParentRoom() );

						try
						{
							ShowDialogForm( rackEquipmentDetailsForm );
						}
						finally
						{
							if ( rackEquipmentDetailsForm != null )
							{
								rackEquipmentDetailsForm.Dispose();
							}
						}
					}
					else if ( rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer )
					{
						using ( RackEquipmentContainerView rackEquipmentContainerView 
						        = new RackEquipmentContainerView( rackEquipment, 
						                                          rackEquipment.GetParentFloorEquipment(), 
						                                          rackEquipment.GetParentRoom() ) )
						{
							ShowDialogForm( rackEquipmentContainerView );
						}
					}
				}
				else
				{
					RackEquipmentContainerItem rackEquipmentContainerItem;
					using ( new WaitCursor() )
					{
						// Third lookup; its result opens a details form given its enclosure, floor
						// equipment and room.
						rackEquipmentContainerItem = ModelFacade.GetBladeByBarcode( idData );						
					}

					if ( rackEquipmentContainerItem != null )
					{
						using ( RackEquipmentContainerItemDetailsForm rackEquipmentContainerItemDetailsForm
						        = new RackEquipmentContainerItemDetailsForm( rackEquipmentContainerItem,
						                                                     rackEquipmentContainerItem.GetEnclosure(),
						                                                     rackEquipmentContainerItem.GetParentFloorEquipment(),
						                                                     rackEquipmentContainerItem.GetParentRoom() ) )
						{
							ShowDialogForm( rackEquipmentContainerItemDetailsForm );
						}
					}
					else
					{
						// No match for the barcode: asks, with Yes as the default button, whether
						// to add new rack equipment for it.
						if ( MessageBox.Show( string.Format( CultureInfo.CurrentCulture,
						                                     DALDARA.Mobile.MainApplication.Properties.Resources.StrEquipmentBarcodeNotFoundAddFormat, idData ),
						                      DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader,
						                      MessageBoxButtons.YesNo, MessageBoxIcon.Question,
						                      MessageBoxDefaultButton.Button1 ) == DialogResult.Yes )
						{
							// Skeleton record with an empty Guid identifier, the scanned barcode
							// after the description, stage Existing, front mount, U position 1, U
							// height 1, no redundancy, zero VA and empty position and phase lists.
							// It is passed to the add form with this room as the target.
							RackEquipment newRackEquip
								= new RackEquipment( Guid.Empty,
								                     RackEquipmentPowerType.Unspecified,
								                     RackEquipmentType.RackEquipment,
								                     "", // modelName
								                     "", // displayNam
								                     "", // desc
								                     idData,
								                     "", // partNum
								                     "", // manuf
								                     "", // asset
								                     Guid.Empty, // rackId
								                     EquipmentStage.Existing,
								                     RackMountPosition.Front,
								                     1, // uposition
								                     1, // uheight
								                     PowerRedundancy.None,
								                     0, // va
								                     new List< RackMountPosition >(),
								                     new List< PowerPhase >() );

							using ( AddRackEquipmentForm addEquipForm = new AddRackEquipmentForm( m_parentRoom, null, newRackEquip, null ) )
							{
								ShowDialogForm( addEquipForm );
							}
						}
					}
				}
			}
		}
	
		/// <summary>
		/// Builds the title from the browse format resource and the room's display name. It reads
		/// m_parentRoom rather than its argument; both are the same room, since only that room's
		/// signal is connected.
		/// </summary>
		private void HandleRoomUpdated( Room room )
		{
			Text = string.Format( CultureInfo.CurrentCulture, DALDARA.Mobile.MainApplication.Properties.Resources.StrBrowseFormat, m_parentRoom.DisplayName );
		}

		/// <summary>
		/// The three list-change handlers ignore their argument and rebuild the whole list. They
		/// also serve as the per-item update callbacks, so an update to any shown item triggers a
		/// full rebuild.
		/// </summary>
		private void HandleFloorEquipmentListChanged( FloorEquipment floorEquipment )
		{
			UpdateContentList();
		}

		private void HandleRackEquipmentListChanged( Equipment rackEquipment )
		{
			UpdateContentList();
		}

		private void HandleRackEquipmentContainerItemListChanged( Equipment rackEquipmentContainerItem )
		{
			UpdateContentList();
		}

        /// <summary>
        /// Linear search over the row box comparing Text with ordinal string equality; used to keep
        /// row names distinct.
        /// </summary>
        private bool RowNameMenuItemExists( string name )
        {
            foreach ( RowMenuItem item in c_boxRowName.Items )
            {
                if ( item.Text == name  )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Saves the text of the current selection, rebuilds the box as "All" plus each distinct
        /// non-empty row name in list order, then reselects by text, falling back to "All".
        /// Example: with "B" selected and rows A, B, A and empty, the box becomes All, A, B with B
        /// reselected. If B's last equipment is removed, the box becomes All, A with All selected.
        /// SelectedItem must be non-null on entry.
        /// </summary>
        private void UpdateRowMenuItemList( IList< FloorEquipment > floorEquipmentList )
        {
            string savedRowNameMenuItem = c_boxRowName.SelectedItem.Text;
            RowMenuItem rowMenuItem = new RowMenuItem( DALDARA.Mobile.MainApplication.Properties.Resources.StrAll );

            // The selection is cleared before the items are removed, so it never refers to an item
            // that is no longer in the box.
            c_boxRowName.SelectedItem = null;
            c_boxRowName.Items.Clear();
            c_boxRowName.Items.Add( rowMenuItem );

            foreach ( FloorEquipment floorEquipment in floorEquipmentList )
            {
                if ( !RowNameMenuItemExists( floorEquipment.RowLocationName ) && !string.IsNullOrEmpty( floorEquipment.RowLocationName ) )
                {
                    c_boxRowName.Items.Add( new RowMenuItem( floorEquipment.RowLocationName ) );
                }
            }

            // Selecting "All" first gives the fallback when the saved row name no longer appears.
            c_boxRowName.SelectedItem = rowMenuItem;

            // The items are new objects on each rebuild, so the old selection is found again by
            // its text rather than by reference.
            foreach( MenuItem item in c_boxRowName.Items )
            {
                if ( item.Text == savedRowNameMenuItem )
                {
                    c_boxRowName.SelectedItem = item;
                    break;
                }
            }
        }

		/// <summary>
		/// Rebuilds the list from scratch under a wait cursor. It disposes the old items, refreshes
		/// the row box, adds the floor equipment that passes the row and racks-only filters, then,
		/// for store rooms, appends rack equipment, containers and container items.
		/// </summary>
		private void UpdateContentList()
		{
			using ( WaitCursor waitCursor = new WaitCursor() )
			{
				// The old items must be disposed before Items.Clear; once the list is cleared,
				// their model connections could no longer be released.
				foreach ( IDisposable obj in c_listRoomContent.Items )
				{
					obj.Dispose();
				}

				// Placeholder only; both branches below replace it with the room's sorted list.
				IList< FloorEquipment > floorEquipmentList = new List< FloorEquipment >();

                // Store rooms sort by display name and other rooms by row placement. Both feed the
                // row box, so it always offers the rows present in this room.
                if ( m_parentRoom.RoomType == RoomType.StoreRoom )
                {
                    floorEquipmentList = m_parentRoom.GetFloorEquipment( new FloorEquipmentSortByDisplayName() );
                    UpdateRowMenuItemList( floorEquipmentList );
                }
                else
                {
                    floorEquipmentList = m_parentRoom.GetFloorEquipment( new FloorEquipmentSortRowPlacement() );
                    UpdateRowMenuItemList( floorEquipmentList );
                }

				// BeginUpdate and EndUpdate bracket the refill so the list redraws once rather
				// than per item.
				c_listRoomContent.BeginUpdate();
				c_listRoomContent.Items.Clear();

				// With "All" selected, each floor equipment is added, or only racks when
				// m_showRacksOnly is set. With a row selected, equipment in that row is added,
				// again only racks when the flag is set. Example: row "A" with the flag set lists
				// only the racks in A; "All" with the flag clear lists everything.
				foreach ( FloorEquipment floorEquipment in floorEquipmentList )
				{
                    if ( c_boxRowName.SelectedItem.Text == DALDARA.Mobile.MainApplication.Properties.Resources.StrAll )
                    {
                        if ( !m_showRacksOnly || floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack )
                        {
                            // The update callback rebuilds the list, so renaming or moving shown
                            // equipment refreshes both the list and the row box.
                            FloorEquipmentSelectionListItem item = new FloorEquipmentSelectionListItem( floorEquipment, HandleFloorEquipmentListChanged );
                            c_listRoomContent.Items.Add( item );
                        }
                    }

                    // Row test: without racks-only, any equipment in the selected row is added;
                    // the else branch adds only racks in that row when the flag is set.
                    if ( !m_showRacksOnly && c_boxRowName.SelectedItem.Text == floorEquipment.RowLocationName )
                    {
                        FloorEquipmentSelectionListItem item = new FloorEquipmentSelectionListItem( floorEquipment, HandleFloorEquipmentListChanged );
                        c_listRoomContent.Items.Add( item );
                    }
                    else if ( c_boxRowName.SelectedItem.Text == floorEquipment.RowLocationName
                              && floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack )
                    {
                        FloorEquipmentSelectionListItem item = new FloorEquipmentSelectionListItem( floorEquipment, HandleFloorEquipmentListChanged );
                        c_listRoomContent.Items.Add( item );
                    }
				}

				// Appends, after the floor equipment, the rack equipment sorted by display name,
				// then containers and container items in the order the room returns them, since
				// their sorter is null.
				if ( m_parentRoom.RoomType == RoomType.StoreRoom && !m_showRacksOnly )
				{
					IList< RackEquipment > rackEquipmentLIst = m_parentRoom.GetRackEquipment( new RackEquipmentSortByDisplayName() );
					IList< RackEquipment > rackEquipmentContainerList = m_parentRoom.GetRackEquipmentContainer( null );
					IList< RackEquipmentContainerItem > rackEquipmentContainerItemList = m_parentRoom.GetRackEquipmentContainerItem( null );

					foreach ( RackEquipment rackEquipment in rackEquipmentLIst )
					{
						RackEquipmentSelectionListItem item = new RackEquipmentSelectionListItem( rackEquipment, HandleRackEquipmentListChanged );
						c_listRoomContent.Items.Add( item );
					}

					foreach ( RackEquipment rackEquipment in rackEquipmentContainerList )
					{
						RackEquipmentSelectionListItem item = new RackEquipmentSelectionListItem( rackEquipment, HandleRackEquipmentListChanged );
						c_listRoomContent.Items.Add( item );
					}

					foreach ( RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItemList )
					{
						// Container items report to the container-item handler; like the others it
						// rebuilds the whole list.
						RackEquipmentContainerItemSelectionListItem item = new RackEquipmentContainerItemSelectionListItem( rackEquipmentContainerItem, HandleRackEquipmentContainerItemListChanged );
						c_listRoomContent.Items.Add( item );
					}
				}

				c_listRoomContent.EndUpdate();
			}
		}

		/// <summary>
		/// Opens the form matching the type of the focused item; with no focused item nothing
		/// matches and nothing opens. Rack and container-item forms get null parents and this room.
		/// </summary>
		private void c_listRoomContent_ItemActivate(object sender, System.EventArgs e)
		{
			SelectionListItem focusedItem = c_listRoomContent.FocusedItem;

			if ( focusedItem is FloorEquipmentSelectionListItem )
			{
				FloorEquipment floorEquipment = ( (FloorEquipmentSelectionListItem) focusedItem ).FloorEquipment;

				// The form comes from the default floor equipment helper and is disposed when the
				// dialog closes.
				using ( Form defaultFloorEquipmentForm = UIHelpers.GetDefaultFloorEquipmentForm( floorEquipment, m_parentRoom ) )
				{
					ShowDialogForm( defaultFloorEquipmentForm );
				}
			}
			else if ( focusedItem is RackEquipmentSelectionListItem )
			{
				using ( RackEquipmentDetailsForm rackEquipmentDetailsForm = new RackEquipmentDetailsForm( ( (RackEquipmentSelectionListItem) focusedItem ).RackEquipment,
				                                                                                          null,
				                                                                                          m_parentRoom ) )
				{
					ShowDialogForm( rackEquipmentDetailsForm );
				}
			}
			else if ( focusedItem is RackEquipmentContainerItemSelectionListItem )
			{
				RackEquipmentContainerItem rackEquipmentContainerItem = ( (RackEquipmentContainerItemSelectionListItem) focusedItem ).RackEquipmentContainerItem;
				using ( RackEquipmentContainerItemDetailsForm rackEquipmentContainerItemDetailsForm
				        = new RackEquipmentContainerItemDetailsForm( rackEquipmentContainerItem,
				                                                     null,    // Parent Enclosure
				                                                     null, // Parent Floor Equipment
				                                                     m_parentRoom ) )
				{
					ShowDialogForm( rackEquipmentContainerItemDetailsForm );
				}
			}
		}

		/// <summary>
		/// Sets which commands appear for the focused item, since disabled items are hidden. Floor
		/// equipment: Open always; separator and Add only for racks; Audit only for racks when the
		/// log-on result allows changes. Rack equipment and container items: Open and separator
		/// always; Move and Delete when not pending; Execute and Cancel when pending, so exactly
		/// one of the two pairs shows. No focused item: all hidden.
		/// </summary>
		private void c_contextRoomContent_Popup(object sender, System.EventArgs e)
		{
			if ( c_listRoomContent.FocusedItem is FloorEquipmentSelectionListItem )
			{
				FloorEquipmentSelectionListItem focusedItem = (FloorEquipmentSelectionListItem) c_listRoomContent.FocusedItem;
				c_mnuContextOpen.Enabled = true;
				c_mnuSeperator1.Enabled = ( focusedItem.FloorEquipment.FloorEquipmentType == FloorEquipmentType.Rack );
				c_mnuContextAdd.Enabled = ( focusedItem.FloorEquipment.FloorEquipmentType == FloorEquipmentType.Rack );
				c_mnuAudit.Enabled = ( focusedItem.FloorEquipment.FloorEquipmentType == FloorEquipmentType.Rack ) 
					&& ModelFacade.LogOnResult.ChangeFeatureEnabled;
				c_mnuMove.Enabled = false;
				c_mnuDelete.Enabled = false;
				c_mnuExecute.Enabled = false;
				c_mnuCancel.Enabled = false;
			}
			else if ( c_listRoomContent.FocusedItem is RackEquipmentSelectionListItem )
			{
				RackEquipmentSelectionListItem focusedItem = (RackEquipmentSelectionListItem) c_listRoomContent.FocusedItem;
				c_mnuContextOpen.Enabled = true;
				c_mnuSeperator1.Enabled = true;
				c_mnuContextAdd.Enabled = false;
				c_mnuAudit.Enabled = false;
				c_mnuMove.Enabled = !UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipment.Stage );
				c_mnuDelete.Enabled = !UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipment.Stage );
				c_mnuExecute.Enabled = UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipment.Stage );
				c_mnuCancel.Enabled = UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipment.Stage );
			}
			else if ( c_listRoomContent.FocusedItem is RackEquipmentContainerItemSelectionListItem )
			{
				RackEquipmentContainerItemSelectionListItem focusedItem = (RackEquipmentContainerItemSelectionListItem) c_listRoomContent.FocusedItem;
				c_mnuContextOpen.Enabled = true;
				c_mnuSeperator1.Enabled = true;
				c_mnuContextAdd.Enabled = false;
				c_mnuAudit.Enabled = false;
				c_mnuMove.Enabled = !UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipmentContainerItem.Stage );
				c_mnuDelete.Enabled = !UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipmentContainerItem.Stage );
				c_mnuExecute.Enabled = UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipmentContainerItem.Stage );
				c_mnuCancel.Enabled = UIHelpers.IsPendingEquipmentStage( focusedItem.RackEquipmentContainerItem.Stage );
			}
			else
			{
				c_mnuContextOpen.Enabled = false;
				c_mnuSeperator1.Enabled = false;
				c_mnuContextAdd.Enabled = false;
				c_mnuAudit.Enabled = false;
				c_mnuMove.Enabled = false;
				c_mnuDelete.Enabled = false;
				c_mnuExecute.Enabled = false;
				c_mnuCancel.Enabled = false;
			}
		}

		/// <summary>
		/// Audits only floor equipment items; for any other focused item this does nothing.
		/// </summary>
		private void c_mnuAudit_Click(object sender, System.EventArgs e)
		{
			FloorEquipmentSelectionListItem item = c_listRoomContent.FocusedItem as FloorEquipmentSelectionListItem;

			if ( item != null )
			{
				using ( AuditRackForm form = new AuditRackForm( item.FloorEquipment ) )
				{
					ShowDialogForm( form );
				}
			}
		}

		/// <summary>
		/// A floor equipment item opens the add form targeting that floor equipment; a rack
		/// equipment item is passed in the fourth argument. The popup shows Add only for rack floor
		/// equipment.
		/// </summary>
		private void c_mnuContextAdd_Click( object sender, EventArgs e )
		{
			FloorEquipmentSelectionListItem floorEquipmentSelectionlistItem = c_listRoomContent.FocusedItem as FloorEquipmentSelectionListItem;
			RackEquipmentSelectionListItem rackEquipmentSelectionListItem = c_listRoomContent.FocusedItem as RackEquipmentSelectionListItem;

			if ( rackEquipmentSelectionListItem != null )
			{
				using ( AddRackEquipmentForm form = new AddRackEquipmentForm( m_parentRoom, null, null, rackEquipmentSelectionListItem.RackEquipment ) )
				{
					ShowDialogForm( form );
				}
			}

			if ( floorEquipmentSelectionlistItem != null )
			{
				using ( AddRackEquipmentForm form = new AddRackEquipmentForm( m_parentRoom, floorEquipmentSelectionlistItem.FloorEquipment, null, null ) )
				{
					ShowDialogForm( form );
				}
			}
		}

		/// <summary>
		/// Builds a catalog entry from the selected equipment's own properties and a move record
		/// for that equipment in this room, then opens the location form to pick the destination.
		/// Any other focused item leaves moveEquipForm null, so nothing opens.
		/// </summary>
		private void c_mnuMove_Click( object sender, EventArgs e )
		{
			RackEquipmentSelectionListItem rackEquipmentSelectionListItem = c_listRoomContent.FocusedItem as RackEquipmentSelectionListItem;
			RackEquipmentContainerItemSelectionListItem rackEquipmentContainerItemSelectionListItem = c_listRoomContent.FocusedItem as RackEquipmentContainerItemSelectionListItem;

			AddMoveRackEquipmentRecord moveEquipForm = null;

			if ( rackEquipmentSelectionListItem != null )
			{
				// The identifier is used both as the catalog id and, as a string, as its second
				// argument.
				CatalogItemRackEquipment catalogItem = new CatalogItemRackEquipment( rackEquipmentSelectionListItem.RackEquipment.Identifier,
																					 rackEquipmentSelectionListItem.RackEquipment.Identifier.ToString(), 
																					 rackEquipmentSelectionListItem.RackEquipment.ModelName,
																					 rackEquipmentSelectionListItem.RackEquipment.PartNumber,
																					 rackEquipmentSelectionListItem.RackEquipment.Manufacturer,
																					 rackEquipmentSelectionListItem.RackEquipment.RackEquipmentPowerType,
																					 rackEquipmentSelectionListItem.RackEquipment.RackEquipmentType,
																					 rackEquipmentSelectionListItem.RackEquipment.UHeight,
																					 rackEquipmentSelectionListItem.RackEquipment.PowerPhaseVoltageBits,
																					 rackEquipmentSelectionListItem.RackEquipment.AvailableRackMountPositions,
                                                                                     null );

				moveEquipForm = new AddMoveRackEquipmentRecord( rackEquipmentSelectionListItem.RackEquipment, m_parentRoom, null,
																rackEquipmentSelectionListItem.RackEquipment, null );
				moveEquipForm.CatalogItemToAdd = catalogItem;
			}
			else if ( rackEquipmentContainerItemSelectionListItem != null )
			{
				// Container items use the blade catalog type with the fixed type
				// RackEquipmentContainerItem and their blade height, width and family.
				CatalogItemBlade catalogItem = new CatalogItemBlade( rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.Identifier,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.Identifier.ToString(), 
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.ModelName,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.PartNumber,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.Manufacturer,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.BladeEquipmentPowerType,
																	 RackEquipmentType.RackEquipmentContainerItem,
																	 null,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.BladeHeight,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.BladeWidth,
																	 rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.BladeFamily );

				moveEquipForm = new AddMoveRackEquipmentRecord( rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem,
																m_parentRoom, null, null, rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem );
				moveEquipForm.CatalogItemToAdd = catalogItem;
			}

			if ( moveEquipForm != null )
			{
				using ( AddRackEquipmentLocationForm form = new AddRackEquipmentLocationForm( moveEquipForm ) )
				{
					ShowDialogForm( form );
				}
			}
		}

		/// <summary>
		/// Asks for confirmation with No as the default button, then calls the delete method
		/// matching the item type. Floor equipment cannot be deleted here.
		/// </summary>
		private void c_mnuDelete_Click( object sender, EventArgs e )
		{
			if ( c_listRoomContent.FocusedItem is RackEquipmentSelectionListItem )
			{
				RackEquipmentSelectionListItem rackEquipmentSelectionListItem = c_listRoomContent.FocusedItem as RackEquipmentSelectionListItem;

				if ( rackEquipmentSelectionListItem != null )
				{
					if ( DialogResult.Yes == MessageBox.Show( string.Format( CultureInfo.CurrentCulture,
					                                                         DALDARA.Mobile.MainApplication.Properties.Resources.StrDeleteFormat,
					                                                         rackEquipmentSelectionListItem.RackEquipment.DisplayName ),
					                                          DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader,
					                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					                                          MessageBoxDefaultButton.Button2 ) )
					{
						rackEquipmentSelectionListItem.RackEquipment.DeleteEquipment();
					}
				}
			}
			else if ( c_listRoomContent.FocusedItem is RackEquipmentContainerItemSelectionListItem )
			{
				RackEquipmentContainerItemSelectionListItem rackEquipmentContainerItemSelectionListItem =
					c_listRoomContent.FocusedItem as RackEquipmentContainerItemSelectionListItem;

				if ( rackEquipmentContainerItemSelectionListItem != null )
				{
					if ( DialogResult.Yes == MessageBox.Show( string.Format( CultureInfo.CurrentCulture,
					                                                         DALDARA.Mobile.MainApplication.Properties.Resources.StrDeleteFormat,
					                                                         rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.DisplayName ),
					                                          DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader,
					                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					                                          MessageBoxDefaultButton.Button2 ) )
					{
						rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.DeleteRackEquipmentContainerItem();
					}
				}
			}
		}

		/// <summary>
		/// Rechecks that the stage is pending before asking, so only pending changes are executed.
		/// The prompt text comes from UIHelpers, and No is the default button.
		/// </summary>
		private void c_mnuExecute_Click( object sender, EventArgs e )
		{
			RackEquipmentSelectionListItem rackEquipmentSelectionListItem = c_listRoomContent.FocusedItem as RackEquipmentSelectionListItem;
			RackEquipmentContainerItemSelectionListItem rackEquipmentContainerItemSelectionListItem =
				c_listRoomContent.FocusedItem as RackEquipmentContainerItemSelectionListItem;

			if ( rackEquipmentSelectionListItem != null && UIHelpers.IsPendingEquipmentStage( rackEquipmentSelectionListItem.RackEquipment.Stage ) )
			{
				if ( DialogResult.Yes == MessageBox.Show( UIHelpers.ExecuteChangeString( rackEquipmentSelectionListItem.RackEquipment ),
				                                          DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader,
				                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				                                          MessageBoxDefaultButton.Button2 ) )
				{
					rackEquipmentSelectionListItem.RackEquipment.ExecuteChange();
				}
			}
			else if ( rackEquipmentContainerItemSelectionListItem != null && UIHelpers.IsPendingEquipmentStage(
				rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.Stage ) )
			{
				if ( DialogResult.Yes == MessageBox.Show( UIHelpers.ExecuteChangeString( rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem ),
				                                          DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader,
				                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				                                          MessageBoxDefaultButton.Button2 ) )
				{
					rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.ExecuteChange();
				}
			}
		}

		/// <summary>
		/// Mirrors the execute handler: rechecks the pending stage and asks with No as the default
		/// before cancelling the change.
		/// </summary>
		private void c_mnuCancel_Click( object sender, EventArgs e )
		{
			RackEquipmentSelectionListItem rackEquipmentSelectionListItem = c_listRoomContent.FocusedItem as RackEquipmentSelectionListItem;
			RackEquipmentContainerItemSelectionListItem rackEquipmentContainerItemSelectionListItem =
				c_listRoomContent.FocusedItem as RackEquipmentContainerItemSelectionListItem;

			if ( rackEquipmentSelectionListItem != null && UIHelpers.IsPendingEquipmentStage( rackEquipmentSelectionListItem.RackEquipment.Stage ) )
			{
				if ( DialogResult.Yes == MessageBox.Show( UIHelpers.CancelChangeString( rackEquipmentSelectionListItem.RackEquipment ),
				                                          DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader,
				                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question,
				                                          MessageBoxDefaultButton.Button2 ) )
				{
					rackEquipmentSelectionListItem.RackEquipment.CancelChange();
				}
			}
			else if ( rackEquipmentContainerItemSelectionListItem != null && UIHelpers.IsPendingEquipmentStage(
				rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.Stage ) )
			{
				if ( DialogResult.Yes == MessageBox.Show( UIHelpers.CancelChangeString( rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem ),
				                                          DALDARA.Mobile.MainApplication.Properties.Resources.StrMessageBoxHeader, 
				                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
				                                          MessageBoxDefaultButton.Button2) )
				{
					rackEquipmentContainerItemSelectionListItem.RackEquipmentContainerItem.CancelChange();
				}
			}
		}

		/// <summary>
		/// Opens the filter menu anchored at the form's top right.
		/// </summary>
		private void c_mnuFilter_Click( object sender, EventArgs e )
		{
			c_contextFilterEquipment.Show( this, ContextLocation.TopRight );
		}

		/// <summary>
		/// The check marks mirror m_showRacksOnly, so exactly one of the two items is checked.
		/// </summary>
		private void c_contextFilterEquipment_Popup(object sender, System.EventArgs e)
		{
			c_mnuShowAll.Checked = !m_showRacksOnly;
			c_mnuShowRacks.Checked = m_showRacksOnly;
		}

		/// <summary>
		/// Clears the racks-only flag, rebuilds the list, then saves the flag so the next
		/// non-store-room browse form starts with it.
		/// </summary>
		private void c_mnuShowAll_Click(object sender, System.EventArgs e)
		{
			m_showRacksOnly = false;
			UpdateContentList();

			Configurator c = new Configurator();
			c.SaveShowRacksOnlyFilterSetting( m_showRacksOnly );
		}

		/// <summary>
		/// Sets the racks-only flag, rebuilds, and saves it, as in the show-all handler.
		/// </summary>
		private void c_mnuShowRacks_Click(object sender, System.EventArgs e)
		{
			m_showRacksOnly = true;
			UpdateContentList();

			Configurator c = new Configurator();
			c.SaveShowRacksOnlyFilterSetting( m_showRacksOnly );
		}

		/// <summary>
		/// Main Add exists only for store rooms and opens the add form with this room and no preset
		/// target.
		/// </summary>
		private void c_mnuMainAdd_Click( object sender, EventArgs e )
		{
			using ( AddRackEquipmentForm form = new AddRackEquipmentForm( m_parentRoom, null, null, null ) )
			{
				ShowDialogForm( form );
			}
		}

        /// <summary>
        /// Row box entry; only its Text is used, both for filtering and for reselection after a
        /// rebuild.
        /// </summary>
        class RowMenuItem : MenuItem
        {
            public RowMenuItem( string entry )
            {
                Text = entry;
            }
        }

        /// <summary>
        /// Clears the list selection so an index from the previous row filter does not carry into
        /// the rebuilt list, then rebuilds for the new row.
        /// </summary>
        private void c_boxRowName_SelectedIndexChanged( object sender, EventArgs e )
        {
            c_listRoomContent.SelectedIndex = -1;
            UpdateContentList();
        }

	}
}
