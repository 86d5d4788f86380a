/*
 * A dialog that searches the product catalog by free text and lets the user pick one catalog item
 * to add as equipment. The search button runs a catalog query sorted by model name, then keeps
 * only the item types that fit the context given to the constructor: a rack equipment (with or
 * without a family), a floor equipment, or neither. Activating a result, or choosing Select from
 * its context menu, stores that catalog item and closes the dialog with OK, so callers read
 * CatalogItem after that result. The context menu enables Select only while a result has focus.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;


namespace DALDARA.Mobile.MainApplication
{
    public partial class AddRackEquipmentSearchForm : BaseForm
    {
        #region constructors

        /// <summary>
        /// Either argument may be null; the search handler checks the rack equipment first, then
        /// the floor equipment, to choose which catalog types to list.
        /// </summary>
        public AddRackEquipmentSearchForm(FloorEquipment floorEquipment, RackEquipment rackEquipment)
        {
            InitializeComponent();
			m_floorEquipment = floorEquipment;
            m_rackEquipment = rackEquipment;
        }
        				
        #endregion

        #region public properties
       
        /// <summary>
        /// Stays null until a result is activated; it is set just before DialogResult becomes OK.
        /// </summary>
        public CatalogItem CatalogItem
        {
            get { return m_catalogItem; }
        }

		#endregion
	
		#region BaseForm implementation
		
		/// <summary>
		/// Marks the event handled only when HelpManager reports that it opened the AddEquipment
		/// topic, then lets the base form run.
		/// </summary>
		protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);
            base.OnOpenHelp(e);
        }
			
		#endregion
	
		#region private event handlers

        /// <summary>
        /// Rebuilds the result list from the current search text; the list keeps the model-name
        /// order the query returns.
        /// </summary>
        private void c_btnSearch_Click(object sender, System.EventArgs e)
        {
            using (WaitCursor waitCursor = new WaitCursor())
            {
                IList<CatalogItem> catalogItems = ModelFacade.ProductCatalog.GetFilteredCatalogItems(c_txtSearch.Text.Trim(), new CatalogItemSortByModelName());
                IList<CatalogItem> filteredCatalogItems = new List<CatalogItem>();

                // BeginUpdate here and EndUpdate below batch the redraw; Clear drops the previous
                // search's results.
                c_listResults.BeginUpdate();
                c_listResults.Items.Clear();

                if (m_rackEquipment != null)
                {
                    // A rack with a family accepts only container items whose Family equals it,
                    // e.g. rack family "A" keeps a container item of family "A" and drops one of
                    // family "B".
                    if (!String.IsNullOrEmpty(m_rackEquipment.Family))
                    {
                        foreach (CatalogItem catalogItem in catalogItems)
                        {
                            if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem)
                            {
                                // Items are matched by the Family value of the blade type.
                                if (((CatalogItemBlade)catalogItem).Family == m_rackEquipment.Family)
                                {
                                    // Items are first collected into a separate list so each
                                    // catalog item is added once, by that list's equality check.
                                    if (!filteredCatalogItems.Contains(catalogItem))
                                    {
                                        filteredCatalogItems.Add(catalogItem);
                                    }
                                }
                            }
                        }
                        foreach (CatalogItem catalogItem in filteredCatalogItems)
                        {
                            // Each collected item is wrapped for display, skipping one the list
                            // already reports as present.
                            if (!c_listResults.Items.Contains(new CatalogItemSelectionListItem(catalogItem)))
                            {
                                c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                        }
                    }
                    else
                    {
                        // A container rack without a family accepts only blades that are container
                        // items and themselves have no family.
                        if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                        {
                            foreach (CatalogItem catalogItem in catalogItems)
                            {
                                CatalogItemBlade catalogItemBlade = catalogItem as CatalogItemBlade;
                                if (catalogItemBlade != null && catalogItemBlade.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem && string.IsNullOrEmpty(catalogItemBlade.Family))
                                {
                                    if (!filteredCatalogItems.Contains(catalogItem))
                                    {
                                        filteredCatalogItems.Add(catalogItem);
                                    }
                                }
                            }
                            foreach (CatalogItem catalogItem in filteredCatalogItems)
                            {
                                if (!c_listResults.Items.Contains(new CatalogItemSelectionListItem(catalogItem)))
                                {
                                    c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                                }
                            }
                        }
                        else
                        {
                            // A rack of any other type, with no family, lists plain rack
                            // equipment, containers and container items alike.
                            foreach (CatalogItem catalogItem in catalogItems)
                            {
                                if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipment)
                                {
                                    c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                                }
                                if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                                {
                                    c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                                }
                                if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem)
                                {
                                    c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                                }
                            }
                        }
                    }
                }
                else 
                {
                    // With only floor equipment, container items are left out; just rack equipment
                    // and containers are listed.
                    if (m_floorEquipment != null)
                    {
                        foreach (CatalogItem catalogItem in catalogItems)
                        {
                            if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipment)
                            {
                                c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                            if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                            {
                                c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                        }
                    }
                    else
                    {
                        // With no equipment given, all three rack equipment types are listed.
                        foreach (CatalogItem catalogItem in catalogItems)
                        {
                            if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipment)
                            {
                                c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                            if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                            {
                                c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                            if (catalogItem.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem)
                            {
                                c_listResults.Items.Add(new CatalogItemSelectionListItem(catalogItem));
                            }
                        }
                    }
                }
                        
                // Called inside the using block, so the wait cursor stays until the list is
                // redrawn.
                c_listResults.EndUpdate();
            }
        }

        /// <summary>
        /// Shared by the list's ItemActivate and the Select menu's Click; with no focused result
        /// nothing is stored and the dialog stays open.
        /// </summary>
        private void c_listResults_ItemActivate(object sender, System.EventArgs e)
        {
            CatalogItemSelectionListItem catalogItemSelectionListItem = c_listResults.FocusedItem as CatalogItemSelectionListItem;
            if (catalogItemSelectionListItem != null)
            {
                m_catalogItem = catalogItemSelectionListItem.CatalogItem;
                // Setting DialogResult closes the dialog when it is shown modally.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Since the context menu hides disabled items, Select is hidden rather than greyed when no
        /// result has focus.
        /// </summary>
        private void c_contextMenu_Popup(object sender, EventArgs e)
        {
            CatalogItemSelectionListItem catalogItemSelectionListItem = c_listResults.FocusedItem as CatalogItemSelectionListItem;
            c_mnuSelect.Enabled = catalogItemSelectionListItem != null;
        }

		#endregion

		#region Nested classes
		
		/// <summary>
		/// List row that keeps its catalog item so the handlers can return it.
		/// </summary>
		class CatalogItemSelectionListItem : SelectionListItem
        {
            #region constructors

            public CatalogItemSelectionListItem(CatalogItem catalogItem)
            {
                m_catalogItem = catalogItem;

                Header = m_catalogItem.ModelName;
                // The footer shows manufacturer and part number as "Manufacturer, PartNumber";
                // with only one present it shows that one, and with neither the footer is left
                // unset.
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

				// Every result row uses the same image.
				Image = Properties.Resources.ImgEquipmentStageExisting;
            }
            				
            #endregion

            #region public properties

            public CatalogItem CatalogItem
            {
                get { return m_catalogItem; }
            }

            #endregion

            #region private fields

            private CatalogItem m_catalogItem;

            #endregion
        }

		#endregion
	
		#region private fields
		
        private CatalogItem m_catalogItem;
        /// <summary>
        /// The floor equipment is only consulted when no rack equipment was given.
        /// </summary>
        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
		
		#endregion
	}
}
