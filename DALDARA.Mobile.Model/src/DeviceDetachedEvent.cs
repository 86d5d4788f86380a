/*
 * Carries the news that a device was detached from a piece of equipment and applies it when
 * dispatched. Each constructor rejects nulls and stores the device with one of three equipment
 * kinds, leaving the other two fields null. DoAccomplish takes the branch for whichever kind was
 * stored and finds every cached object matching the event's copy. It brings each one up to date
 * with that copy and removes the device from it. It then clears the equipment link on each alarm
 * that names the device.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class DeviceDetachedEvent : IDispatchable
    {
        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;
        private Device m_device;

        public DeviceDetachedEvent(FloorEquipment floorEquipment, Device device)
        {
            if (floorEquipment == null)
                throw new ArgumentNullException("floorEquipment");

            if (device == null)
                throw new ArgumentNullException("device");

            m_floorEquipment = floorEquipment;
            m_device         = device;
        }

        public DeviceDetachedEvent(RackEquipment rackEquipment, Device device)
        {
            if (rackEquipment == null)
                throw new ArgumentNullException("rackEquipment");

            if (device == null)
                throw new ArgumentNullException("device");

            m_rackEquipment = rackEquipment;
            m_device        = device;
        }

        public DeviceDetachedEvent(RackEquipmentContainerItem rackEquipmentContainerItem, Device device)
        {
            if (rackEquipmentContainerItem == null)
                throw new ArgumentNullException("rackEquipmentContainerItem");

            if (device == null)
                throw new ArgumentNullException("device");

            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
            m_device                     = device;
        }


        /// <summary>
        /// The first two branches test for floor and rack equipment; anything else is taken to be a
        /// container item. This holds because every constructor sets exactly one of the three
        /// fields.
        /// </summary>
        public void DoAccomplish()
        {
            if (m_floorEquipment != null)
            {
                IList<FloorEquipment> floorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);
                foreach (FloorEquipment floorEquipment in floorEquipments)
                {
                    // Updated runs before DeviceRemoved, so each instance takes on the event's
                    // state before the device is taken off it.
                    floorEquipment.Updated(m_floorEquipment);
                    floorEquipment.DeviceRemoved(m_device);
                }
            }

            else if (m_rackEquipment != null)
            {
                IList<RackEquipment> rackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
                foreach (RackEquipment rackEquipment in rackEquipments)
                {
                    rackEquipment.Updated(m_rackEquipment);
                    rackEquipment.DeviceRemoved(m_device);
                }
            }

            else
            {
                IList<RackEquipmentContainerItem> rackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in rackEquipmentContainerItems)
                {
                    rackEquipmentContainerItem.Updated(m_rackEquipmentContainerItem);
                    rackEquipmentContainerItem.DeviceRemoved(m_device);
                }
            }


            // Alarms are matched by comparing their DeviceId with the device's Identifier. A
            // matching alarm is kept, but its association is set to None with an empty Guid.
            IList<Alarm> alarms = ModelFacade.AlarmMonitor.GetAlarms(null);
            foreach (Alarm alarm in alarms)
            {
                if (alarm.DeviceId == m_device.Identifier)
                    alarm.UpdateAssociation(AlarmEquipmentType.None, Guid.Empty);
            }
        }
    }
}
