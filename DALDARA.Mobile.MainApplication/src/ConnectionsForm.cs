/*
 * Lets the user switch the WiFi and Bluetooth radios on and off and connect or disconnect a
 * Bluetooth ID scanner on a chosen serial port. The constructor loads the scanner port saved from
 * the last successful connection, mirrors the current radio states into the check buttons, and
 * calls UpdateUI. UpdateUI rebuilds the port list and enables controls from the reader's Connected
 * state. Each action that changes the radio or the connection ends with UpdateUI, so the screen
 * matches the reader. Scanned IDs arrive through OnReadId and are echoed into a test box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALDARA.Mobile.IDReader;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.WebService;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    public partial class ConnectionsForm : BaseForm
    {

        /// <summary>
        /// Wraps a port so that the menu box shows its DisplayName while selection still yields the
        /// port object itself.
        /// </summary>
        private class BluetoothSerialPortMenuItem : MenuItem
        {
            private BluetoothSerialPort m_bluetoothSerialPort;

            public BluetoothSerialPortMenuItem(BluetoothSerialPort bluetoothSerialPort)
            {
                m_bluetoothSerialPort = bluetoothSerialPort;
                Text = bluetoothSerialPort.DisplayName;
            }

            public BluetoothSerialPort BluetoothSerialPort 
            {
                get { return m_bluetoothSerialPort; }
            }
        }

        /// <summary>
        /// Orders ports by DisplayName, ignoring case, in the current culture; for example "com5"
        /// and "COM5" compare as equal.
        /// </summary>
        private class BluetoothSerialPortCompare : IComparer<BluetoothSerialPort>
        {
            public int Compare(BluetoothSerialPort x, BluetoothSerialPort y)
            {
                return String.Compare(x.DisplayName, y.DisplayName, true, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Port name of the last successful connection, used to preselect a port when the reader is
        /// not connected.
        /// </summary>
        private string m_bluetoothScannerSetting;

        public ConnectionsForm()
        {
            InitializeComponent();

            Configurator config = new Configurator();
            m_bluetoothScannerSetting = config.LoadBluetoothScannerSetting();


            // A device without the radio gets a disabled, unchecked button, so the radio state is
            // queried only when the radio exists.
            c_checkEnableWiFi.Enabled = RadioDeviceController.RadioExists(RadioDeviceType.Wifi);
            c_checkEnableWiFi.Checked = (c_checkEnableWiFi.Enabled) ? RadioDeviceController.IsRadioOn(RadioDeviceType.Wifi) : false;

            c_checkEnableBluetooth.Enabled = RadioDeviceController.RadioExists(RadioDeviceType.Bluetooth);
            c_checkEnableBluetooth.Checked = (c_checkEnableBluetooth.Enabled) ? RadioDeviceController.IsRadioOn(RadioDeviceType.Bluetooth) : false;

            UpdateUI();
        }

        protected override void OnReadId(string idData)
        {
            base.OnReadId(idData);
            c_txtTest.Text = idData;
        }

        private void UpdateUI()
        {
            // The scanner group is usable only while the Bluetooth radio exists and is switched
            // on.
            c_groupScanner.Enabled = c_checkEnableBluetooth.Enabled && c_checkEnableBluetooth.Checked;

            // While connected, the port cannot be changed and only Disconnect is available.
            c_boxComPort.Enabled = !IDReadController.CyneniaBluetoothReader.Connected;
            c_btnConnect.Enabled = !IDReadController.CyneniaBluetoothReader.Connected;
            c_btnDisconnect.Enabled = IDReadController.CyneniaBluetoothReader.Connected;

            BluetoothSerialPort[] ports = IDReadController.GetBluetoothSerialPorts();
            Array.Sort(ports, new BluetoothSerialPortCompare());

            c_boxComPort.Items.Clear();
            
            foreach (BluetoothSerialPort port in ports)
                c_boxComPort.Items.Add(new BluetoothSerialPortMenuItem(port));


            // The connected port takes precedence over the saved setting. Matching on PortName
            // uses ordinal string equality, and if no item matches, the loop selects nothing.
            string selectedPort = (IDReadController.CyneniaBluetoothReader.Connected) ? IDReadController.CyneniaBluetoothReader.PortName : m_bluetoothScannerSetting;
            foreach (BluetoothSerialPortMenuItem port in c_boxComPort.Items)
            { 
                if (port.BluetoothSerialPort.PortName == selectedPort)
                {
                    c_boxComPort.SelectedItem = port;
                    break;
                }
            }

        }

        private void c_checkEnableWiFi_CheckStateChanged(object sender, EventArgs e)
        {
            // Confirmation is asked only when switching WiFi off while the data source is the web
            // service adapter; No is the default button.
            if (!c_checkEnableWiFi.Checked
                && ModelFacade.DataSourceAdapter is WebServiceAdapter)
            {
                if (MessageBox.Show(Resources.StrTurnOffWiFiConfirm, Resources.StrMessageBoxHeader,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    // Declining re-checks the button and returns before SetRadioState, so this
                    // call leaves the radio untouched.
                    c_checkEnableWiFi.Checked = true;
                    return;
                }
            }

            using (new WaitCursor())
            {
                RadioDeviceController.SetRadioState(RadioDeviceType.Wifi,
                                                    (c_checkEnableWiFi.Checked)
                                                        ? RadioDeviceState.RadioOn
                                                        : RadioDeviceState.RadioOff);
            }
        }

        private void c_checkEnableBluetooth_CheckStateChanged(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                if (!c_checkEnableBluetooth.Checked)
                {
                    // assure bluetooth scanner is disconnected before bluetooth is turned off
                    IDReadController.CyneniaBluetoothReader.Stop();
                }

                RadioDeviceController.SetRadioState(RadioDeviceType.Bluetooth,
                                                    (c_checkEnableBluetooth.Checked)
                                                        ? RadioDeviceState.RadioOn
                                                        : RadioDeviceState.RadioOff);


                // Refreshes the group's enabled state and the port list, which depend on the new
                // Bluetooth state.
                UpdateUI();
            }
        }

        private void c_btnConnect_Click(object sender, EventArgs e)
        {

            // The "as" cast gives null when nothing is selected, which leads to the prompt to
            // select a port below.
            BluetoothSerialPortMenuItem port = c_boxComPort.SelectedItem as BluetoothSerialPortMenuItem;
            if (port != null)
            {
                bool connectOk = false;
                using (new WaitCursor())
                {
                    connectOk = IDReadController.CyneniaBluetoothReader.Start(port.BluetoothSerialPort);
                }

                // The port is saved only after Start succeeds, so a failed attempt keeps the
                // previous saved setting.
                if (connectOk) 
                {
                    Configurator config = new Configurator();
                    m_bluetoothScannerSetting = port.BluetoothSerialPort.PortName;
                    config.SaveBluetoothScannerSetting(m_bluetoothScannerSetting);

                    UpdateUI();
                }
                else
                {
                    MessageBox.Show(Resources.StrConnectionFailed, Resources.StrMessageBoxHeader,
                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                                    MessageBoxDefaultButton.Button1);

                }

            }
            else
            {
                MessageBox.Show(Resources.StrSelectComPort, Resources.StrMessageBoxHeader,
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                                   MessageBoxDefaultButton.Button1);
            }
        }

        private void c_btnDisconnect_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                IDReadController.CyneniaBluetoothReader.Stop();
                UpdateUI();
            }
        }


        private void c_txtTest_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every typed key as handled except backspace (0x8) and '.'. Typing is thereby
            // suppressed, while OnReadId still sets the text directly.
            e.Handled = e.KeyChar != 0x8 && e.KeyChar != '.';
        }

     }
}
