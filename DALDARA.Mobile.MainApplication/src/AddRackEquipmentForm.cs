/*
 * Offers three ways to pick a catalog item for new rack equipment: a quick list of recently used
 * items filtered to suit the target location, a search dialog, and a browse dialog. Each path
 * records the picked item as recent, stores it in one shared AddMoveRackEquipmentRecord and opens
 * the edit form with that record. If the edit form returns OK, this form closes with OK. Otherwise
 * the quick list is rebuilt and the user can pick again, and each new pick overwrites
 * CatalogItemToAdd in the same record.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;

namespace DALDARA.Mobile.MainApplication
{
    public partial class AddRackEquipmentForm : BaseForm
    {
        /// <summary>
        /// Limit passed to AddToRecentItems each time an item is picked.
        /// </summary>
        private const int QUICK_LIST_MAX_COUNT = 15;
        /// <summary>
        /// Created once in the constructor and reused for every pick. It carries the room, floor
        /// equipment, blade enclosure and chosen item into the edit form, but not the rack
        /// equipment.
        /// </summary>
        private AddMoveRackEquipmentRecord m_addRackEquipmentRecord;
        private FloorEquipment m_floorEquipment;
        /// <summary>
        /// Only its barcode is used, handed to the edit form, with an empty string when it is null.
        /// </summary>
        private RackEquipment m_rackEquipment;
        private RackEquipment m_bladeEnclosure;

        public AddRackEquipmentForm(Room room, FloorEquipment floorEquipment, RackEquipment rackEquipment, RackEquipment bladeEnclosure)
        {
            InitializeComponent();
            
            m_addRackEquipmentRecord = new AddMoveRackEquipmentRecord();
            m_addRackEquipmentRecord.Room = room;
            m_addRackEquipmentRecord.FloorEquipment = floorEquipment;
            m_addRackEquipmentRecord.BladeEnclosure = bladeEnclosure;

            m_floorEquipment = floorEquipment;
            m_rackEquipment = rackEquipment;
            m_bladeEnclosure = bladeEnclosure;

            // Fills the quick list before the form is first shown.
            UpdateQuickList();
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Filters the recent items by target. In an enclosure that has a family, only blade items
        /// of that family are listed. In a family-less enclosure that is a container, only
        /// container items with no family are listed, without repeats. Any other family-less
        /// enclosure lists everything. With no enclosure, floor equipment leaves out container
        /// items, and with neither, everything is listed. For example, with enclosure family F and
        /// recent items blade F, blade G and a plain rack item, only blade F is listed.
        /// </summary>
        private void UpdateQuickList()
        {
            using (new WaitCursor())
            {
                IList<CatalogItem> recentItems = ModelFacade.ProductCatalog.GetRecentItems();
                IList<CatalogItem> moreRecentItems = new List<CatalogItem>();
            
                c_listRecently.BeginUpdate();
                c_listRecently.Items.Clear();
                // Clears the selection so no index from the old items carries over to the rebuilt
                // list.
                c_listRecently.SelectedIndex = -1;            
            
                if (m_addRackEquipmentRecord.BladeEnclosure != null)
                {
                    if (!string.IsNullOrEmpty(m_addRackEquipmentRecord.BladeEnclosure.Family))
                    {
                        foreach (CatalogItem catalogItem in recentItems)
                        {
                            // The type test both filters out non-blade items and makes the
                            // following cast valid.
                            if (catalogItem is CatalogItemBlade &&
                                ((CatalogItemBlade)catalogItem).Family == m_addRackEquipmentRecord.BladeEnclosure.Family)
                            {
                                moreRecentItems.Add(catalogItem);
                            }
                        }

                        foreach (CatalogItem catalogItem in moreRecentItems)
                        {
                            c_listRecently.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                        }
                    }
                    else
                    {
                        if (m_addRackEquipmentRecord.BladeEnclosure.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                        {
                            // select blades without family
                            foreach (CatalogItem catalogItem in recentItems)
                            {
                                // The Contains check skips an item already collected, so an item
                                // that occurs twice in the recent list is added once.
                                if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem &&
                                    string.IsNullOrEmpty(((CatalogItemBlade)catalogItem).Family) &&
                                    !moreRecentItems.Contains(catalogItem))
                                {
                                    moreRecentItems.Add(catalogItem);
                                }
                            }            

                            foreach (CatalogItem catalogItem in moreRecentItems)
                            {
                                if (!c_listRecently.Items.Contains(new CatalogItemSelectionListItem(catalogItem)))
                                {
                                    c_listRecently.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                                }
                            }
                        }
                        else
                        {
                            foreach (CatalogItem catalogItem in recentItems)
                            {
                                c_listRecently.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                        }
                    }
                }
                else if (m_floorEquipment != null)
                {
                    foreach (CatalogItem catalogItem in recentItems)
                    {
                        // Container items are left out when placing into floor equipment without
                        // an enclosure.
                        if (catalogItem.RackEquipmentType != RackEquipmentType.RackEquipmentContainerItem)
                        {
                            c_listRecently.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                        }
                    }
                }
                else
                {
                    foreach (CatalogItem catalogItem in recentItems)
                    {
                        c_listRecently.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                    }            
                }
                c_listRecently.EndUpdate();
            }
        }

        /// <summary>
        /// Wraps a catalog item for the list. The header is the model name. The footer is
        /// "Manufacturer, PartNumber" when both are set, otherwise whichever one is set, otherwise
        /// it is left unset; for example, manufacturer X with part 123 gives "X, 123". Plain rack
        /// items and container items get the existing-equipment image, containers get the container
        /// image, and other types get no image.
        /// </summary>
        private class CatalogItemSelectionListItem : SelectionListItem
        {
            private CatalogItem m_catalogItem;

            public CatalogItemSelectionListItem(CatalogItem catalogItem)
            {
                m_catalogItem = catalogItem;
                
                Header = m_catalogItem.ModelName;
                
                if (!string.IsNullOrEmpty(m_catalogItem.PartNumber) && !string.IsNullOrEmpty(m_catalogItem.Manufacturer))
                {
                    Footer = string.Format("{0}, {1}", m_catalogItem.Manufacturer, m_catalogItem.PartNumber);                    
                }
                else if (!string.IsNullOrEmpty(m_catalogItem.Manufacturer))
                {
                    Footer = m_catalogItem.Manufacturer;
                }
                else if (!string.IsNullOrEmpty(m_catalogItem.PartNumber))
                {
                    Footer = m_catalogItem.PartNumber;
                }

                if (m_catalogItem.RackEquipmentType == RackEquipmentType.RackEquipment ||
                    m_catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem)
                {
                    Image = Resources.ImgEquipmentStageExisting;
                }
                else if (m_catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                {
                    Image = Resources.ImgEquipmentContainerStageExisting;
                }
            }

            public CatalogItem CatalogItem
            {
                get { return m_catalogItem; }
            }
        }

        /// <summary>
        /// Handles both item activation and the Open context menu item. The item is recorded as
        /// recent before the edit form opens, so the record is kept even if the user cancels.
        /// Rebuilding the list on cancel shows the updated recent items.
        /// </summary>
        private void c_listRecently_ItemActivate(object sender, EventArgs e)
        {
            CatalogItemSelectionListItem item = c_listRecently.FocusedItem as CatalogItemSelectionListItem;
            if (item != null)
            {
                ModelFacade.ProductCatalog.AddToRecentItems(item.CatalogItem, QUICK_LIST_MAX_COUNT);

                m_addRackEquipmentRecord.CatalogItemToAdd = item.CatalogItem;
                using (AddRackEquipmenEditForm editForm = new AddRackEquipmenEditForm(m_addRackEquipmentRecord))
                {
                    editForm.Barcode = m_rackEquipment != null ? m_rackEquipment.Barcode : "";
                    if (ShowDialogForm(editForm) == DialogResult.OK)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        UpdateQuickList();
                    }
                }
            }
        }

        private void c_btnSearch_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = DialogResult.None;
            CatalogItem catalogItem = null;

            // CatalogItem is read inside the using block, before the dialog is disposed.
            using (AddRackEquipmentSearchForm browseForm = new AddRackEquipmentSearchForm(m_floorEquipment, m_bladeEnclosure))
            {
                dialogResult = ShowDialogForm(browseForm);
                catalogItem = browseForm.CatalogItem;
            }
            
            // Cancelling the search leaves the record and the quick list unchanged.
            if (dialogResult == DialogResult.OK)
            {
                ModelFacade.ProductCatalog.AddToRecentItems(catalogItem, QUICK_LIST_MAX_COUNT);

                m_addRackEquipmentRecord.CatalogItemToAdd = catalogItem;
                using (AddRackEquipmenEditForm editForm = new AddRackEquipmenEditForm(m_addRackEquipmentRecord))
                {
                    editForm.Barcode = m_rackEquipment != null ? m_rackEquipment.Barcode : "";
                    if (ShowDialogForm(editForm) == DialogResult.OK)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        UpdateQuickList();
                    }
                }
            }
        }

        private void c_btnBrowse_Click(object sender, EventArgs e)
        {
            DialogResult dialogResult = DialogResult.None;
            CatalogItem catalogItem = null;

            // When there is rack or floor equipment, the browse dialog is scoped by it and by the
            // record's enclosure. With neither, the dialog gets no context at all.
            if (m_rackEquipment != null || m_floorEquipment != null)
            {
                using (AddRackEquipmentBrowseForm browseForm = new AddRackEquipmentBrowseForm(m_floorEquipment, m_rackEquipment, m_addRackEquipmentRecord.BladeEnclosure, null))
                {
                    dialogResult = ShowDialogForm(browseForm);
                    catalogItem = browseForm.CatalogItem;
                }
            }
            else
            {
                using (AddRackEquipmentBrowseForm browseForm = new AddRackEquipmentBrowseForm(null, null, null, null))
                {
                    dialogResult = ShowDialogForm(browseForm);
                    catalogItem = browseForm.CatalogItem;
                }
            }

            if (dialogResult == DialogResult.OK)
            {
                ModelFacade.ProductCatalog.AddToRecentItems(catalogItem, QUICK_LIST_MAX_COUNT);

                m_addRackEquipmentRecord.CatalogItemToAdd = catalogItem;
                using (AddRackEquipmenEditForm editForm = new AddRackEquipmenEditForm(m_addRackEquipmentRecord))
                {
                    editForm.Barcode = m_rackEquipment != null ? m_rackEquipment.Barcode : "";
                    if (ShowDialogForm(editForm) == DialogResult.OK)
                    {
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        UpdateQuickList();
                    }
                }
            }
        }

        /// <summary>
        /// Open is enabled only while a list item has focus, so the handler it shares with
        /// activation always has an item to open.
        /// </summary>
        private void c_contextMenu_Popup(object sender, EventArgs e)
        {
            CatalogItemSelectionListItem item = c_listRecently.FocusedItem as CatalogItemSelectionListItem;
            c_mnuOpen.Enabled = item != null;
        }
    }
}
