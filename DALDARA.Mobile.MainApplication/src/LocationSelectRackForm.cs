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
  public class LocationSelectRackForm : BaseForm
  {
    private Room m_parentRoom;
    private Connection<Room> m_roomUpdatedConnection;
    private Connection<FloorEquipment> m_floorEquipmentAddedConnection;
    private Connection<FloorEquipment> m_floorEquipmentRemovedConnection;

    private Room m_selectedRoom;
    private FloorEquipment m_selectedFloorEquipment;

    /// <summary>
    /// Initializes a new instance of the <see cref="LocationSelectRackForm"/> class.
    /// </summary>
    public LocationSelectRackForm(Room parentRoom)
    {
      InitializeComponent();

      m_parentRoom = parentRoom; 
      m_roomUpdatedConnection = m_parentRoom.OnUpdated.Connect(HandleRoomUpdated);
      m_floorEquipmentAddedConnection = m_parentRoom.OnFloorEquipmentAdded.Connect(HandleFloorEquipmentListChanged);
      m_floorEquipmentRemovedConnection = m_parentRoom.OnFloorEquipmentRemoved.Connect(HandleFloorEquipmentListChanged);


      c_boxRowName.SelectedItem = null; 
      
      //Add the All row to the dropdown box
      c_boxRowName.Items.Add(new RowMenuItem(Properties.Resources.StrAll));
      c_boxRowName.SelectedIndex = 0;

      if (parentRoom.RoomType == RoomType.StoreRoom)
      {
        //Hide the dropdown box and lable, they aren't needed for movable Racks
        c_lbRows.Visible = false;
        c_boxRowName.Visible = false;

        //Move the content box up to fill the space that was occupied by the dropdown box and lable
        c_listRoomContent.Location = new Point(3, 30);
        c_listRoomContent.Size = new Size(211, 235);

        //Move the scroll bar to the new height
        c_scrollRoomContent.Location = new Point(213, 30);
        c_scrollRoomContent.Size = new Size(24, 235);
      }

      HandleRoomUpdated(m_parentRoom);
      HandleFloorEquipmentListChanged(null);
    }


    /// <summary>
    /// The selected room.
    /// </summary>
    /// <value>The selected room.</value>
    public Room Room
    {
      get { return m_selectedRoom; }
    }

    /// <summary>
    /// The selected floor equipment.
    /// </summary>
    /// <value>The selected floor equipment.</value>
    public FloorEquipment FloorEquipment
    {
      get { return m_selectedFloorEquipment; }
    }

    /// <summary>
    /// Override to perform custom close actions.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnClosed(EventArgs e)
    {
      base.OnClosed(e);

      foreach (FloorEquipmentSelectionListItem floorEquipmentSelectionListItem in c_listRoomContent.Items)
      {
        floorEquipmentSelectionListItem.Dispose();
      }

      if (m_roomUpdatedConnection != null) { m_roomUpdatedConnection.Dispose(); }
      if (m_floorEquipmentAddedConnection != null) { m_floorEquipmentAddedConnection.Dispose(); }
      if (m_floorEquipmentRemovedConnection != null) { m_floorEquipmentRemovedConnection.Dispose(); }
    }

    /// <summary>
    /// Override to perform custom help actions.
    /// </summary>
    /// <param name="e">Event arguments.</param>
    protected override void OnOpenHelp(OpenHelpEventArgs e)
    {
      e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
      base.OnOpenHelp(e);
    }

    /// <summary>
    /// Override to perform custom ID scan actions.
    /// </summary>
    /// <param name="idData">Data read from the ID scan.</param>
    protected override void OnReadId(string idData)
    {
      using (WaitCursor waitCursor = new WaitCursor())
      {
        FloorEquipment floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
        if (floorEquipment != null)
        {
          m_selectedFloorEquipment = floorEquipment;
          m_selectedRoom = floorEquipment.GetParentRoom();
          DialogResult = DialogResult.OK;
        }
        else
        {
          MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrRackNotFoundFormat, idData),
            Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
        }
      }
    }

    /// <summary>
    /// Occurs when the entry has been modified.
    /// </summary>
    /// <param name="room">Associated room.</param>
    private void HandleRoomUpdated(Room room)
    {
      Text = String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrBrowseFormat, m_parentRoom.DisplayName);
    }

    /// <summary>
    /// Returns true if a row menu item with the given name exists.
    /// </summary>
    /// <param name="name">The row name.</param>
    /// <returns>True if the row menu item exists.</returns>
    private bool RowNameMenuItemExists(string name)
    {
      foreach (RowMenuItem item in c_boxRowName.Items)
      {
        if (item.Text == name)
          return true;
      }
      return false;
    }

    /// <summary>
    /// Updates the row menu item list after a change
    /// </summary>
    /// <param name="floorEquipmentList">The floor equipment of the room.</param>
    private void UpdateRowMenuItemList(IList<FloorEquipment> floorEquipmentList)
    {
      // Save off the currently selected item
      String currentSelection = c_boxRowName.SelectedItem.Text;

      RowMenuItem rowMenuItem = new RowMenuItem(Properties.Resources.StrAll);

      // Clear the combobox in preparation
      c_boxRowName.SelectedItem = null;
      c_boxRowName.Items.Clear();

      // Add the "All" entry
      c_boxRowName.Items.Add(rowMenuItem);

      // Add any new rows that appear
      foreach (FloorEquipment floorEquipment in floorEquipmentList)
      {
        if (!RowNameMenuItemExists(floorEquipment.RowLocationName) && 
              !String.IsNullOrEmpty(floorEquipment.RowLocationName) &&
              floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack) 
        {
          c_boxRowName.Items.Add(new RowMenuItem(floorEquipment.RowLocationName));
        }
      }

      // Restore the selection
      c_boxRowName.SelectedItem = rowMenuItem;
      foreach (MenuItem item in c_boxRowName.Items)
      {
        if (item.Text == currentSelection)
        {
          c_boxRowName.SelectedItem = item;
          break;
        }
      }
    }

    /// <summary>
    /// Occurs when the entry list have been modified.
    /// </summary>
    /// <param name="floorEquipment">Associated floor equipment.</param>
    private void HandleFloorEquipmentListChanged(FloorEquipment floorEquipment)
    {
      using (WaitCursor waitCursor = new WaitCursor())
      {
        // Clear the equipment list
        foreach (FloorEquipmentSelectionListItem floorEquipmentSelectionListItem in c_listRoomContent.Items)
        {
          floorEquipmentSelectionListItem.Dispose();
        }

        // Get the equipment
        IList<FloorEquipment> floorEquipmentList = m_parentRoom.GetFloorEquipment(new FloorEquipmentSortRowPlacement());

        // Update the row list
        UpdateRowMenuItemList(floorEquipmentList);

        c_listRoomContent.BeginUpdate();
        c_listRoomContent.Items.Clear();

        foreach (FloorEquipment item in floorEquipmentList)
        {
          // If the "All" row is selected
          if (c_boxRowName.SelectedItem.Text == Properties.Resources.StrAll && item.FloorEquipmentType == FloorEquipmentType.Rack)
          {
            FloorEquipmentSelectionListItem RowSelectionListItem = new FloorEquipmentSelectionListItem(item, HandleFloorEquipmentListChanged);
            c_listRoomContent.Items.Add(RowSelectionListItem);
          }

          // If this rack is in the selected row
          if (c_boxRowName.SelectedItem.Text == item.RowLocationName && item.FloorEquipmentType == FloorEquipmentType.Rack)
          {
            FloorEquipmentSelectionListItem RowSelectionListItem = new FloorEquipmentSelectionListItem(item, HandleFloorEquipmentListChanged);
            c_listRoomContent.Items.Add(RowSelectionListItem);
          }
        }

        c_listRoomContent.EndUpdate();        
      }
    }

    /// <summary>
    /// Floor Equipment class for the Select list
    /// </summary>
    private class FloorEquipmentSelectionListItem : SelectionListItem, IDisposable 
    {
      private FloorEquipment m_floorEquipment;
      private Action<FloorEquipment> m_floorEquipmentUpdateCallback;
      private Connection<FloorEquipment> m_floorEquipmentUpdatedConnection;

      /// <summary>
      /// Initializes a new instance of the <see cref="FloorEquipmentSelectionListItem"/> class.
      /// </summary>
      /// <param name="floorEquipment">The floor equipment.</param>
      /// <param name="floorEquipmentUpdateCallback">The floor equipment updated callback.</param>
      public FloorEquipmentSelectionListItem(FloorEquipment floorEquipment, Action<FloorEquipment> floorEquipmentUpdateCallback) : 
        base(floorEquipment.DisplayName, floorEquipment.RowLocationDisplayName) {
        
        m_floorEquipment = floorEquipment;
        m_floorEquipmentUpdateCallback = floorEquipmentUpdateCallback;
        m_floorEquipmentUpdatedConnection = m_floorEquipment.OnUpdated.Connect(HandleRackUpdated);

        Image = (m_floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack) ? Properties.Resources.ImgRack : Properties.Resources.ImgFloorEquipment;
      }

      /// <summary>
      /// The floor equipment.
      /// </summary>
      /// <value>The floor equipment.</value>
      public FloorEquipment FloorEquipment {
        get { return m_floorEquipment; } 
      }

      /// <summary>
      /// Dispose this.
      /// </summary>
      public void Dispose() {
        m_floorEquipmentUpdatedConnection.Dispose();
      }

      /// <summary>
      /// Handles the rack updated.
      /// </summary>
      /// <param name="floorEquipment">The floor equipment.</param>
      private void HandleRackUpdated(FloorEquipment floorEquipment) {
        m_floorEquipmentUpdateCallback(floorEquipment);
      } 
    }

    /// <summary>
    /// Menu item for the Row dropdow box
    /// </summary>
    private class RowMenuItem : MenuItem
    {
      public RowMenuItem(string entry)
      {
        Text = entry;
      }
    }    

    private void c_listRoomContent_ItemActivate(object sender, EventArgs e)
    {
      FloorEquipmentSelectionListItem floorEquipmentSelectionListItem = c_listRoomContent.FocusedItem as FloorEquipmentSelectionListItem;
      m_selectedFloorEquipment = (floorEquipmentSelectionListItem != null) ? floorEquipmentSelectionListItem.FloorEquipment : null;
      m_selectedRoom = m_parentRoom;
      DialogResult = DialogResult.OK;
    }

    private void c_contextMenu_Popup(object sender, EventArgs e)
    {
      FloorEquipmentSelectionListItem floorEquipmentSelectionListItem = c_listRoomContent.FocusedItem as FloorEquipmentSelectionListItem;
      c_mnuSelect.Enabled = (floorEquipmentSelectionListItem != null);
    }

    private void c_boxRowName_SelectedIndexChanged(object sender, EventArgs e)
    {
      c_listRoomContent.SelectedIndex = -1;
      HandleFloorEquipmentListChanged(null);
    }

    #region | Windows Form Designer generated code |
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">
    /// Flag indicating whether or not disposing was initiated by the user.  If false, disposing has been initiated by the
    /// garbage collector.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocationSelectRackForm));
      this.c_mnuMain = new System.Windows.Forms.MainMenu();
      this.c_listRoomContent = new DALDARA.Mobile.Controls.SelectionList();
      this.c_contextMenu = new DALDARA.Mobile.Controls.ContextMenuEx();
      this.c_mnuSelect = new System.Windows.Forms.MenuItem();
      this.c_scrollRoomContent = new DALDARA.Mobile.Controls.VerticalScrollBar();
      this.c_lbRows = new System.Windows.Forms.Label();
      this.c_boxRowName = new DALDARA.Mobile.Controls.BoxMenu();
      this.SuspendLayout();
      // 
      // c_listRoomContent
      // 
      resources.ApplyResources(this.c_listRoomContent, "c_listRoomContent");
      this.c_listRoomContent.CheckBoxes = false;
      this.c_listRoomContent.ContextMenu = this.c_contextMenu;
      this.c_listRoomContent.Name = "c_listRoomContent";
      this.c_listRoomContent.SelectedIndex = -1;
      this.c_listRoomContent.TabStop = false;
      this.c_listRoomContent.TransparentImageColor = System.Drawing.Color.White;
      this.c_listRoomContent.VerticalScrollBar = this.c_scrollRoomContent;
      this.c_listRoomContent.ItemActivate += new System.EventHandler(this.c_listRoomContent_ItemActivate);
      // 
      // c_contextMenu
      // 
      this.c_contextMenu.HideDisabledMenuItems = true;
      this.c_contextMenu.MenuItems.Add(this.c_mnuSelect);
      this.c_contextMenu.Popup += new System.EventHandler(this.c_contextMenu_Popup);
      // 
      // c_mnuSelect
      // 
      resources.ApplyResources(this.c_mnuSelect, "c_mnuSelect");
      this.c_mnuSelect.Click += new System.EventHandler(this.c_listRoomContent_ItemActivate);
      // 
      // c_scrollRoomContent
      // 
      resources.ApplyResources(this.c_scrollRoomContent, "c_scrollRoomContent");
      this.c_scrollRoomContent.Name = "c_scrollRoomContent";
      this.c_scrollRoomContent.TabStop = false;
      this.c_scrollRoomContent.Value = 0;
      // 
      // c_lbRows
      // 
      resources.ApplyResources(this.c_lbRows, "c_lbRows");
      this.c_lbRows.Name = "c_lbRows";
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
      // LocationSelectRackForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.Color.Gainsboro;
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.c_lbRows);
      this.Controls.Add(this.c_boxRowName);
      this.Controls.Add(this.c_listRoomContent);
      this.Controls.Add(this.c_scrollRoomContent);
      this.Menu = this.c_mnuMain;
      this.Name = "LocationSelectRackForm";
      this.Controls.SetChildIndex(this.c_scrollRoomContent, 0);
      this.Controls.SetChildIndex(this.c_listRoomContent, 0);
      this.Controls.SetChildIndex(this.c_boxRowName, 0);
      this.Controls.SetChildIndex(this.c_lbRows, 0);
      this.ResumeLayout(false);
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu c_mnuMain;
    private DALDARA.Mobile.Controls.SelectionList c_listRoomContent;
    private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollRoomContent;
    private DALDARA.Mobile.Controls.ContextMenuEx c_contextMenu;
    private System.Windows.Forms.MenuItem c_mnuSelect;
    private System.Windows.Forms.Label c_lbRows;
    private DALDARA.Mobile.Controls.BoxMenu c_boxRowName;
    #endregion
  }
}
