/*
 * Shows one container's custom properties as a list sorted by name. From the list the user can
 * add, open or delete a property, or write scanned ID data into the focused property's value. The
 * constructor connects to the container's updated, added and removed signals, then calls both
 * handlers once so the title and list are filled from the start. Every list change rebuilds all
 * items. Each item holds its own connection to its property's update signal, and that signal also
 * leads to a full rebuild. The item connections and the three container connections are disposed
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.IDReader;

namespace DALDARA.Mobile.MainApplication
{
/// <summary>
/// Every entry in c_listCustomProperties is expected to be a CustomPropertySelectionListItem, since
/// the foreach loops in OnClosed and HandleCustomPropertyListChanged cast each item to that type.
/// </summary>
public class CustomPropertyListForm : BaseForm
{
#region Construction

    public CustomPropertyListForm(ICustomPropertyContainer customPropertyContainer)
    {
        InitializeComponent();

        m_customPropertyContainer = customPropertyContainer;
        // The three connections are kept in fields so OnClosed can dispose them, and the added and
        // removed signals both go to the same rebuild handler.
        m_customPropertyContainerUpdatedConnection = m_customPropertyContainer.OnICustomPropertyContainerUpdated.Connect(HandleCustomPropertyContainerUpdated);
        m_customPropertyAddedConnection = m_customPropertyContainer.OnCustomPropertyAdded.Connect(HandleCustomPropertyListChanged);
        m_customPropertyRemovedConnection = m_customPropertyContainer.OnCustomPropertyRemoved.Connect(HandleCustomPropertyListChanged);

        // The handlers otherwise run only on later signals, so calling them here sets the title
        // and fills the list for the initial state; the null passed to the list handler is never
        // read.
        HandleCustomPropertyContainerUpdated(m_customPropertyContainer);
        HandleCustomPropertyListChanged(null);
    }

    /// <summary>
    /// Disposes only the designer components; the property connections are disposed in OnClosed
    /// instead.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && null != components)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Created with visual designer.")]
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomPropertyListForm));
        this.c_mnuMain = new System.Windows.Forms.MainMenu();
        this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
        this.c_mnuAdd = new System.Windows.Forms.MenuItem();
        this.c_listCustomProperties = new DALDARA.Mobile.Controls.SelectionList();
        this.c_contextCustomPropertyList = new DALDARA.Mobile.Controls.ContextMenuEx();
        this.c_mnuOpen = new System.Windows.Forms.MenuItem();
        this.c_mnuSeperator = new System.Windows.Forms.MenuItem();
        this.c_mnuDelete = new System.Windows.Forms.MenuItem();
        this.c_scrollCustomProperties = new DALDARA.Mobile.Controls.VerticalScrollBar();
        this.SuspendLayout();
        // 
        // c_mnuMain
        // 
        this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
        this.c_mnuMain.MenuItems.Add(this.c_mnuAdd);
        // 
        // c_mnuLeftBlank
        // 
        resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
        // 
        // c_mnuAdd
        // 
        resources.ApplyResources(this.c_mnuAdd, "c_mnuAdd");
        this.c_mnuAdd.Click += new System.EventHandler(this.c_mnuAdd_Click);
        // 
        // c_listCustomProperties
        // 
        resources.ApplyResources(this.c_listCustomProperties, "c_listCustomProperties");
        this.c_listCustomProperties.CheckBoxes = false;
        this.c_listCustomProperties.ContextMenu = this.c_contextCustomPropertyList;
        this.c_listCustomProperties.Name = "c_listCustomProperties";
        this.c_listCustomProperties.SelectedIndex = -1;
        this.c_listCustomProperties.TabStop = false;
        this.c_listCustomProperties.TransparentImageColor = System.Drawing.Color.White;
        this.c_listCustomProperties.VerticalScrollBar = this.c_scrollCustomProperties;
        this.c_listCustomProperties.ItemActivate += new System.EventHandler(this.c_listCustomProperties_ItemActivate);
        // 
        // c_contextCustomPropertyList
        // 
        this.c_contextCustomPropertyList.HideDisabledMenuItems = true;
        this.c_contextCustomPropertyList.MenuItems.Add(this.c_mnuOpen);
        this.c_contextCustomPropertyList.MenuItems.Add(this.c_mnuSeperator);
        this.c_contextCustomPropertyList.MenuItems.Add(this.c_mnuDelete);
        this.c_contextCustomPropertyList.Popup += new System.EventHandler(this.c_contextCustomPropertyList_Popup);
        // 
        // c_mnuOpen
        // 
        resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
        this.c_mnuOpen.Click += new System.EventHandler(this.c_listCustomProperties_ItemActivate);
        // 
        // c_mnuSeperator
        // 
        resources.ApplyResources(this.c_mnuSeperator, "c_mnuSeperator");
        // 
        // c_mnuDelete
        // 
        resources.ApplyResources(this.c_mnuDelete, "c_mnuDelete");
        this.c_mnuDelete.Click += new System.EventHandler(this.c_mnuDelete_Click);
        // 
        // c_scrollCustomProperties
        // 
        resources.ApplyResources(this.c_scrollCustomProperties, "c_scrollCustomProperties");
        this.c_scrollCustomProperties.Name = "c_scrollCustomProperties";
        this.c_scrollCustomProperties.TabStop = false;
        this.c_scrollCustomProperties.Value = 0;
        // 
        // CustomPropertyListForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.BackColor = System.Drawing.Color.Gainsboro;
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.c_listCustomProperties);
        this.Controls.Add(this.c_scrollCustomProperties);
        this.Menu = this.c_mnuMain;
        this.Name = "CustomPropertyListForm";
        this.Controls.SetChildIndex(this.c_scrollCustomProperties, 0);
        this.Controls.SetChildIndex(this.c_listCustomProperties, 0);
        this.ResumeLayout(false);
    }

#endregion
#region Members

    private MainMenu c_mnuMain;
    private SelectionList c_listCustomProperties;
    private VerticalScrollBar c_scrollCustomProperties;
    private ContextMenuEx c_contextCustomPropertyList;
    private System.Windows.Forms.MenuItem c_mnuDelete;
    private System.Windows.Forms.MenuItem c_mnuLeftBlank;
    private System.Windows.Forms.MenuItem c_mnuAdd;
    private System.Windows.Forms.MenuItem c_mnuOpen;
    private System.Windows.Forms.MenuItem c_mnuSeperator;

    private System.ComponentModel.IContainer components;

    private ICustomPropertyContainer m_customPropertyContainer;
    private Connection<ICustomPropertyContainer> m_customPropertyContainerUpdatedConnection;
    private Connection<CustomProperty> m_customPropertyAddedConnection;
    private Connection<CustomProperty> m_customPropertyRemovedConnection;

    /// <summary>
    /// List entry showing a property's name and value that forwards that property's update signal
    /// to the callback supplied by the form.
    /// </summary>
    private class CustomPropertySelectionListItem : SelectionListItem, IDisposable
    {
        public CustomPropertySelectionListItem(CustomProperty customProperty, Action<CustomProperty> customPropertyUpdateCallback)
            : base(customProperty.Name, customProperty.Value)
        {
            m_customProperty = customProperty;
            m_customPropertyUpdateCallback = customPropertyUpdateCallback;
            // The connection is held until Dispose, so the form calls Dispose on each item before
            // discarding it, as HandleCustomPropertyListChanged and OnClosed both do.
            m_customPropertyUpdatedConnection = m_customProperty.OnUpdated.Connect(HandleCustomPropertyUpdated);
        }

        public CustomProperty CustomProperty
        {
            get
            {
                return m_customProperty; 
            }
        }

        public void Dispose()
        {
            m_customPropertyUpdatedConnection.Dispose();
        }

        private void HandleCustomPropertyUpdated(CustomProperty customProperty)
        {
            // The form passes HandleCustomPropertyListChanged here, so an update to one property
            // rebuilds the whole list rather than refreshing this item alone.
            m_customPropertyUpdateCallback(customProperty);            
        }

        private CustomProperty m_customProperty;
        private Action<CustomProperty> m_customPropertyUpdateCallback;
        private Connection<CustomProperty> m_customPropertyUpdatedConnection;
    }

#endregion
#region Overrides

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "sender will not be null")]
    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);

        // Items are disposed after base.OnClosed; the list is not cleared, only each item's
        // property connection is disposed.
        foreach (CustomPropertySelectionListItem item in c_listCustomProperties.Items)
        {
            item.Dispose();
        }

        // Each container connection is disposed separately and checked against null first.
        if (null != m_customPropertyContainerUpdatedConnection)
        {
            m_customPropertyContainerUpdatedConnection.Dispose();
        }

        if (null != m_customPropertyAddedConnection)
        {
            m_customPropertyAddedConnection.Dispose();
        }

        if (null != m_customPropertyRemovedConnection)
        {
            m_customPropertyRemovedConnection.Dispose();
        }
    }

    protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
    {
        e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
        base.OnOpenHelp(e);
    }

    /// <summary>
    /// Writes scanned ID data into the focused property. Example: focused "Serial" with an empty
    /// value and scan "A1" is replaced by Serial=A1 without asking; with value "B2" the user must
    /// confirm the overwrite; with value "A1" nothing happens.
    /// </summary>
    protected override void OnReadId(string idData)
    {
        if (c_listCustomProperties.FocusedItem is CustomPropertySelectionListItem)
        {
            CustomProperty customProperty = (c_listCustomProperties.FocusedItem as CustomPropertySelectionListItem).CustomProperty;
            if (idData == customProperty.Value)
            {
                return;
            }

            if (String.IsNullOrEmpty(customProperty.Value))
            {
                using (new WaitCursor())
                {
                    // The value is replaced by deleting the property and adding a new one with the
                    // same name, not by changing it in place; the list itself is not touched in
                    // this method.
                    customProperty.DeleteCustomProperty();
                    m_customPropertyContainer.AddCustomProperty(customProperty.Name, idData);
                }
            }
            else
            {
                if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(Properties.Resources.StrOverwriteValue, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    using (new WaitCursor())
                    {
                        customProperty.DeleteCustomProperty();
                        m_customPropertyContainer.AddCustomProperty(customProperty.Name, idData);
                    }
                }
            }
        }
        else
        {
            // With no property focused, the scan is dropped after an informational message.
            System.Windows.Forms.MessageBox.Show(Properties.Resources.StrSelectPropertyToScan, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }        
    }

#endregion
#region Event Handlers

    private void HandleCustomPropertyContainerUpdated(ICustomPropertyContainer customPropertyContainer)
    {
        // The title is built from the stored container's display name through a format resource,
        // not from the argument.
        this.Text = String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrCustomPropertiesFormat, m_customPropertyContainer.DisplayName);
    }

    private void HandleCustomPropertyListChanged(CustomProperty customProperty)
    {
        // Rebuilds the list from scratch; the argument is ignored, so added, removed and updated
        // signals and the constructor's null call all do the same work.
        using (new WaitCursor())
        {
            // Old items are disposed before Clear, ending the connections they hold before they
            // leave the list.
            foreach (CustomPropertySelectionListItem item in c_listCustomProperties.Items)
            {
                item.Dispose();
            }
            // The list is sorted by name, and BeginUpdate/EndUpdate bracket the clear and refill
            // so the control receives them as one batch.
            IList<CustomProperty> currentCustomPropertyList = m_customPropertyContainer.GetCustomProperties(new CustomPropertySortByName());
            c_listCustomProperties.BeginUpdate();
            c_listCustomProperties.Items.Clear();
            foreach (CustomProperty customPropertyElement in currentCustomPropertyList)
            {
                // Each new item gets this method as its update callback, which ties property edits
                // back to a full rebuild.
                CustomPropertySelectionListItem customPropertyItem = new CustomPropertySelectionListItem(customPropertyElement, HandleCustomPropertyListChanged);
                c_listCustomProperties.Items.Add(customPropertyItem);
            }
            c_listCustomProperties.EndUpdate();
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "sender will not be null")]
    private void c_listCustomProperties_ItemActivate(object sender, EventArgs e)
    {
        // Also serves as the Click handler for the context menu's open item; both act on the
        // focused item and do nothing if none is focused.
        CustomPropertySelectionListItem selectedItem = c_listCustomProperties.FocusedItem as CustomPropertySelectionListItem;

        if (null != selectedItem)
        {
            // The dialog receives the container and the chosen property, and the using disposes it
            // once the dialog returns.
            using (CustomPropertyForm customPropertyForm = new CustomPropertyForm(m_customPropertyContainer, selectedItem.CustomProperty))
            {
                ShowDialogForm(customPropertyForm);
            }
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "sender will not be null")]
    private void c_contextCustomPropertyList_Popup(object sender, EventArgs e)
    {
        CustomPropertySelectionListItem selectedItem = c_listCustomProperties.FocusedItem as CustomPropertySelectionListItem;

        // Open, separator and delete are enabled only when an item is focused; the context menu
        // hides disabled items, so they disappear rather than grey out.
        c_mnuDelete.Enabled = (null != selectedItem);
        c_mnuOpen.Enabled = (null != selectedItem);
        c_mnuSeperator.Enabled = (null != selectedItem);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "sender will not be null")]
    private void c_mnuAdd_Click(object sender, EventArgs e)
    {
        // Same dialog as the open path, but with null in place of a property; this is the add path
        // from the main menu.
        using (CustomPropertyForm customPropertyForm = new CustomPropertyForm(m_customPropertyContainer, null))
        {
            ShowDialogForm(customPropertyForm);
        }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "sender will not be null")]
    private void c_mnuDelete_Click(object sender, EventArgs e)
    {
        CustomPropertySelectionListItem selectedItem = c_listCustomProperties.FocusedItem as CustomPropertySelectionListItem;

        if (null != selectedItem)
        {
            // The prompt names the property through StrRemovePropertyFormat; only Yes deletes, and
            // the list is not changed directly here.
            if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrRemovePropertyFormat, selectedItem.CustomProperty.Name), Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
            {
                selectedItem.CustomProperty.DeleteCustomProperty();
            }	
        }
    }

#endregion
}
}
