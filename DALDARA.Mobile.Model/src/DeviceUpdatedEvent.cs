/*
 * Dispatches a device change by passing the event's device snapshot to Updated on every cached
 * Device the registry cache returns for it. This way, objects already handed out show the new
 * values.
 */
using DALDARA.Mobile.Foundation;
using System.Collections.Generic;
using System;

namespace DALDARA.Mobile.Model
{
    public class DeviceUpdatedEvent : IDispatchable
    {
        public DeviceUpdatedEvent(Device device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            m_device = device;
        }

        public void DoAccomplish()
        {
            IList<Device> cachedDevices = IdentifiableRegistryCache.Find<Device>(m_device);
            foreach (Device device in cachedDevices)
            {
                device.Updated(m_device);
            }
        }

        private Device m_device;
    }
}
