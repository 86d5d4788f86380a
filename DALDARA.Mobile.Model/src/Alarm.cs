/*
 * Holds one alarm's state and lazily resolves the device or equipment it points at, registering
 * each fetched object in IdentifiableRegistryCache. The identifying fields change only through
 * Updated, which copies a newer snapshot of the same alarm, or UpdateAssociation, which repoints
 * it at other equipment. Both then call ClearData so the next getter refetches with the new ids,
 * and both fire OnUpdated. AlarmCreatedEvent pushes snapshots in through Updated, and
 * DeviceAttachedEvent repoints alarms through UpdateAssociation.
 */
using System;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class Alarm : Identifiable<String>
    {
        /// <summary>
        /// Stores the raw values, so null strings are kept here and become empty strings only in
        /// the property getters.
        /// </summary>
        public Alarm(String identifier, AlarmState state, AlarmSeverity severity, DateTime timeOccurred, DateTime timeResolved, String description, String recommendedAction, String sensorId, String deviceId, AlarmEquipmentType alarmEquipmentType, Guid equipmentId)
            : base(identifier)
        {
            m_state = state;
            m_severity = severity;
            m_timeOccurred = timeOccurred;
            m_timeResolved = timeResolved;
            m_description = description;
            m_recommendedAction = recommendedAction;
            m_sensorId = sensorId;
            m_deviceId = deviceId;
            m_alarmEquipmentType = alarmEquipmentType;
            m_equipmentId = equipmentId;
        }

        public AlarmState State { get { return m_state; } }
        public AlarmSeverity Severity { get { return m_severity; } }
        public DateTime TimeOccurred { get { return m_timeOccurred; } }
        public DateTime TimeResolved { get { return m_timeResolved; } }
        /// <summary>
        /// The string getters never return null; a null field reads as an empty string.
        /// </summary>
        public String Description { get { return (m_description != null)? m_description : ""; } }
        public String RecommendedAction { get { return (m_recommendedAction != null) ? m_recommendedAction : ""; } }
        public String SensorId { get { return (m_sensorId != null) ? m_sensorId : "" ; } }
        public String DeviceId { get { return (m_deviceId != null) ? m_deviceId : "" ; } }
        public AlarmEquipmentType AlarmEquipmentType { get { return m_alarmEquipmentType; } }
        public Guid EquipmentId { get { return m_equipmentId; } }

        /// <summary>
        /// The signal is created on first access. An alarm whose signal nobody has read still has a
        /// null signal, so Deleted and Updated skip firing.
        /// </summary>
        public Signal<Alarm> OnDeleted
        {
            get
            {
                if (m_onDeleted == null)
                {
                    m_onDeleted = new Signal<Alarm>();
                }
                return m_onDeleted;
            }
        }
        public Signal<Alarm> OnUpdated
        {
            get
            {
                if (m_onUpdated == null)
                {
                    m_onUpdated = new Signal<Alarm>();
                }
                return m_onUpdated;
            }
        }
        
        /// <summary>
        /// Fetches the device once and keeps it. A null from DataSource is not kept, so the next
        /// call asks again. The query uses the raw m_deviceId, which may be null, rather than the
        /// DeviceId property.
        /// </summary>
        public Device GetDevice()
        {
            if (m_device == null)
            {
                m_device= DataSource.GetDevice(m_deviceId);

                if (m_device != null)
                {
                    // Registering the device lets later dispatched events find this instance
                    // through IdentifiableRegistryCache.Find and update it in place.
                    IdentifiableRegistryCache.Add(m_device);
                }
            }
            return m_device;
        }

        /// <summary>
        /// Fetches only when the alarm is tied to floor equipment. For any other equipment type it
        /// returns null, because the field is set only under this check and is cleared by ClearData
        /// whenever the type changes.
        /// </summary>
        public FloorEquipment GetFloorEquipment()
        {
            if (m_alarmEquipmentType == AlarmEquipmentType.FloorEquipment && m_floorEquipment == null)
            {
                m_floorEquipment = DataSource.GetFloorEquipment(m_equipmentId);

                if (m_floorEquipment != null)
                {
                    IdentifiableRegistryCache.Add(m_floorEquipment);
                }
            }
            return m_floorEquipment;
        }

        public RackEquipment GetRackEquipment()
        {
            if (m_alarmEquipmentType == AlarmEquipmentType.RackEquipment && m_rackEquipment == null)
            {
                m_rackEquipment = DataSource.GetRackEquipment(m_equipmentId);

                if (m_rackEquipment != null)
                {
                    IdentifiableRegistryCache.Add(m_rackEquipment);
                }
            }
            return m_rackEquipment;
        }

        /// <summary>
        /// Shares m_rackEquipment with GetRackEquipment and fetches through the same DataSource
        /// call. It differs only in the equipment type it requires before loading.
        /// </summary>
        public RackEquipment GetRackEquipmentContainer()
        {
            if (m_alarmEquipmentType == AlarmEquipmentType.RackEquipmentContainer && m_rackEquipment == null)
            {
                m_rackEquipment = DataSource.GetRackEquipment(m_equipmentId);

                if (m_rackEquipment != null)
                {
                    IdentifiableRegistryCache.Add(m_rackEquipment);
                }
            }
            return m_rackEquipment;
        }

        public RackEquipmentContainerItem GetBlade()
        {
            if (m_alarmEquipmentType == AlarmEquipmentType.Blade && m_blade == null)
            {
                m_blade = DataSource.GetRackEquipmentContainerItem(m_equipmentId);

                if (m_blade != null)
                {
                    IdentifiableRegistryCache.Add(m_blade);
                }
            }
            return m_blade;
        }

        /// <summary>
        /// Drops all cached lookups so the getters reload them using the current m_deviceId and
        /// m_equipmentId.
        /// </summary>
        internal void ClearData()
        {
            m_device = null;
            m_floorEquipment = null;
            m_rackEquipment = null;
            m_blade = null;
        }

        /// <summary>
        /// The deleted alarm is registered even when its identifier differs from this one, but
        /// OnDeleted fires only for a matching identifier.
        /// </summary>
        internal void Deleted(Alarm alarm)
        {
            IdentifiableRegistryCache.Add(alarm);
            if (Identifier == alarm.Identifier && m_onDeleted != null)
            {
                m_onDeleted.Fire(alarm);
            }
        }

        /// <summary>
        /// Ignores snapshots of other alarms. The source's string properties are read, so null
        /// strings in the snapshot arrive here as empty strings.
        /// </summary>
        internal void Updated(Alarm alarm)
        {
            if (Identifier == alarm.Identifier)
            {
                m_state = alarm.State;
                m_severity = alarm.Severity;
                m_timeOccurred = alarm.TimeOccurred;
                m_timeResolved = alarm.TimeResolved;
                m_description = alarm.Description;
                m_recommendedAction = alarm.RecommendedAction;
                m_sensorId = alarm.SensorId;
                m_deviceId = alarm.DeviceId;
                m_alarmEquipmentType = alarm.AlarmEquipmentType;
                m_equipmentId = alarm.m_equipmentId;
                // Must come after the id copies, because any cached device or equipment may belong
                // to the old ids.
                ClearData();

                if (m_onUpdated != null)
                {
                    // Fires with this instance, not the snapshot, so subscribers see the refreshed
                    // object they already hold.
                    m_onUpdated.Fire(this);
                }
            }
        }

        /// <summary>
        /// Repoints the alarm at other equipment and leaves its other fields untouched.
        /// DeviceAttachedEvent calls it when a device is attached to equipment.
        /// </summary>
        internal void UpdateAssociation(AlarmEquipmentType alarmEquipmentType, Guid equipmentId)
        {
            m_alarmEquipmentType = alarmEquipmentType;
            m_equipmentId = equipmentId;
            ClearData();

            if (m_onUpdated != null)
            {
                m_onUpdated.Fire(this);
            }
        }

        private AlarmState m_state;
        private AlarmSeverity m_severity;
        private DateTime m_timeOccurred;
        private DateTime m_timeResolved;
        private String m_description;
        private String m_recommendedAction;
        private String m_sensorId;
        private String m_deviceId;
        private AlarmEquipmentType m_alarmEquipmentType;
        private Guid m_equipmentId;
        private Device m_device;
        private FloorEquipment m_floorEquipment;
        private RackEquipment m_rackEquipment;
        private RackEquipmentContainerItem m_blade;
        private Signal<Alarm> m_onDeleted;
        private Signal<Alarm> m_onUpdated;
    }
}
