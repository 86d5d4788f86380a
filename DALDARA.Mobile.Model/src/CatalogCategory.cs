/*
 * Represents a node in a catalog tree, with a backslash-separated path built from its parent's
 * path and its own name. Child categories and catalog items come from one
 * DataSource.GetCatalogItems call, made lazily by whichever getter runs first, and both lists are
 * cached together. When given a comparer, the getters sort the cached lists in place. They return
 * read-only wrappers over those lists, so a later sort reorders lists a caller already holds.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class CatalogCategory
    {
        /// <summary>
        /// For example, ("Servers", "Blades") gives the path Servers\Blades. A null or empty parent
        /// path gives just the name, and a null name becomes empty.
        /// </summary>
        public CatalogCategory(String categoryPath, String categoryName) 
        {
            m_categoryPath = new StringBuilder();
            if (!String.IsNullOrEmpty(categoryPath))
            {
                m_categoryPath.Append(categoryPath);
                m_categoryPath.Append('\\');
            }
            m_categoryName = (categoryName ?? "");
            m_categoryPath.Append(m_categoryName);
        }

        public String CategoryPath
        {
            get
            {
                return m_categoryPath.ToString();
            }
        }

        public String CategoryName 
        {
            get 
            { 
               return m_categoryName; 
            } 
        }

        public IList<CatalogCategory> GetCatalogCategories(IComparer<CatalogCategory> comparison)
        {
            if (m_subCategories == null)
            {
                ValuePair<List<CatalogCategory>, List<CatalogItem>> result = DataSource.GetCatalogItems(this);
                // A null result is not cached. An empty list is returned now, and the next call
                // asks DataSource again.
                if (result == null)
                {
                    List<CatalogCategory> temp = new List<CatalogCategory>();
                    return temp.AsReadOnly();
                }
                m_subCategories = result.First;
                m_subItems = result.Second;
            }

            if (comparison != null)
            {
                // Sorting changes the cached list itself, so the order persists for later calls
                // made without a comparer.
                m_subCategories.Sort(comparison);
            }
            return m_subCategories.AsReadOnly();
        }

        /// <summary>
        /// Returns the child categories only when at least one direct catalog item has the given
        /// rack equipment type; otherwise it returns an empty list. With no items at all, the
        /// result is also empty.
        /// </summary>
        public IList<CatalogCategory> GetCatalogCategories(RackEquipmentType rackEquipmentType, IComparer<CatalogCategory> comparison)
        {
            if (m_subCategories == null)
            {
                ValuePair<List<CatalogCategory>, List<CatalogItem>> result = DataSource.GetCatalogItems(this);
                if (result == null)
                {
                    List<CatalogCategory> temp = new List<CatalogCategory>();
                    return temp.AsReadOnly();
                }

                m_subCategories = result.First;
                m_subItems = result.Second;
            }

            bool matched = false;
            foreach (CatalogItem item in m_subItems)
            {
                if (item.RackEquipmentType == rackEquipmentType)
                {
                    matched = true;
                }
            }

            if (!matched)
            {
                return new List<CatalogCategory>().AsReadOnly();
            }

            if (comparison != null)
            {
                m_subCategories.Sort(comparison);
            }
            return m_subCategories.AsReadOnly();
        }

        /// <summary>
        /// A null rackEquipment skips the family filter. Otherwise every direct item must be a
        /// CatalogItemBlade, since each is cast. The categories are returned only if some item's
        /// Family equals the equipment's Family.
        /// </summary>
        public IList<CatalogCategory> GetCatalogCategories(RackEquipment rackEquipment, IComparer<CatalogCategory> comparison)
        {
            if (m_subCategories == null)
            {
                ValuePair<List<CatalogCategory>, List<CatalogItem>> result = DataSource.GetCatalogItems(this);
                if (result == null)
                {
                    List<CatalogCategory> temp = new List<CatalogCategory>();
                    return temp.AsReadOnly();
                }

                m_subCategories = result.First;
                m_subItems = result.Second;
            }

            if (rackEquipment != null)
            {
                bool matched = false;
                foreach (CatalogItem item in m_subItems)
                {
                    CatalogItemBlade blade = (CatalogItemBlade)item;
                    if (blade.Family== rackEquipment.Family)
                    {
                        matched = true;
                    }
                }

                if (!matched)
                {
                    return new List<CatalogCategory>().AsReadOnly();
                }
            }

            if (comparison != null)
            {
                m_subCategories.Sort(comparison);
            }
            return m_subCategories.AsReadOnly();
        }

        public IList<CatalogItem> GetCatalogItems(IComparer<CatalogItem> comparison)
        {
            // Checks m_subItems rather than m_subCategories. Both are assigned from the same
            // result, so either getter fills both caches.
            if (m_subItems == null)
            {
                ValuePair<List<CatalogCategory>, List<CatalogItem>> result = DataSource.GetCatalogItems(this);
                if (result == null)
                {
                    List<CatalogItem> temp = new List<CatalogItem>();
                    return temp.AsReadOnly();
                }
                m_subCategories = result.First;
                m_subItems = result.Second;
            }

            if (comparison != null)
            {
                m_subItems.Sort(comparison);
            }
            return m_subItems.AsReadOnly();
        }

        private StringBuilder m_categoryPath;
        private String m_categoryName;
        private List<CatalogCategory> m_subCategories;
        private List<CatalogItem> m_subItems;
    }
}
