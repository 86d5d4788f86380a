/*
 * Propagates the adding of a tag item to a tag category to every cached copy of both objects. Both
 * arguments are required. DoAccomplish first refreshes each registered copy of the category and
 * tells it about the new item. It then refreshes each registered copy of the item and tells it
 * which category it joined.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class TagItemAddedEvent : IDispatchable
    {
        private TagItem m_tagCategory;
        private TagItem m_tagItem;

        public TagItemAddedEvent(TagItem tagCategory, TagItem tagItem)
        {
            if (tagCategory == null)
            {
                throw new ArgumentNullException("tagCategory");
            }
            if (tagItem == null)
            {
                throw new ArgumentNullException("tagItem");
            }
            m_tagCategory = tagCategory;
            m_tagItem = tagItem;
        }

        public void DoAccomplish()
        {
            // Find returns every registered object that shares the category's identity; each copy
            // gets Updated before TagItemAdded is called on it.
            IList<TagItem> tagCategories = IdentifiableRegistryCache.Find<TagItem>(m_tagCategory);
            foreach (TagItem tagCategory in tagCategories)
            {
                tagCategory.Updated(m_tagCategory);
                tagCategory.TagItemAdded(m_tagItem);
            }

            // The item's copies are handled second, in the same refresh-then-notify order as the
            // category's copies.
            IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);
            foreach (TagItem tagItem in tagItems)
            {
                tagItem.Updated(m_tagItem);
                tagItem.AddedToTagCategory(m_tagCategory);
            }
        }
    }
}
