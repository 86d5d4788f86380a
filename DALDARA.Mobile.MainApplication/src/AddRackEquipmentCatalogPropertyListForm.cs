/*
 * Shows the properties of the record's catalog item as an editable list of name/value rows, filled
 * in the constructor from CatalogItemToAdd.CatalogProperties. Add and Open both edit through
 * AddRackEquipmentCatalogPropertyForm, which is given the names already used by other rows, and
 * Delete removes a row after the user confirms. Edits stay in the list only until Next copies
 * every row into the record's CatalogProperties and hands the same record to
 * AddRackEquipmentLocationForm. This form closes with OK only when that location step does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;

namespace DALDARA.Mobile.MainApplication
{
    public class AddRackEquipmentCatalogPropertyListForm : BaseForm
    {
        #region Fields 

        private IContainer components;
        private MainMenu c_mnuMain;
        private SelectionList c_listCustomProperties;
        private VerticalScrollBar c_scrollCustomProperties;
        private MenuItem c_mnuAdd;
        private MenuItem c_mnuNext;
        private ContextMenuEx c_contextCustomPropertyList;
        private MenuItem c_mnuDelete;
        private MenuItem c_mnuOpen;
        private MenuItem c_mnuSeperator;
        /// <summary>
        /// The record shared along the add-equipment steps; this form reads its CatalogItemToAdd
        /// and writes its CatalogProperties only in Next.
        /// </summary>
        private AddMoveRackEquipmentRecord m_addEquipmentRecord;

        #endregion Fields 

        #region Constructors

        public AddRackEquipmentCatalogPropertyListForm(AddMoveRackEquipmentRecord addEquipmentRecord)
        {
            this.InitializeComponent();

            m_addEquipmentRecord = addEquipmentRecord;

            this.Text = string.Format(CultureInfo.CurrentCulture, Resources.StrCustomPropertiesFormat, m_addEquipmentRecord.CatalogItemToAdd.ModelName);

            // Each row keeps the property name in Header and its value in Footer, a pairing that
            // every other handler here relies on.
            c_listCustomProperties.BeginUpdate();
            // The list is filled from the catalog item's properties, while the record's own
            // CatalogProperties list is only written, in Next.
            IList<CatalogProperty> properties = addEquipmentRecord.CatalogItemToAdd.CatalogProperties;
            foreach (CatalogProperty property in properties)
            {
                c_listCustomProperties.Items.Add(new SelectionListItem(property.Name, property.Value));
            }
            c_listCustomProperties.EndUpdate();
        }

        #endregion Constructors 

        #region Overrides 

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);
            base.OnOpenHelp(e);
        }
        
        #endregion Overrides 

        #region Methods

        /// <summary>
        /// Open, the separator and Delete are enabled only when a row has focus; because
        /// HideDisabledMenuItems is set on this menu, they are hidden otherwise.
        /// </summary>
        private void c_contextCustomPropertyList_Popup(object sender, EventArgs e)
        {
            c_mnuDelete.Enabled = (c_listCustomProperties.FocusedItem != null);
            c_mnuOpen.Enabled = (c_listCustomProperties.FocusedItem != null);
            c_mnuSeperator.Enabled = (c_listCustomProperties.FocusedItem != null);
        }

        /// <summary>
        /// Also wired to the Open menu item, so activating a row and choosing Open behave the same.
        /// </summary>
        private void c_listCustomProperties_ItemActivate(object sender, EventArgs e)
        {
            SelectionListItem selectedItem = c_listCustomProperties.FocusedItem;

            if (selectedItem != null)
            {
                // Every name except the edited row's own is counted as taken, so the row can keep
                // its name: with rows A, B and C, editing B passes [A, C].
                List<string> takenNames = new List<string>(c_listCustomProperties.Items.Count);
                foreach (SelectionListItem item in c_listCustomProperties.Items)
                {
                    if (selectedItem != item)
                    {
                        takenNames.Add(item.Header);
                    }
                }

                using (AddRackEquipmentCatalogPropertyForm customPropertyForm = new AddRackEquipmentCatalogPropertyForm(m_addEquipmentRecord, selectedItem.Header, selectedItem.Footer, takenNames))
                {
                    // The row changes only on OK; a cancelled dialog leaves its name and value as
                    // they were.
                    if (ShowDialogForm(customPropertyForm) == DialogResult.OK)
                    {
                        selectedItem.Header = customPropertyForm.PropertyName;
                        selectedItem.Footer = customPropertyForm.PropertyValue;
                    }
                }
            }
        }

        private void c_mnuDelete_Click(object sender, EventArgs e)
        {
            SelectionListItem selectedItem = c_listCustomProperties.FocusedItem;

            if (selectedItem != null)
            {
                // Button1, Yes, is the default answer; the row is removed from the list only, and
                // the record sees it only when Next runs.
                DialogResult res = MessageBox.Show(
                    string.Format(CultureInfo.CurrentCulture, Resources.StrRemovePropertyFormat, selectedItem.Header),
                    Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

                if (res == DialogResult.Yes)
                {
                    c_listCustomProperties.Items.Remove(selectedItem);
                }
            }
        }

        private void c_mnuAdd_Click(object sender, EventArgs e)
        {
            // Here all names are taken, because the new row has none yet; the dialog starts with
            // an empty name and value.
            List<string> takenNames = new List<string>(c_listCustomProperties.Items.Count);
            foreach (SelectionListItem item in c_listCustomProperties.Items)
            {
                takenNames.Add(item.Header);
            }

            using (AddRackEquipmentCatalogPropertyForm customPropertyForm = new AddRackEquipmentCatalogPropertyForm(m_addEquipmentRecord, "", "", takenNames))
            {
                if (ShowDialogForm(customPropertyForm) == DialogResult.OK)
                {
                    c_listCustomProperties.Items.Add(new SelectionListItem(customPropertyForm.PropertyName, customPropertyForm.PropertyValue));
                }
            }
        }

        private void c_mnuNext_Click(object sender, EventArgs e)
        {
            // A fresh list replaces the record's CatalogProperties in display order, so deleted
            // rows drop out. This runs on every Next, so the record already holds the current rows
            // even when the location step is cancelled.
            m_addEquipmentRecord.CatalogProperties = new List<CatalogProperty>(c_listCustomProperties.Items.Count);
            foreach (SelectionListItem item in c_listCustomProperties.Items)
            {
                m_addEquipmentRecord.CatalogProperties.Add(new CatalogProperty(item.Header, item.Footer));
            }
            
            using (AddRackEquipmentLocationForm locationForm = new AddRackEquipmentLocationForm(m_addEquipmentRecord))
            {
                if (ShowDialogForm(locationForm) == DialogResult.OK)
                {
                    // Setting DialogResult closes this modal form too, passing OK back up the
                    // chain.
                    DialogResult = DialogResult.OK;
                }
            }
        }

        #endregion Methods

        #region Designer

        /// <summary>
        /// Reinitialize the visual components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmentCatalogPropertyListForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuAdd = new System.Windows.Forms.MenuItem();
            this.c_mnuNext = new System.Windows.Forms.MenuItem();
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
            this.c_mnuMain.MenuItems.Add(this.c_mnuAdd);
            this.c_mnuMain.MenuItems.Add(this.c_mnuNext);
            // 
            // c_mnuAdd
            // 
            resources.ApplyResources(this.c_mnuAdd, "c_mnuAdd");
            this.c_mnuAdd.Click += new System.EventHandler(this.c_mnuAdd_Click);
            // 
            // c_mnuNext
            // 
            resources.ApplyResources(this.c_mnuNext, "c_mnuNext");
            this.c_mnuNext.Click += new System.EventHandler(this.c_mnuNext_Click);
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
            // AddRackEquipmentCatalogPropertyListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_listCustomProperties);
            this.Controls.Add(this.c_scrollCustomProperties);
            this.Menu = this.c_mnuMain;
            this.Name = "AddRackEquipmentCatalogPropertyListForm";
            this.Controls.SetChildIndex(this.c_scrollCustomProperties, 0);
            this.Controls.SetChildIndex(this.c_listCustomProperties, 0);
            this.ResumeLayout(false);

        }

        #endregion Designer
    }
}
