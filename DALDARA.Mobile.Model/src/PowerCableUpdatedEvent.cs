/*
 * IDispatchable event that passes a power cable to Updated on every cached PowerCable with the
 * same identifier; the constructor rejects null.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class PowerCableUpdatedEvent : IDispatchable
    {
        private PowerCable m_powerCable;

        public PowerCableUpdatedEvent(PowerCable powerCable)
        {
            if (powerCable == null)
            {
                throw new ArgumentNullException("powerCable");
            }
            m_powerCable = powerCable;
        }

        public void DoAccomplish()
        {
            // An empty result means no instance is cached, so nothing is updated.
            IList<PowerCable> powerCables = IdentifiableRegistryCache.Find<PowerCable>(m_powerCable);
            foreach (PowerCable powerCable in powerCables)
            {
                powerCable.Updated(m_powerCable);
            }
        }
    }
}
