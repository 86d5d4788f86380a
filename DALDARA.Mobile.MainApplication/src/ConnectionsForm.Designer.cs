namespace DALDARA.Mobile.MainApplication
{
    partial class ConnectionsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionsForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_groupScanner = new DALDARA.Mobile.Controls.GroupContainer();
            this.c_txtTest = new System.Windows.Forms.TextBox();
            this.c_btnDisconnect = new DALDARA.Mobile.Controls.ImageButton();
            this.c_btnConnect = new DALDARA.Mobile.Controls.ImageButton();
            this.c_boxComPort = new DALDARA.Mobile.Controls.BoxMenu();
            this.c_lblComPort = new System.Windows.Forms.Label();
            this.c_lblTest = new System.Windows.Forms.Label();
            this.c_checkEnableWiFi = new DALDARA.Mobile.Controls.CheckButton();
            this.c_checkEnableBluetooth = new DALDARA.Mobile.Controls.CheckButton();
            this.c_groupScanner.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_groupScanner
            // 
            resources.ApplyResources(this.c_groupScanner, "c_groupScanner");
            this.c_groupScanner.Controls.Add(this.c_txtTest);
            this.c_groupScanner.Controls.Add(this.c_btnDisconnect);
            this.c_groupScanner.Controls.Add(this.c_btnConnect);
            this.c_groupScanner.Controls.Add(this.c_boxComPort);
            this.c_groupScanner.Controls.Add(this.c_lblComPort);
            this.c_groupScanner.Controls.Add(this.c_lblTest);
            this.c_groupScanner.Name = "c_groupScanner";
            this.c_groupScanner.TabStop = false;
            // 
            // c_txtTest
            // 
            resources.ApplyResources(this.c_txtTest, "c_txtTest");
            this.c_txtTest.BackColor = System.Drawing.Color.Silver;
            this.c_txtTest.Name = "c_txtTest";
            this.c_txtTest.TabStop = false;
            this.c_txtTest.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.c_txtTest_KeyPress);
            // 
            // c_btnDisconnect
            // 
            resources.ApplyResources(this.c_btnDisconnect, "c_btnDisconnect");
            this.c_btnDisconnect.Center = true;
            this.c_btnDisconnect.Image = null;
            this.c_btnDisconnect.Name = "c_btnDisconnect";
            this.c_btnDisconnect.RoundedCorners = true;
            this.c_btnDisconnect.Spacing = 0;
            this.c_btnDisconnect.TabStop = false;
            this.c_btnDisconnect.TransparentImageColor = System.Drawing.Color.Empty;
            this.c_btnDisconnect.Click += new System.EventHandler(this.c_btnDisconnect_Click);
            // 
            // c_btnConnect
            // 
            resources.ApplyResources(this.c_btnConnect, "c_btnConnect");
            this.c_btnConnect.Center = true;
            this.c_btnConnect.Image = null;
            this.c_btnConnect.Name = "c_btnConnect";
            this.c_btnConnect.RoundedCorners = true;
            this.c_btnConnect.Spacing = 0;
            this.c_btnConnect.TabStop = false;
            this.c_btnConnect.TransparentImageColor = System.Drawing.Color.Empty;
            this.c_btnConnect.Click += new System.EventHandler(this.c_btnConnect_Click);
            // 
            // c_boxComPort
            // 
            resources.ApplyResources(this.c_boxComPort, "c_boxComPort");
            this.c_boxComPort.Name = "c_boxComPort";
            this.c_boxComPort.SelectedIndex = -1;
            this.c_boxComPort.SelectedItem = null;
            this.c_boxComPort.TabStop = false;
            // 
            // c_lblComPort
            // 
            resources.ApplyResources(this.c_lblComPort, "c_lblComPort");
            this.c_lblComPort.Name = "c_lblComPort";
            // 
            // c_lblTest
            // 
            resources.ApplyResources(this.c_lblTest, "c_lblTest");
            this.c_lblTest.Name = "c_lblTest";
            // 
            // c_checkEnableWiFi
            // 
            resources.ApplyResources(this.c_checkEnableWiFi, "c_checkEnableWiFi");
            this.c_checkEnableWiFi.Checked = false;
            this.c_checkEnableWiFi.Name = "c_checkEnableWiFi";
            this.c_checkEnableWiFi.TabStop = false;
            this.c_checkEnableWiFi.CheckStateChanged += new System.EventHandler(this.c_checkEnableWiFi_CheckStateChanged);
            // 
            // c_checkEnableBluetooth
            // 
            resources.ApplyResources(this.c_checkEnableBluetooth, "c_checkEnableBluetooth");
            this.c_checkEnableBluetooth.Checked = false;
            this.c_checkEnableBluetooth.Name = "c_checkEnableBluetooth";
            this.c_checkEnableBluetooth.TabStop = false;
            this.c_checkEnableBluetooth.CheckStateChanged += new System.EventHandler(this.c_checkEnableBluetooth_CheckStateChanged);
            // 
            // ConnectionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_checkEnableBluetooth);
            this.Controls.Add(this.c_checkEnableWiFi);
            this.Controls.Add(this.c_groupScanner);
            this.Menu = this.c_mnuMain;
            this.Name = "ConnectionsForm";
            this.Controls.SetChildIndex(this.c_groupScanner, 0);
            this.Controls.SetChildIndex(this.c_checkEnableWiFi, 0);
            this.Controls.SetChildIndex(this.c_checkEnableBluetooth, 0);
            this.c_groupScanner.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.MainMenu c_mnuMain;
        private DALDARA.Mobile.Controls.GroupContainer c_groupScanner;
        private DALDARA.Mobile.Controls.CheckButton c_checkEnableWiFi;
        private DALDARA.Mobile.Controls.CheckButton c_checkEnableBluetooth;
        private System.Windows.Forms.Label c_lblComPort;
        private DALDARA.Mobile.Controls.BoxMenu c_boxComPort;
        private DALDARA.Mobile.Controls.ImageButton c_btnConnect;
        private DALDARA.Mobile.Controls.ImageButton c_btnDisconnect;
        private System.Windows.Forms.TextBox c_txtTest;
        private System.Windows.Forms.Label c_lblTest;
    }
}
