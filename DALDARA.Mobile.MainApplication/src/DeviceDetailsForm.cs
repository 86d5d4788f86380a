using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;

using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{

    /// <summary>
    /// Form to display detailed information about an MDS device.
    /// </summary>
    public partial class DeviceDetailsForm : BaseForm
    {
        private Device m_device;
        private Connection<Device> m_deviceUpdatedConnection;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="device">Device to display.</param>
        public DeviceDetailsForm(Device device)
        {
            InitializeComponent();
            m_device = device;
            m_deviceUpdatedConnection = m_device.OnUpdated.Connect(HandleDeviceUpdated);
            HandleDeviceUpdated(m_device);
        }

        /// <summary>
        /// Called when [closed].
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (m_deviceUpdatedConnection != null)
            {
                m_deviceUpdatedConnection.Dispose();
            }
        }

        /// <summary>
        /// Called when [open help].
        /// </summary>
        /// <param name="e">The <see cref="DALDARA.Mobile.MainApplication.BaseForm.OpenHelpEventArgs"/> instance containing the event data.</param>
        protected override void OnOpenHelp(BaseForm.OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Handles the device updated event.
        /// </summary>
        /// <param name="device">The device.</param>
        private void HandleDeviceUpdated(Device device)
        {
            this.Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.StrDetailsFormat, m_device.Name);
            this.c_txtLabel.Text = m_device.Name;
            this.c_txtLocation.Text = m_device.Location;
            this.c_txtModel.Text = m_device.ModelName;
            this.c_txtHostname.Text = m_device.HostName;
            this.c_txtIpAddress.Text = m_device.IPAddress;
            this.c_txtSerialNumber.Text = m_device.SerialNumber;
        }


        /// <summary>
        /// Handles the Click event of the c_mnuLaunchToDevice control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void c_mnuLaunchToDevice_Click(object sender, EventArgs e)
        {
            string uri = m_device.GetDeviceUri();
            if (!string.IsNullOrEmpty(uri))
            {
                Process.Start("xdg-open", uri);
            }
        }
    }
}
