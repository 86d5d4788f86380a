/*
 * Loads the last saved log-on settings into the form, checks the user's input, and logs on through
 * ModelFacade with either a web service adapter or a local SQL Compact adapter. On success it
 * saves the settings and sets DialogResult to OK. Menu handlers toggle password masking and open
 * the SSL certificate list, About and help forms. The SSL check box switches the port between 80
 * and 443.
 */
using System;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.SQLCompact;
using DALDARA.Mobile.WebService;
using System.Reflection;
using System.IO;
using DALDARA.Mobile.Controls;

namespace DALDARA.Mobile.MainApplication
{
    public partial class LogOnForm : BaseForm
    {
        /// <summary>
        /// Filled from saved settings in the constructor and overwritten from the text boxes on
        /// each OK press, before the log-on result is known, so after a failed attempt it holds the
        /// rejected values and password.
        /// </summary>
        private LogOnIdentity m_loginIdentity;

        /// <summary>
        /// Runs InitializeComponent first so the controls exist before the saved values are written
        /// into them.
        /// </summary>
        public LogOnForm()
        {
            InitializeComponent();

            // Get last saved login identity
            m_loginIdentity = new LogOnIdentity();
            Configurator configurator = new Configurator();
            configurator.LoadLoginIdentitySettings(m_loginIdentity);

            // UI logic using login identity
            c_txtServer.Text = m_loginIdentity.Server;
            // The saved SSL flag is set after the port, so the check-state handler sees the saved
            // port and may rewrite it if it is 80 or 443.
            c_txtPort.Text = m_loginIdentity.Port;
            c_txtUsername.Text = m_loginIdentity.UserName;
            c_chkSsl.Checked = m_loginIdentity.UseSSL;

            // Get last saved state of local mode checkbox
            c_chkLocal.Enabled = File.Exists(SQLCompactFiles.DatabaseFile);
            // Local mode can be offered only when the local database file exists; otherwise the
            // check box keeps its unchecked default and the saved setting is not read.
            if (c_chkLocal.Enabled)
            {
                c_chkLocal.Checked = configurator.LoadLocalModeSetting();
            }
            
            // Focus on password edit
            if ((!string.IsNullOrEmpty(m_loginIdentity.Server) && !string.IsNullOrEmpty(m_loginIdentity.Port) && !string.IsNullOrEmpty(m_loginIdentity.UserName)))
            {
                // Password gets focus only when all three saved fields are non-empty, so a
                // returning user only has to type the password.
                c_txtPassword.Focus();
            }                            
        }

        /// <summary>
        /// Disable local mode option after connection lost.
        /// </summary>
        public void DisableModeOption()
        {
            // Unchecked before disabling, so the next OK press builds a WebServiceAdapter.
            c_chkLocal.Checked = false;
            c_chkLocal.Enabled = false;
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            // Handled reports whether help opened; the base handler still runs either way.
            e.Handled = HelpManager.OpenHelp(HelpTopic.LogOn);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Overrides the base handling with nothing, so an alarm passed to this form is ignored.
        /// </summary>
        protected override void OnViewAlarm(Alarm alarm)
        {
            // no-op
        }

        private void c_mnuMenu_Click(object sender, EventArgs e)
        {
            c_contextForm.Show(this, ContextLocation.LowerRight);
        }

        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            // The wait cursor is disposed on every exit path, including the early returns after a
            // failed check.
            using(new WaitCursor())
            {
                // Validates input                
                if (string.IsNullOrEmpty(c_txtServer.Text))
                {
                    MessageBox.Show(Resources.StrLogOnErrorAddress, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Fields are checked in screen order; the first empty one shows its message and
                // stops, so at most one message appears per press.
                if (string.IsNullOrEmpty(c_txtPort.Text))
                {
                    MessageBox.Show(Resources.StrLogOnErrorPort, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (string.IsNullOrEmpty(c_txtUsername.Text))
                {
                    MessageBox.Show(Resources.StrLogOnErrorUsername, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                if (string.IsNullOrEmpty(c_txtPassword.Text))
                {
                    MessageBox.Show(Resources.StrLogOnErrorPassword, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // Create login identity from user input
                m_loginIdentity.Server = c_txtServer.Text;
                m_loginIdentity.Port = c_txtPort.Text;
                m_loginIdentity.UserName = c_txtUsername.Text;
                m_loginIdentity.Password = c_txtPassword.Text;
                m_loginIdentity.UseSSL = c_chkSsl.Checked;

                // Create data source adapter based on connection type
                IDataSourceAdapter dataSourceAdapter;
                // The check box picks the adapter: unchecked means the web service, checked means
                // the local database.
                if (!c_chkLocal.Checked)
                {
                    dataSourceAdapter = new WebServiceAdapter();
                }
                else
                {
                    dataSourceAdapter = new SQLCompactAdapter();
                }

                // Check if login successful
                LogOnResult result = ModelFacade.LogOn(m_loginIdentity, dataSourceAdapter);
                // On failure nothing more happens here; DialogResult stays unset and the form
                // stays open.
                if (result.Success)
                {
                    // Verify CoreVersion matches client Version
                    if (result.CoreVersion != Assembly.GetExecutingAssembly().GetName().Version.ToString())
                    {
                        // A version mismatch is logged and shown as a warning, but the log-on
                        // still goes on to save settings and close.
                        TraceEx.WriteLine(string.Format("Client/Server version missmatch. Client version is {0}, Server version is {1}.", Assembly.GetExecutingAssembly().GetName().Version.ToString(), result.CoreVersion), false);
                        MessageBox.Show(Resources.StrClientVersionError, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    }

                    // Save valid login identity
                    Configurator configurator = new Configurator();
                    configurator.SaveLoginIdentitySettings(m_loginIdentity);

                    // Save local mode selection
                    configurator.SaveLocalModeSetting(ModelFacade.DataSourceAdapter is SQLCompactAdapter);

                    // Dialog result success to main application
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void c_mnuShowPassword_Click(object sender, EventArgs e)
        {
            c_mnuShowPassword.Checked = !c_mnuShowPassword.Checked;
            // '\0' turns masking off and shows the password as typed; '*' hides it again.
            c_txtPassword.PasswordChar = c_mnuShowPassword.Checked ? '\0' : '*';
        }

        private void c_mnuSslCertificates_Click(object sender, EventArgs e)
        {
            using (SslCertificateListForm form = new SslCertificateListForm())
            {
                ShowDialogForm(form);
            }
        }

        private void c_mnuAbout_Click(object sender, EventArgs e)
        {
            using(AboutForm form = new AboutForm(null, m_loginIdentity))
            {
                ShowDialogForm(form);
            }
        }

        private void c_chkSsl_CheckStateChanged(object sender, EventArgs e)
        {
            // Only the two default ports are switched; a custom port such as 8443 is left as
            // typed. Example: port "80", SSL checked, becomes "443".
            if (c_txtPort.Text == "443" || c_txtPort.Text == "80")
            {
                c_txtPort.Text = c_chkSsl.Checked ? "443" : "80";
            }
        }

        private void c_mnuHelp_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                if (!HelpManager.OpenHelp(HelpTopic.LogOn))
                {
                    MessageBox.Show(Resources.StrHelpError, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                }
            }
        }
    }
}
