/*
 * Immutable result of a log-on attempt: a success flag, the user role, three version strings and
 * whether a connection was available, exposed only through read-only properties.
 */
namespace DALDARA.Mobile.Model
{
    public class LogOnResult
    {
        private bool m_success;
        private UserRole m_userRole;
        private string m_coreVersion;
        private string m_changeVersion;
        private string m_capacityVersion;
        private bool m_connectionAvailable;

        /// <summary>
        /// Copies every field from another result; the argument must not be null, since its
        /// properties are read directly.
        /// </summary>
        public LogOnResult(LogOnResult logOnResult)
        {
            m_success = logOnResult.Success;
            m_userRole = logOnResult.UserRole;
            m_coreVersion = logOnResult.CoreVersion;
            m_changeVersion = logOnResult.ChangeVersion;
            m_capacityVersion = logOnResult.CapacityVersion;
            m_connectionAvailable = logOnResult.ConnectionAvailable;
        }

        public LogOnResult(bool success, UserRole userRole, string coreVersion, string changeVersion, string capacityVersion, bool connectionAvailable)
        {
            m_success = success;
            m_userRole = userRole;
            m_coreVersion = coreVersion;
            m_changeVersion = changeVersion;
            m_capacityVersion = capacityVersion;
            m_connectionAvailable = connectionAvailable;
        }

        public bool Success 
        { 
            get { return m_success; } 
        }

        public UserRole UserRole
        {
            get { return m_userRole; }
        }

        public string CoreVersion
        {
            get { return m_coreVersion; }
        }
        public string ChangeVersion
        {
            get { return m_changeVersion; }
        }
        public string CapacityVersion
        {
            get { return m_capacityVersion; }
        }

        public bool ConnectionAvailable
        {
            get { return m_connectionAvailable; }
        }

        public bool ChangeFeatureEnabled
        {
            // The change feature counts as enabled whenever a change version was supplied, meaning
            // the string is neither null nor empty.
            get { return !string.IsNullOrEmpty(m_changeVersion); }
        }

        public bool CapacityFeatureEnabled
        {
            // The same rule as ChangeFeatureEnabled, applied to the capacity version.
            get { return !string.IsNullOrEmpty(m_capacityVersion); }
        }
    }
}
