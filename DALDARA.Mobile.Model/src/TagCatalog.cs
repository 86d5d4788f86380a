/*
 * Shared catalog of tag items, loaded from DataSource on first request and kept until ClearData
 * drops it. Create and delete notifications keep the loaded list in step, register the tag in
 * IdentifiableRegistryCache and fire lazily created signals. A null m_tags means the catalog is
 * not loaded, and every method checks for that. The file also holds a comparer that orders catalog
 * categories by name.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;
using System.Data.SqlServerCe;

namespace DALDARA.Mobile.Model
{
    public class TagCatalog
    {
        private static TagCatalog s_singelton;
        /// <summary>
        /// Null until GetTagItems loads it, and null again after ClearData, which makes the next
        /// GetTagItems call reload it.
        /// </summary>
        private IdentifiableList<TagItem> m_tags;
        private Signal<TagItem> m_onTagItemCreated;
        private Signal<TagItem> m_onTagItemDeleted;

        internal static TagCatalog GetInstance()
        {
            if (s_singelton == null)
            {
                s_singelton = new TagCatalog();
            }
            return s_singelton;
        }

        private TagCatalog()
        {
        }
        
        #region properties

        public Signal<TagItem> OnTagItemCreated
        {
            get
            {
                if (m_onTagItemCreated == null)
                {
                    m_onTagItemCreated = new Signal<TagItem>();
                }
                return m_onTagItemCreated;
            }
        }

        public Signal<TagItem> OnTagItemDeleted
        {
            get
            {
                if (m_onTagItemDeleted == null)
                {
                    m_onTagItemDeleted = new Signal<TagItem>();
                }
                return m_onTagItemDeleted;
            }
        }

        #endregion

        public IList<TagItem> GetTagItems(IComparer<TagItem> comparison)
        {
            // Lazy load tags
            if (m_tags == null)
            {
                #region Database
                m_tags = DataSource.GetTagItemsInCatalog(null);
                // A null load returns an empty list but leaves m_tags null, so the next call tries
                // the database again.
                if (m_tags == null)
                {
                    List<TagItem> emptyList = new List<TagItem>();
                    return emptyList.AsReadOnly();
                }
                else
                {
                    foreach (TagItem tagItem in m_tags)
                    {
                        // Registering each loaded tag lets later events reach it through
                        // IdentifiableRegistryCache.
                        IdentifiableRegistryCache.Add(tagItem);
                    }
                }
                #endregion
            }

            if (comparison != null)
            {
                // Sorts the cached list in place; tags appended later by TagItemCreated stay at
                // the end until the next call that passes a comparer.
                m_tags.Sort(comparison);
            }
            return m_tags.AsReadOnly();
        }

        internal void ClearData()
        {
            if (m_tags != null)
            {
                foreach (TagItem tagItem in m_tags)
                {
                    tagItem.ClearData();
                }
            }
            // Each tag drops its own data before the list is discarded.
            m_tags = null;
        }

        #region ModelFacade calls for updates

        internal void TagItemCreated(TagItem tagItem)
        {
            IdentifiableRegistryCache.Add(tagItem);

            // If catalog is currently cached, update it with this tag
            if (m_tags != null)
            {
                // When the catalog has not been loaded, the tag is only registered and the signal
                // is fired.
                if (!m_tags.Contains(tagItem))
                {
                    m_tags.Add(tagItem); // this will likely break our sorting of the collection (we assume no new tagitems so we dont resort everytime we update)
                }
            }

            if (m_onTagItemCreated != null)
            {
                m_onTagItemCreated.Fire(tagItem);
            }
        }

        internal void TagItemDeleted(TagItem tagItem)
        {
            // The deleted tag is still registered, so later events can still find this instance.
            IdentifiableRegistryCache.Add(tagItem);

            // Remove this tag from cache if present
            if (m_tags != null)
            {
                m_tags.Remove(tagItem);
            }

            if (m_onTagItemDeleted != null)
            {
                m_onTagItemDeleted.Fire(tagItem);
            }
        }

        #endregion
    }


    /// <summary>
    /// Derives from Comparer&lt;T&gt; rather than implementing IComparer&lt;T&gt; like the other
    /// comparers, and orders by CategoryName with current-culture rules.
    /// </summary>
    public class CatalogCategorySortByName : Comparer<CatalogCategory>
    {
        public override int Compare(CatalogCategory x, CatalogCategory y)
        {
            return String.Compare(x.CategoryName, y.CategoryName, StringComparison.CurrentCulture);
        }
    }

}
