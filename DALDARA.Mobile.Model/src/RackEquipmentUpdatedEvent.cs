/*
 * Pushes a changed RackEquipment to every cached object with the same identity. DoAccomplish looks
 * up the matching instances in IdentifiableRegistryCache and calls Updated on each one with the
 * new data.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class RackEquipmentUpdatedEvent : IDispatchable
    {
        private RackEquipment m_rackEquipment;

        public RackEquipmentUpdatedEvent(RackEquipment rackEquipment)
        {
            // A null argument is rejected here, so DoAccomplish always has a key to look up.
            if (rackEquipment == null)
                throw new ArgumentNullException("rackEquipment");

            m_rackEquipment = rackEquipment;
        }

        public void DoAccomplish()
        {
            IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
            foreach (RackEquipment rackEquipment in rackEquipments)
                rackEquipment.Updated(m_rackEquipment);
        }
    }
}
