/*
 * Carries a power connection between a distributor, a consumer and a cable, all of which must be
 * non-null at construction. When dispatched, it finds every registered instance matching each
 * object and copies the event's state into it through Updated. It then links each instance: both
 * pieces of equipment are told of the cable, and the cable is told of the consumer only.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class PowerCableConnectedEvent : IDispatchable
    {
        private RackEquipment m_powerDistributor;
        private RackEquipment m_powerConsumer;
        private PowerCable m_powerCable;

        public PowerCableConnectedEvent(RackEquipment powerDistributor, RackEquipment powerConsumer, PowerCable powerCable)
        {
            if (powerDistributor == null)
                throw new ArgumentNullException("powerDistributor");

            if (powerConsumer == null)
                throw new ArgumentNullException("powerConsumer");

            if (powerCable == null)
                throw new ArgumentNullException("powerCable");

            m_powerDistributor = powerDistributor;
            m_powerConsumer = powerConsumer;
            m_powerCable = powerCable;
        }

        public void DoAccomplish()
        {
            // Each instance is refreshed with Updated before it is linked to the cable.
            var powerDistributorList = IdentifiableRegistryCache.Find<RackEquipment>(m_powerDistributor);
            foreach (var item in powerDistributorList)
            {
                item.Updated(m_powerDistributor);
                item.ConnectedToPowerCable(m_powerCable);
            }

            var powerConsumerList = IdentifiableRegistryCache.Find<RackEquipment>(m_powerConsumer);
            foreach (var item in powerConsumerList)
            {
                item.Updated(m_powerConsumer);
                item.ConnectedToPowerCable(m_powerCable);
            }

            // Only the consumer is passed to the cable instances; the distributor is not.
            var powerCableList = IdentifiableRegistryCache.Find<PowerCable>(m_powerCable);
            foreach (var item in powerCableList)
            {
                item.Updated(m_powerCable);
                item.ConnectedToEquipment(m_powerConsumer);
            }
        }
    }
}
