/*
 * Lets the user browse the product catalog one category level at a time and pick a catalog item to
 * add as rack equipment. The constructor chooses what to list from which arguments are null. With
 * a rack equipment container, the list is narrowed to blade categories and items whose family
 * matches the container's family. Activating a category opens a nested instance of this form for
 * that category. When that nested dialog returns OK, its chosen item is copied up and this form
 * also closes with OK, so the choice passes back through every level to the caller, who reads
 * CatalogItem.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
	public class AddRackEquipmentBrowseForm : BaseForm
	{
		#region CatalogCategorySelectionListItem

		/// <summary>
		/// List row for a category, shown with a folder image; the wrapped category is read back
		/// when the row is activated to open the next level.
		/// </summary>
		private class CatalogCategorySelectionListItem : SelectionListItem
		{
			public CatalogCategorySelectionListItem(CatalogCategory catalogCategory)
			{
				m_catalogCategory = catalogCategory;

				Header = m_catalogCategory.CategoryName;
				Image = Properties.Resources.ImgFolder;
			}

			#region Public Properties

			public CatalogCategory CatalogCategory
			{
				get { return m_catalogCategory; }
			}

			#endregion

			private CatalogCategory m_catalogCategory;
		}

		#endregion
		#region CatalogItemSelectionListItem

		private class CatalogItemSelectionListItem : SelectionListItem
		{
			public CatalogItemSelectionListItem(CatalogItem catalogItem)
			{
				m_catalogItem = catalogItem;

				Header = m_catalogItem.ModelName;
				// The footer combines whatever is present: Manufacturer "M" with PartNumber "P"
				// gives "M, P", only "M" gives "M", and with neither the Footer is left unset.
				if (!String.IsNullOrEmpty(m_catalogItem.PartNumber) && !String.IsNullOrEmpty(m_catalogItem.Manufacturer))
				{
					Footer = String.Format("{0}, {1}", m_catalogItem.Manufacturer, m_catalogItem.PartNumber);
				}
				else if (!String.IsNullOrEmpty(m_catalogItem.Manufacturer))
				{
					Footer = m_catalogItem.Manufacturer;
				}
				else if (!String.IsNullOrEmpty(m_catalogItem.PartNumber))
				{
					Footer = m_catalogItem.PartNumber;
				}
				// Blade enclosures get the container image so they stand apart from ordinary
				// equipment in the list.
				if (catalogItem is CatalogItemBladeEnclosure)
				{
					Image = Properties.Resources.ImgEquipmentContainerStageExisting;
				}
				else
				{
					Image = Properties.Resources.ImgEquipmentStageExisting;
				}
			}

			#region Public Properties

			public CatalogItem CatalogItem
			{
				get { return m_catalogItem; }
			}

			#endregion

			private CatalogItem m_catalogItem;
		}

		#endregion

		#region Public Constructors

		/// <summary>
		/// Any of the equipment arguments may be null, and a null category means browsing starts at
		/// the catalog root.
		/// </summary>
		public AddRackEquipmentBrowseForm(FloorEquipment floorEquipment, RackEquipment rackEquipment, RackEquipment rackEquipmentContainer, CatalogCategory catalogCategory)
		{
			InitializeComponent();

			m_floorEquipment = floorEquipment;
			m_rackEquipment = rackEquipment;
			m_rackEquipmentContainer = rackEquipmentContainer;

			using (new WaitCursor())
			{
				// All lists start empty so every branch can pass them to UpdateCatalogList even
				// when it fills only some of them.
				IList<CatalogCategory> catalogCategories = new List<CatalogCategory>();
				IList<CatalogItem> catalogItems = new List<CatalogItem>();
				IList<CatalogCategory> catalogCategoriesFamily = new List<CatalogCategory>();
				IList<CatalogItem> catalogItemsFamily = new List<CatalogItem>();

				if (rackEquipmentContainer != null)
				{
					if (catalogCategory != null)
					{
						catalogCategoriesFamily = catalogCategory.GetCatalogCategories(rackEquipmentContainer, new CatalogCategorySortByName());
						catalogItems = catalogCategory.GetCatalogItems(new CatalogItemSortByModelName());
						foreach (CatalogItem item in catalogItems)
						{
							// The type test comes before the cast in the && chain, so the cast is
							// reached only for container items; Contains keeps each item once.
							if (item.RackEquipmentType == RackEquipmentType.RackEquipmentContainerItem && ((CatalogItemBlade)item).Family == m_rackEquipmentContainer.Family && !catalogItemsFamily.Contains(item))
							{
								catalogItemsFamily.Add(item);
							}
						}
					}
					else
					{
						// At the root with a container, only the category named "Blades" is
						// examined, and no loose items are collected.
						catalogCategories = ModelFacade.ProductCatalog.GetCatalogCategories(new CatalogCategorySortByName());
						foreach (CatalogCategory tempCatalogCategory in catalogCategories)
						{
							if (tempCatalogCategory.CategoryName == "Blades")
							{
								IList<CatalogCategory> subCategories = tempCatalogCategory.GetCatalogCategories(new CatalogCategorySortByName());
								// A subcategory is listed once, however many of its items match
								// the container's family.
								if (subCategories.Count > 0)
								{
									foreach (CatalogCategory subCategory in subCategories)
									{
										IList<CatalogItem> item = subCategory.GetCatalogItems(null);
										foreach (CatalogItem tempItem in item)
										{
											if (((CatalogItemBlade)tempItem).Family == m_rackEquipmentContainer.Family && !catalogCategoriesFamily.Contains(subCategory))
											{
												catalogCategoriesFamily.Add(subCategory);
											}
										}
									}
								}
								else
								{
									// With no subcategories, "Blades" itself is listed when any of
									// its direct items matches the family.
									IList<CatalogItem> tempCatalogItems = tempCatalogCategory.GetCatalogItems(new CatalogItemSortByModelName());
									foreach (CatalogItem tempItem in tempCatalogItems)
									{
										if (((CatalogItemBlade)tempItem).Family == m_rackEquipmentContainer.Family && !catalogCategoriesFamily.Contains(tempCatalogCategory))
										{
											catalogCategoriesFamily.Add(tempCatalogCategory);
										}
									}
								}
							}
						}
					}

					// At the root, catalogItemsFamily is still empty here, so only categories are
					// shown.
					UpdateCatalogList(floorEquipment, rackEquipmentContainer, catalogCategoriesFamily, catalogItemsFamily);
				}
				else if (floorEquipment != null)
				{
					if (catalogCategory != null)
					{
						catalogCategories = catalogCategory.GetCatalogCategories(new CatalogCategorySortByName());
						catalogItems = catalogCategory.GetCatalogItems(new CatalogItemSortByModelName());

						UpdateCatalogList(floorEquipment, rackEquipmentContainer, catalogCategories, catalogItems);
					}
					else
					{
						// Floor equipment at the root lists every top-level category except
						// "Blades", and adds the rows directly instead of calling
						// UpdateCatalogList.
						IList<CatalogCategory> temp = ModelFacade.ProductCatalog.GetCatalogCategories(new CatalogCategorySortByName());
						foreach (CatalogCategory everyCatalog in temp)
						{
							if (everyCatalog.CategoryName != "Blades")
							{
								c_listBrowse.Items.Add(new CatalogCategorySelectionListItem(everyCatalog));
							}
						}
					}
				}
				else
				{
					// With neither floor equipment nor a container, the category's contents, or
					// the root categories, are listed unfiltered.
					if (catalogCategory != null)
					{
						catalogCategories = catalogCategory.GetCatalogCategories(new CatalogCategorySortByName());
						catalogItems = catalogCategory.GetCatalogItems(new CatalogItemSortByModelName());
					}
					else
					{
						catalogCategories = ModelFacade.ProductCatalog.GetCatalogCategories(new CatalogCategorySortByName());
					}
					UpdateCatalogList(floorEquipment, rackEquipmentContainer, catalogCategories, catalogItems);
				}
			}
		}

		/// <summary>
		/// Appends categories first, then items, so folders appear above items in each list. Floor
		/// equipment without an enclosure hides container items. Every other case adds everything
		/// it is given.
		/// </summary>
		public void UpdateCatalogList(FloorEquipment floorEquipment, RackEquipment bladeEnclosure, IList<CatalogCategory> catalogCategories, IList<CatalogItem> catalogItems)
		{
			// BeginUpdate and EndUpdate batch the additions so the list redraws once.
			c_listBrowse.BeginUpdate();
			
			if (floorEquipment != null)
			{
				if (bladeEnclosure != null)
				{
					foreach (CatalogCategory catalogCategory in catalogCategories)
					{
						c_listBrowse.Items.Add(new CatalogCategorySelectionListItem(catalogCategory));
					}
					foreach (CatalogItem catalogItem in catalogItems)
					{
						c_listBrowse.Items.Add(new CatalogItemSelectionListItem(catalogItem));
					}
				}
				else
				{
					foreach (CatalogCategory catalogCategory in catalogCategories)
					{
						c_listBrowse.Items.Add(new CatalogCategorySelectionListItem(catalogCategory));
					}
					foreach (CatalogItem catalogItem in catalogItems)
					{
						// Container items such as blades are dropped, because without an enclosure
						// there is nothing to hold them.
						if (catalogItem.RackEquipmentType != RackEquipmentType.RackEquipmentContainerItem)
						{
							c_listBrowse.Items.Add(new CatalogItemSelectionListItem(catalogItem));
						}
					}
				}
			}
			else
			{
				foreach (CatalogCategory catalogCategory in catalogCategories)
				{
					c_listBrowse.Items.Add(new CatalogCategorySelectionListItem(catalogCategory));
				}
				foreach (CatalogItem catalogItem in catalogItems)
				{
					c_listBrowse.Items.Add(new CatalogItemSelectionListItem(catalogItem));
				}
			}
			c_listBrowse.EndUpdate();
		}

		#endregion
		#region Public Properties

		/// <summary>
		/// Stays null unless an item was chosen here or in a nested browse dialog that returned OK.
		/// </summary>
		public CatalogItem CatalogItem
		{
			get { return m_catalogItem; }
		}

		#endregion

		protected override void OnOpenHelp(OpenHelpEventArgs e)
		{
			e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);

			base.OnOpenHelp(e);
		}

		#region Private Event Handlers

		/// <summary>
		/// Also wired to the context menu's Open/Select item, so both paths behave the same way.
		/// </summary>
		private void c_listBrowse_ItemActivate(
			object sender,
			EventArgs e)
		{
			// FocusedItem may be null when the menu is used with nothing focused; neither type
			// test matches then, and nothing happens.
			SelectionListItem item = c_listBrowse.FocusedItem;

			if (item is CatalogCategorySelectionListItem)
			{
				// Browse into the catalog category

				using (AddRackEquipmentBrowseForm dialog = new AddRackEquipmentBrowseForm(m_floorEquipment, m_rackEquipment, m_rackEquipmentContainer, ((CatalogCategorySelectionListItem)item).CatalogCategory))
				{
					// Only an OK from the nested level closes this level; cancelling there leaves
					// the user on this category.
					if (ShowDialogForm(dialog) == DialogResult.OK)
					{
						m_catalogItem = dialog.CatalogItem;

						DialogResult = DialogResult.OK;
					}
				}
			}
			else if (item is CatalogItemSelectionListItem)
			{
				// Select the catalog item

				m_catalogItem = ((CatalogItemSelectionListItem)item).CatalogItem;

				// Setting DialogResult closes this modal form and returns OK to the caller or to
				// the parent browse level.
				DialogResult = DialogResult.OK;
			}
		}

		private void c_contextMenu_Popup(
			object sender,
			EventArgs e)
		{
			SelectionListItem item = c_listBrowse.FocusedItem;

			if (item is CatalogItemSelectionListItem)
			{
				// The label tells the user whether activating the row picks an item or opens a
				// category.
				c_mnuOpenSelect.Text = Properties.Resources.StrSelect;
			}
			else
			{
				c_mnuOpenSelect.Text = Properties.Resources.StrOpen;
			}

			// With no focused row, the item is disabled, and HideDisabledMenuItems on the context
			// menu hides it.
			c_mnuOpenSelect.Enabled = (item != null);
		}

		#endregion
		#region Private Member Variables

		private CatalogItem m_catalogItem = null;
		private FloorEquipment m_floorEquipment = null;
		/// <summary>
		/// Not used for filtering here; it is only passed on to nested browse dialogs so each level
		/// has the same context.
		/// </summary>
		private RackEquipment m_rackEquipment = null;
		/// <summary>
		/// Its Family drives the blade filtering in the constructor.
		/// </summary>
		private RackEquipment m_rackEquipmentContainer = null;

		#endregion
		#region Windows Forms Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit Dispose, not during
			// finalization.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private MainMenu c_mnuMain;
		private SelectionList c_listBrowse;
		private VerticalScrollBar c_scrollBrowse;
		private ContextMenuEx c_contextMenu;
		private MenuItem c_mnuOpenSelect;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmentBrowseForm));
			this.c_mnuMain = new System.Windows.Forms.MainMenu();
			this.c_listBrowse = new DALDARA.Mobile.Controls.SelectionList();
			this.c_contextMenu = new DALDARA.Mobile.Controls.ContextMenuEx();
			this.c_mnuOpenSelect = new System.Windows.Forms.MenuItem();
			this.c_scrollBrowse = new DALDARA.Mobile.Controls.VerticalScrollBar();
			this.SuspendLayout();
			// 
			// c_listBrowse
			// 
			resources.ApplyResources(this.c_listBrowse, "c_listBrowse");
			this.c_listBrowse.CheckBoxes = false;
			this.c_listBrowse.ContextMenu = this.c_contextMenu;
			this.c_listBrowse.Name = "c_listBrowse";
			this.c_listBrowse.SelectedIndex = -1;
			this.c_listBrowse.TabStop = false;
			this.c_listBrowse.TransparentImageColor = System.Drawing.Color.White;
			this.c_listBrowse.VerticalScrollBar = this.c_scrollBrowse;
			this.c_listBrowse.ItemActivate += new System.EventHandler(this.c_listBrowse_ItemActivate);
			// 
			// c_contextMenu
			// 
			this.c_contextMenu.HideDisabledMenuItems = true;
			this.c_contextMenu.MenuItems.Add(this.c_mnuOpenSelect);
			this.c_contextMenu.Popup += new System.EventHandler(this.c_contextMenu_Popup);
			// 
			// c_mnuOpenSelect
			// 
			resources.ApplyResources(this.c_mnuOpenSelect, "c_mnuOpen");
			this.c_mnuOpenSelect.Click += new System.EventHandler(this.c_listBrowse_ItemActivate);
			// 
			// c_scrollBrowse
			// 
			resources.ApplyResources(this.c_scrollBrowse, "c_scrollBrowse");
			this.c_scrollBrowse.Name = "c_scrollBrowse";
			this.c_scrollBrowse.TabStop = false;
			this.c_scrollBrowse.Value = 0;
			// 
			// AddRackEquipmentBrowseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Gainsboro;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.c_listBrowse);
			this.Controls.Add(this.c_scrollBrowse);
			this.Menu = this.c_mnuMain;
			this.Name = "AddEquipmentBrowseForm";
			this.Controls.SetChildIndex(this.c_scrollBrowse, 0);
			this.Controls.SetChildIndex(this.c_listBrowse, 0);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
