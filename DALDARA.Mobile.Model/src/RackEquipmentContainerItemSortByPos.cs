/*
 * Orders container items by ascending bay position through subtraction; positions 2 and 5 give 2 -
 * 5 = -3.
 */
using System.Collections;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
	public class RackEquipmentContainerItemSortByPos : IComparer<RackEquipmentContainerItem>
	{
		public int	Compare(RackEquipmentContainerItem x, RackEquipmentContainerItem y)
		{
			return x.BayPositionNumber - y.BayPositionNumber;
		}
	}
}
