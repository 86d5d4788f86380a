/*
 * Read-only record of one sync issue: its type and a string array of details, both set once by the
 * internal constructor.
 */
namespace DALDARA.Mobile.SQLCompact
{
    public class SyncIssueInfo
    {
        private SyncIssueType m_issueType;
        private string[] m_details;

        internal SyncIssueInfo( SyncIssueType issueType, string[] details )
        {
            m_issueType = issueType;
            m_details = details;
        }

        public SyncIssueType IssueType
        {
            get
            {
                return m_issueType;
            }
        }

        public string[] Details
        {
            get
            {
                // Returns the stored array itself, which may be null, so callers can change its
                // elements.
                return m_details;
            }
        }
    }
}
