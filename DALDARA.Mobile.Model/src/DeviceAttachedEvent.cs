/*
 * Dispatches the attachment of a device to floor equipment, rack equipment or a blade. Each
 * constructor sets exactly one equipment target, and DoAccomplish acts only on the non-null one.
 * It refreshes every cached copy of that equipment with the event's snapshot and tells each copy
 * the device was added. It then repoints at that equipment every alarm from the alarm monitor
 * whose DeviceId equals the device's identifier.
 */
using DALDARA.Mobile.Foundation;
using System.Collections.Generic;
using System;

namespace DALDARA.Mobile.Model
{
    public class DeviceAttachedEvent : IDispatchable
    {
        /// <summary>
        /// Both arguments are required. The other two equipment fields stay null, so DoAccomplish
        /// takes only the floor equipment branch.
        /// </summary>
        public DeviceAttachedEvent(FloorEquipment floorEquipment, Device device)
        {
            if (floorEquipment == null)
            {
                throw new ArgumentNullException("floorEquipment");
            }
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            m_floorEquipment = floorEquipment;
            m_device = device;
        }

        public DeviceAttachedEvent(RackEquipment rackEquipment, Device device)
        {
            if (rackEquipment == null)
            {
                throw new ArgumentNullException("rackEquipment");
            }
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            m_rackEquipment = rackEquipment;
            m_device = device;
        }

        public DeviceAttachedEvent(RackEquipmentContainerItem rackEquipmentContainerItem, Device device)
        {
            if (rackEquipmentContainerItem == null)
            {
                throw new ArgumentNullException("rackEquipmentContainerItem");
            }
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            m_rackEquipmentContainerItem = rackEquipmentContainerItem;
            m_device = device;
        }

        public void DoAccomplish()
        {
            if (m_floorEquipment != null)
            {
                IList<FloorEquipment> cachedFloorEquipments = IdentifiableRegistryCache.Find<FloorEquipment>(m_floorEquipment);
                foreach (FloorEquipment floorEquipment in cachedFloorEquipments)
                {
                    // Updated runs before DeviceAdded, so the copy carries the snapshot's state
                    // when its device-added notification goes out.
                    floorEquipment.Updated(m_floorEquipment);
                    floorEquipment.DeviceAdded(m_device);
                }

                IList<Alarm> coreAlarms = ModelFacade.AlarmMonitor.GetAlarms(null);
                foreach (Alarm alarm in coreAlarms)
                {
                    // Each matching alarm gets a new equipment association, which clears its
                    // cached lookups and fires its OnUpdated.
                    if (alarm.DeviceId == m_device.Identifier)
                    {
                        alarm.UpdateAssociation(AlarmEquipmentType.FloorEquipment, m_floorEquipment.Identifier);
                    }
                }
            }

            if (m_rackEquipment != null)
            {
                IList<RackEquipment> cachedRackEquipments = IdentifiableRegistryCache.Find<RackEquipment>(m_rackEquipment);
                foreach (RackEquipment rackEquipment in cachedRackEquipments)
                {
                    rackEquipment.Updated(m_rackEquipment);
                    rackEquipment.DeviceAdded(m_device);
                }

                // The alarm equipment type follows the rack equipment's own type. Plain rack
                // equipment and containers map to their matching alarm types, and any other rack
                // type leaves alarms unchanged.
                if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipment)
                {
                    IList<Alarm> coreAlarms = ModelFacade.AlarmMonitor.GetAlarms(null);
                    foreach (Alarm alarm in coreAlarms)
                    {
                        if (alarm.DeviceId == m_device.Identifier)
                        {
                            alarm.UpdateAssociation(AlarmEquipmentType.RackEquipment, m_rackEquipment.Identifier);
                        }
                    }
                }
                else if (m_rackEquipment.RackEquipmentType == RackEquipmentType.RackEquipmentContainer)
                {
                    IList<Alarm> coreAlarms = ModelFacade.AlarmMonitor.GetAlarms(null);
                    foreach (Alarm alarm in coreAlarms)
                    {
                        if (alarm.DeviceId == m_device.Identifier)
                        {
                            alarm.UpdateAssociation(AlarmEquipmentType.RackEquipmentContainer, m_rackEquipment.Identifier);
                        }
                    }
                }
            }

            if (m_rackEquipmentContainerItem != null)
            {
                IList<RackEquipmentContainerItem> cachedRackEquipmentContainerItems = IdentifiableRegistryCache.Find<RackEquipmentContainerItem>(m_rackEquipmentContainerItem);
                foreach (RackEquipmentContainerItem rackEquipmentContainerItem in cachedRackEquipmentContainerItems)
                {
                    rackEquipmentContainerItem.Updated(m_rackEquipmentContainerItem);
                    rackEquipmentContainerItem.DeviceAdded(m_device);
                }

                IList<Alarm> coreAlarms = ModelFacade.AlarmMonitor.GetAlarms(null);
                foreach (Alarm alarm in coreAlarms)
                {
                    if (alarm.DeviceId == m_device.Identifier)
                    {
                        // A container item is associated as AlarmEquipmentType.Blade, the type
                        // Alarm.GetBlade requires before it loads anything.
                        alarm.UpdateAssociation(AlarmEquipmentType.Blade, m_rackEquipmentContainerItem.Identifier);
                    }
                }
            }
        }

        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
        private RackEquipmentContainerItem m_rackEquipmentContainerItem;
        /// <summary>
        /// Never null; it supplies both the DeviceAdded argument and the identifier matched against
        /// alarms.
        /// </summary>
        private Device m_device;
    }
}
