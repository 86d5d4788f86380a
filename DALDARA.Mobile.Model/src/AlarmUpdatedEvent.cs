/*
 * Carries a changed alarm into the model: when dispatched, each cached Alarm instance found for
 * its identifier copies the new state from the carried alarm through Updated.
 */
using DALDARA.Mobile.Foundation;
using System.Collections.Generic;
using System;

namespace DALDARA.Mobile.Model
{
    public class AlarmUpdatedEvent : IDispatchable
    {
        public AlarmUpdatedEvent(Alarm alarm)
        {
            if (alarm == null)
            {
                throw new ArgumentNullException("alarm");
            }
            m_alarm = alarm;
        }

        public void DoAccomplish()
        {
            IList<Alarm> alarms = IdentifiableRegistryCache.Find<Alarm>(m_alarm);
            foreach (Alarm alarm in alarms)
            {
                alarm.Updated(m_alarm);
            }
        }

        private Alarm m_alarm;

    }
}
