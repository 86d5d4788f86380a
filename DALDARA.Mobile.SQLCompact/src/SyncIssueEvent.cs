/*
 * Keeps a SyncIssueInfo together with the Signal it belongs to, so that Fire is only called later,
 * when DoAccomplish runs.
 */
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.SQLCompact
{
    internal class SyncIssueEvent : IDispatchable
    {
        private Signal < SyncIssueInfo > m_eventTarget;
        private SyncIssueInfo m_eventArguments;

        internal SyncIssueEvent ( Signal < SyncIssueInfo > eventTarget, SyncIssueInfo eventArguments )
        {
            m_eventTarget = eventTarget;
            m_eventArguments = eventArguments;
        }

        public void DoAccomplish ()
        {
            // A null target makes DoAccomplish do nothing, and the arguments are dropped without
            // error.
            if ( m_eventTarget != null )
            {
                m_eventTarget.Fire ( m_eventArguments );
            }
        }
    }
}
