/*
 * Carries the creation of a tag item, rejecting null. DoAccomplish first passes the new item to
 * the tag catalog, then refreshes every cached TagItem that the registry matches to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class TagItemCreatedEvent : IDispatchable
	{
		private TagItem m_tagItem;

		public TagItemCreatedEvent(TagItem tagItem)
		{
			if (tagItem == null)
			{
				throw new ArgumentNullException("tagItem");
			}

			m_tagItem = tagItem;
		}

		public void DoAccomplish()
		{
			ModelFacade.TagCatalog.TagItemCreated(m_tagItem);

			IList<TagItem> tagItems = IdentifiableRegistryCache.Find<TagItem>(m_tagItem);

			foreach (TagItem tagItem in tagItems)
			{
				tagItem.Updated(m_tagItem);
			}
		}
	}
}
