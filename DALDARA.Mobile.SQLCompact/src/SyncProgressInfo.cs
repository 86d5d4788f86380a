/*
 * Packs one sync progress snapshot (progress type, current and max counts, step) with a Signal
 * target, so that firing the signal waits until DoAccomplish is called.
 */
using System.Data.SqlServerCe;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.WebService;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.SQLCompact
{
    /// <summary>
    /// Immutable from outside this assembly: fields are set only by the internal constructor and
    /// exposed through get-only properties.
    /// </summary>
    public class SyncProgressInfo
    {
        private SyncProgressType m_progressType;
        private int m_current;
        private int m_max;
        private SyncStepType m_syncStepType;

        internal SyncProgressInfo(SyncProgressType progressType, int current, int max, SyncStepType syncStepType)
        {
            this.m_progressType = progressType;
            this.m_current = current;
            this.m_max = max;
            this.m_syncStepType = syncStepType;
        }

        public SyncProgressType ProgressType {get {return this.m_progressType;}}
        public int Current {get {return this.m_current;}}
        public int Max {get {return this.m_max;}}
        public SyncStepType StepType { get { return this.m_syncStepType; } }
    }

    internal class SyncProgressEvent : IDispatchable
    {
        private Signal<SyncProgressInfo> m_eventTarget;
        private SyncProgressInfo m_eventArguments;

        internal SyncProgressEvent(Signal<SyncProgressInfo> eventTarget, SyncProgressInfo eventArguments)
        {
            this.m_eventTarget = eventTarget;
            this.m_eventArguments = eventArguments;
        }

        public void DoAccomplish()
        {
            // Casting to object forces a reference null check, skipping any == overload Signal may
            // define; with no target the snapshot is dropped without error.
            if ((object)this.m_eventTarget != null)
                this.m_eventTarget.Fire(this.m_eventArguments);
        }
    }

}
