/*
 * Keeps the shared list of active alarms and announces changes to it through three lazily created
 * signals. A full refresh loads alarms from DataSource and replaces the list through
 * SetAlarmCollection, while AlarmCreated and AlarmDeleted apply single changes. Every alarm that
 * passes through is registered in IdentifiableRegistryCache, so update events can reach it. An XOR
 * of the alarms' TimeOccurred ticks is kept beside the list, and a full replacement fires its
 * signal only when that value changes.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;
using System.Data.SqlServerCe;

namespace DALDARA.Mobile.Model
{
    public class AlarmMonitor
    {
        /// <summary>
        /// Created on the first GetInstance call and then returned to every later caller.
        /// </summary>
        private static AlarmMonitor s_singelton;
        /// <summary>
        /// XOR of TimeOccurred.Ticks over the alarms in m_alarms; each add XORs a value in and each
        /// removal XORs the same value out.
        /// </summary>
        private Int64 m_checksum;
        private IdentifiableList<Alarm> m_alarms;
        private Signal<IList<Alarm>> m_onSetAlarmCollection;
        private Signal<Alarm> m_onAlarmCreated;
        private Signal<Alarm> m_onAlarmDeleted;

        internal static AlarmMonitor GetInstance()
        {
            if (s_singelton == null)
            {
                s_singelton = new AlarmMonitor();
            }
            return s_singelton;
        }
        
        private AlarmMonitor()
        {
            m_alarms = new IdentifiableList<Alarm>();
        }

        #region properties

        public Int32 AlarmCount
        {
            get { return m_alarms.Count; }
        }

        /// <summary>
        /// The signal object exists only once someone has read this property; until then the Fire
        /// calls below are skipped.
        /// </summary>
        public Signal<IList<Alarm>> OnSetAlarmCollection // Details: (IList<Alarm> alarms)
        {
            get
            {
                if (m_onSetAlarmCollection == null)
                {
                    m_onSetAlarmCollection = new Signal<IList<Alarm>>();
                }
                return m_onSetAlarmCollection;
            }
        }

        public Signal<Alarm> OnAlarmCreated // Details:  whatTriggeredSignal, Alarm alarm
        {
            get
            {
                if (m_onAlarmCreated == null)
                {
                    m_onAlarmCreated = new Signal<Alarm>();
                }
                return m_onAlarmCreated;
            }
        }

        public Signal<Alarm> OnAlarmDeleted // Details: whatTriggeredSignal, Alarm alarm
        {
            get
            {
                if (m_onAlarmDeleted == null)
                {
                    m_onAlarmDeleted = new Signal<Alarm>();
                }
                return m_onAlarmDeleted;
            }
        }

        #endregion

        public void RefreshAllActiveAlarms()
        {
            // A null result leaves the current list and checksum untouched.
            IdentifiableList<Alarm> alarms = DataSource.GetAllActiveAlarms();
            if (alarms != null)
            {
                SetAlarmCollection(alarms);
            }
        }

        public IList<Alarm> GetAlarms(IComparer<Alarm> comparison)
        {
            if (comparison != null)
            {
                // Sorts the shared list in place, so the new order persists for later callers that
                // pass no comparer.
                m_alarms.Sort(comparison);
            }
            return m_alarms.AsReadOnly();
        }

        /// <summary>
        /// Lets each alarm drop its own data but keeps the list and checksum as they are.
        /// </summary>
        internal void ClearData()
        {
            foreach (Alarm alarm in m_alarms)
            {
                alarm.ClearData();
            }
        }

        #region ModelFacade calls for updates

        internal void SetAlarmCollection(ICollection<Alarm> alarms)
        {
            // Example: alarms with ticks 5 and 3 give 5 ^ 3 = 6; replacing them with the same two
            // alarms in either order gives 6 again, and no signal fires.
            Int64 previousChecksum = m_checksum;

            m_alarms.Clear();
            m_checksum = 0;

            foreach (Alarm alarm in alarms)
            {
                IdentifiableRegistryCache.Add(alarm);
                m_alarms.Add(alarm);
                m_checksum = m_checksum ^ alarm.TimeOccurred.Ticks;
            }

            if (previousChecksum != m_checksum && m_onSetAlarmCollection != null)
            {
                m_onSetAlarmCollection.Fire(m_alarms.AsReadOnly());
            }
        }

        internal void AlarmCreated(Alarm alarm)
        {
			// assuming if alarm was just created, it hasnt been cached yet
            IdentifiableRegistryCache.Add(alarm);

            // The created signal fires even when the alarm was already in the list; only the list
            // and checksum are guarded against a duplicate.
            if (!m_alarms.Contains(alarm))
            {
                m_alarms.Add(alarm);
                m_checksum = m_checksum ^ alarm.TimeOccurred.Ticks;
            }

            if (m_onAlarmCreated != null)
            {
                m_onAlarmCreated.Fire(alarm);
            }
        }

        internal void AlarmDeleted(Alarm alarm)
        {
            IdentifiableRegistryCache.Add(alarm);
            Alarm extractedAlarm = m_alarms.Extract(alarm);
            if (extractedAlarm !=  null)
            {
                // Uses the stored alarm's ticks rather than the argument's, so the value XORed out
                // matches the one XORed in.
                m_checksum = m_checksum ^ extractedAlarm.TimeOccurred.Ticks;
            }

            if (m_onAlarmDeleted != null)
            {
                m_onAlarmDeleted.Fire(alarm);
            }
        }

        #endregion
    }
}
