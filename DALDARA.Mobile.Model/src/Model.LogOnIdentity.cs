/*
 * Holds the server, port, user name, password and SSL flag used to log on, and offers a default
 * constructor, a copy constructor and a full constructor. Getters turn a null string into
 * String.Empty, while setters store any value including null, so reads never return null.
 */
namespace DALDARA.Mobile.Model {

    using System;

    public class LogOnIdentity {

        private String m_server;
        private String m_port;
        private String m_userName;
        private String m_password;
        private Boolean m_useSSL;

        /// <summary>
        /// Defaults are an empty server and empty credentials, port "80", and UseSSL false because
        /// that field keeps its default value.
        /// </summary>
        public LogOnIdentity() {
            m_server = "";
            m_port = "80";
            m_userName = "";
            m_password = "";
        }

        /// <summary>
        /// Copies the fields directly rather than through the getters, so nulls in the source stay
        /// null here; a null argument throws at the first field read.
        /// </summary>
        public LogOnIdentity(LogOnIdentity logOnIdentity) {
            m_server = logOnIdentity.m_server;
            m_port = logOnIdentity.m_port;
            m_userName = logOnIdentity.m_userName;
            m_password = logOnIdentity.m_password;
            m_useSSL = logOnIdentity.m_useSSL;
        }

        /// <summary>
        /// Stores the arguments unchanged; nulls are allowed and read back as String.Empty.
        /// </summary>
        public LogOnIdentity(String server, String port, String userName, String password, Boolean useSSL) {
            m_server = server;
            m_port = port;
            m_userName = userName;
            m_password = password;
            m_useSSL = useSSL;
        }

        public String Server {
            get {
                if (m_server != null) {
                    return m_server;
                }
                return String.Empty;
            }
            set {
                m_server = value;
            }
        }

        /// <summary>
        /// The port is kept as text, not as a number, so no range or format check is made on it.
        /// </summary>
        public String Port {
            get {
                if (m_port != null) {
                    return m_port;
                }
                return String.Empty;
            }
            set {
                m_port = value;
            }
        }

        public String UserName {
            get {
                if (m_userName != null) {
                    return m_userName;
                }
                return String.Empty;
            }
            set {
                m_userName = value;
            }
        }

        public String Password {
            get {
                if (m_password != null) {
                    return m_password;
                }
                return String.Empty;
            }
            set {
                m_password = value;
            }
        }

        public Boolean UseSSL {
            get {
                return m_useSSL;
            }
            set {
                m_useSSL = value;
            }
        }
    }
}
