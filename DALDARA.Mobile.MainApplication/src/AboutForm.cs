/*
 * Fills in an about screen. It shows the client assembly version and, once a logon result exists,
 * the server and user names and the state of the core, capacity and change modules. Everything is
 * set once in the constructor, after InitializeComponent has created the controls.
 */
using System;
using System.Windows.Forms;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;
using System.Globalization;

namespace DALDARA.Mobile.MainApplication
{
    public partial class AboutForm : BaseForm
    {
        /// <summary>
        /// Kept from the constructor; its Server and UserName are read only when a logon result is
        /// supplied.
        /// </summary>
        private LogOnIdentity m_loginIdentity;
        public AboutForm(LogOnResult logOnResult, LogOnIdentity loginIdentity)
        {
            InitializeComponent();

            m_loginIdentity = loginIdentity;

            c_picBoxAbout.Image = Resources.ImgMobile;
            c_picBoxCoreModule.Image = Resources.ImgOperationsLicens;

            c_lblClientVersion.Text = 
                String.Format(CultureInfo.CurrentCulture, Properties.Resources.StrClientVersionFormat,
                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);

            // With a null logon result, only the logo, the core module image and the client
            // version are set here; the other controls keep the visibility they got from the form
            // resources.
            if(logOnResult != null)
            {
                c_picBoxCoreModule.Visible = true;
                c_picBoxChangeModule.Visible = true;
                c_picBoxCapacityModule.Visible = true;
                c_lbServer.Visible = true;
                c_lbUser.Visible = true;
                c_lbServerName.Text = m_loginIdentity.Server;
                c_lbUserName.Text = m_loginIdentity.UserName;
                c_lblServerFeatures.Visible = true;
                c_lblCoreModule.Visible = true;
                c_lblCoreModule.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrCoreModuleFormat,
                    logOnResult.CoreVersion);
                c_lblCapacityModule.Visible = true;
                c_lblChangeModule.Visible = true;


                // An enabled feature shows its version; a disabled one shows the disabled image, a
                // greyed-out label, and StrLicensNone in place of a version number.
                if (logOnResult.CapacityFeatureEnabled)
                {
                    c_picBoxCapacityModule.Image = Resources.ImgCapacityLicensEnabled;
                    c_lblCapacityModule.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrCapacityModuleFormat,
                        logOnResult.CapacityVersion);
                }
                else
                {
                    c_picBoxCapacityModule.Image = Resources.ImgCapacityLicensDisabled;
                    c_lblCapacityModule.Enabled = false;
                    c_lblCapacityModule.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrCapacityModuleFormat, Resources.StrLicensNone);
                }

                // Follows the same enabled/disabled pattern as the capacity module above.
                if (logOnResult.ChangeFeatureEnabled)
                {
                    c_picBoxChangeModule.Image = Resources.ImgChangeLicensEnabled;
                    c_lblChangeModule.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrChangeModuleFormat,
                        logOnResult.ChangeVersion);
                }
                else
                {
                    c_picBoxChangeModule.Image = Resources.ImgChangeLicensDisabled;
                    c_lblChangeModule.Enabled = false;
                    c_lblChangeModule.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrChangeModuleFormat, Resources.StrLicensNone);
                }
            }
        }
    }
}
