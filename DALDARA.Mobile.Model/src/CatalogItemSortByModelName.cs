/*
 * Orders catalog items by model name with String.Compare, which is culture-sensitive; null names
 * sort first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class CatalogItemSortByModelName : IComparer<CatalogItem>
	{
		public int Compare(CatalogItem x, CatalogItem y)
		{
			return String.Compare(x.ModelName, y.ModelName);
		}
	}
}
