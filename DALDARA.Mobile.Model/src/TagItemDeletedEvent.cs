/*
 * Applies the deletion of a tag item when dispatched, and the constructor rejects null. The tag
 * catalog is notified first. Then each cached tag item matching the event's copy is brought up to
 * date with it and marked deleted.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class TagItemDeletedEvent : IDispatchable
    {
        private TagItem m_tagItem;


        public TagItemDeletedEvent(TagItem tagItem)
        {
            if (tagItem == null)
                throw new ArgumentNullException("tagItem");

            m_tagItem = tagItem;
        }


        public void DoAccomplish()
        {
            ModelFacade.TagCatalog.TagItemDeleted(m_tagItem);

            IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);
            foreach (TagItem tagItem in tagItems)
            {
                tagItem.Updated(m_tagItem);
                tagItem.Deleted(m_tagItem);
            }
        }
    }
}
