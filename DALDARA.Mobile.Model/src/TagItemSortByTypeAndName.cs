/*
 * Orders tag items with every category before every tag, then by name under current culture rules.
 * Two categories, or two tags, compare by Name alone.
 */
using System;
using System.Collections.Generic;

namespace DALDARA.Mobile.Model
{
    public class TagItemSortByTypeAndName : IComparer<TagItem>
    {
        public int Compare(TagItem x, TagItem y)
        {
            if (x.TagType == TagType.Category && y.TagType == TagType.Tag)
            {
                return -1;
            }
            if (x.TagType == TagType.Tag && y.TagType == TagType.Category)
            {
                return 1;
            }
            return String.Compare(x.Name, y.Name, StringComparison.CurrentCulture);
        }
    }
}
