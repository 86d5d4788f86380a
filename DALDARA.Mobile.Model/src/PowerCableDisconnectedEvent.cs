/*
 * Carries the news that a power cable was unplugged between a distributor and a consumer. When
 * dispatched, it applies this to every cached instance of the three objects, and the constructor
 * requires all three. DoAccomplish handles the distributor, then the consumer, then the cable.
 * Each match is first brought up to date with the event's copy and then records the disconnection.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class PowerCableDisconnectedEvent : IDispatchable
    {
        private RackEquipment m_powerDistributor;
        private RackEquipment m_powerConsumer;
        private PowerCable m_powerCable;

        public PowerCableDisconnectedEvent(RackEquipment powerDistributor, RackEquipment powerConsumer, PowerCable powerCable)
        {
            if (powerDistributor == null)
                throw new ArgumentNullException("powerDistributor");

            if (powerConsumer == null)
                throw new ArgumentNullException("powerConsumer");

            if (powerCable == null)
                throw new ArgumentNullException("powerCable");

            m_powerDistributor = powerDistributor;
            m_powerConsumer    = powerConsumer;
            m_powerCable       = powerCable;
        }


        public void DoAccomplish()
        {
            IList<RackEquipment> powerDistributors = IdentifiableRegistryCache.Find<RackEquipment>(m_powerDistributor);
            foreach (RackEquipment powerDistributor in powerDistributors)
            {
                powerDistributor.Updated(m_powerDistributor);
                // The distributor and the consumer instances are both told about the same cable.
                powerDistributor.DisconnectedFromPowerCable(m_powerCable);
            }

            IList<RackEquipment> powerConsumers = IdentifiableRegistryCache.Find<RackEquipment>(m_powerConsumer);
            foreach (RackEquipment powerConsumer in powerConsumers)
            {
                powerConsumer.Updated(m_powerConsumer);
                powerConsumer.DisconnectedFromPowerCable(m_powerCable);
            }

            IList<PowerCable> powerCables = IdentifiableRegistryCache.Find<PowerCable>(m_powerCable);
            foreach (PowerCable powerCable in powerCables)
            {
                powerCable.Updated(m_powerCable);
                // The cable side is told only of the consumer; the distributor is not passed to
                // the cable instances.
                powerCable.DisconnectedFromEquipment(m_powerConsumer);
            }
        }
    }
}
