/*
 * Gives access to the product catalog through one lazily created instance, reached via
 * GetInstance. Recently used catalog items are tracked in two forms: an identifier list that
 * always exists, and an item list that GetRecentItems fills from DataSource on demand and
 * ClearData drops. AddToRecentItems updates whichever form is loaded, rebuilding the identifiers
 * from the items when the items are present. Category and filtered item queries go to DataSource
 * on every call, with no caching.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class ProductCatalog
    {
        private static ProductCatalog s_singelton;

        private List<Guid> m_recentItemsIdentifierList;
        private IdentifiableList<CatalogItem> m_recentItemsList;

        #region internal Methods

        internal static ProductCatalog GetInstance()
        {
            if (s_singelton == null)
            {
                s_singelton = new ProductCatalog();
            }
            return s_singelton;
        }

        private ProductCatalog()
        {
            m_recentItemsIdentifierList = new List<System.Guid>();
        }

        /// <summary>
        /// Returns the live identifier list rather than a copy, so callers see later changes.
        /// </summary>
        public ICollection<Guid> RecentItemsIdentifierList
        {
            get { return m_recentItemsIdentifierList; }
        }

        /// <summary>
        /// Null items are ignored. Otherwise the item moves to the front, and the last entry is
        /// dropped when the count exceeds maxSize, one entry per call. Example with maxSize 3:
        /// [a,b,c] plus d gives [d,a,b], and adding b then gives [b,d,a].
        /// </summary>
        public void AddToRecentItems(CatalogItem item, int maxSize)
        {
            if (item != null)
            {
                if (m_recentItemsList != null)
                {
                    m_recentItemsList.Remove(item);
                    m_recentItemsList.Insert(0, item);

                    if (m_recentItemsList.Count > maxSize)
                    {
                        m_recentItemsList.RemoveAt(m_recentItemsList.Count - 1);
                    }

                    // Rebuilds the identifiers from the items so both lists keep the same order.
                    m_recentItemsIdentifierList.Clear();

                    foreach (CatalogItem recentItem in m_recentItemsList)
                    {
                        m_recentItemsIdentifierList.Add(recentItem.Identifier);
                    }
                }
                else
                {
                    
                    m_recentItemsIdentifierList.Remove(item.Identifier);
                    m_recentItemsIdentifierList.Insert(0, item.Identifier);

                    if (m_recentItemsIdentifierList.Count > maxSize)
                    {
                        m_recentItemsIdentifierList.RemoveAt(m_recentItemsIdentifierList.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the items for the stored identifiers once. A null result is not cached and yields
        /// an empty read-only list.
        /// </summary>
        public IList<CatalogItem> GetRecentItems()
        {
            if (m_recentItemsList == null)
            {
                var recentItems = DataSource.GetSelectedCatalogItems(m_recentItemsIdentifierList);

                if (null != recentItems)
                {
                    m_recentItemsList = new IdentifiableList<CatalogItem>(recentItems);
                }
                else
                {
                    return new IdentifiableList<CatalogItem>().AsReadOnly();
                }
            }

            return m_recentItemsList.AsReadOnly();
        }

        public IList<CatalogCategory> GetCatalogCategories(IComparer<CatalogCategory> comparison)
        {
            // Asks DataSource for a category built from empty strings and keeps the First part of
            // the result as the category list; a null result gives an empty list.
            var allCategories = DataSource.GetCatalogItems(new CatalogCategory("",""));
            var catalogCategoryList = allCategories != null ? allCategories.First : new List<CatalogCategory>();
            if(comparison != null)
            {
                catalogCategoryList.Sort(comparison);
            }
            return catalogCategoryList.AsReadOnly();
        }

        public IList<CatalogItem> GetFilteredCatalogItems(string filterText, IComparer<CatalogItem> comparison)
        {
            var catalogItemList = DataSource.GetFilteredCatalogItems(filterText);

            if(catalogItemList == null)
            {
                catalogItemList = new List<CatalogItem>();
            }
            
            if(comparison != null)
            {
                catalogItemList.Sort(comparison);
            }
           
            return catalogItemList.AsReadOnly();
        }

        /// <summary>
        /// Only the loaded items are dropped; the identifiers stay, so GetRecentItems reloads the
        /// same recent set.
        /// </summary>
        internal void ClearData()
        {
            m_recentItemsList = null;
        }
        #endregion
    }
}
