/*
 * Carries a changed rack equipment container item, and the constructor rejects null. When
 * dispatched, it brings every cached instance that matches the item up to date with the event's
 * copy.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class RackEquipmentContainerItemUpdatedEvent : IDispatchable
    {
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;

        public RackEquipmentContainerItemUpdatedEvent(RackEquipmentContainerItem rackEquipmentContainerItem)
        {
            if (rackEquipmentContainerItem == null)
                throw new ArgumentNullException("rackEquipmentContainerItem");

            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
        }

        public void DoAccomplish()
        {
            // Only objects already in IdentifiableRegistryCache are reached; this event does not
            // add any.
            IList<RackEquipmentContainerItem> rackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
            foreach (RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItems)
                rackEquipmentContainerItem.Updated(m_rackEquipmentContainerItem);
        }
    }
}
