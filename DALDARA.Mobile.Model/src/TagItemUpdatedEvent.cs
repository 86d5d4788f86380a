/*
 * Applies a change to a tag item when dispatched, and the constructor rejects null. Every cached
 * tag item that matches is brought up to date with the event's copy. The tag catalog is not
 * involved.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class TagItemUpdatedEvent : IDispatchable
    {
        private TagItem m_tagItem;


        public TagItemUpdatedEvent(TagItem tagItem)
        {
            if (tagItem == null)
                throw new ArgumentNullException("tagItem");

            m_tagItem = tagItem;
        }


        public void DoAccomplish()
        {
            IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);
            foreach (TagItem tagItem in tagItems)
                tagItem.Updated(m_tagItem);
        }
    }
}
