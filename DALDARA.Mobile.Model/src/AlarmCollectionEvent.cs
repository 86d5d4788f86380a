/*
 * Holds an alarm collection, rejected if null at construction, and when dispatched through
 * DoAccomplish passes that same collection to the model facade's alarm monitor.
 */
using System;
using System.Collections.Generic;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.Model
{
    public class AlarmCollectionEvent : IDispatchable
    {
        private ICollection<Alarm> m_alarms;

        public AlarmCollectionEvent(ICollection<Alarm> alarms)
        {
            if (alarms == null)
                throw new ArgumentNullException("alarms");

            m_alarms = alarms;
        }

        public void DoAccomplish()
        {
            ModelFacade.AlarmMonitor.SetAlarmCollection(m_alarms);
        }
    }
}
