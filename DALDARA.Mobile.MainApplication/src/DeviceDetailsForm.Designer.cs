namespace DALDARA.Mobile.MainApplication
{
    partial class DeviceDetailsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceDetailsForm));
            this.c_mnuMenu = new System.Windows.Forms.MainMenu();
            this.c_mnuLanchToDevice = new System.Windows.Forms.MenuItem();
            this.c_lblSerialNumber = new System.Windows.Forms.Label();
            this.c_txtSerialNumber = new System.Windows.Forms.TextBox();
            this.c_lblHostname = new System.Windows.Forms.Label();
            this.c_txtModel = new System.Windows.Forms.TextBox();
            this.c_lblModel = new System.Windows.Forms.Label();
            this.c_txtIpAddress = new System.Windows.Forms.TextBox();
            this.c_txtHostname = new System.Windows.Forms.TextBox();
            this.c_lblIpAddress = new System.Windows.Forms.Label();
            this.c_txtLabel = new System.Windows.Forms.TextBox();
            this.c_lblLabel = new System.Windows.Forms.Label();
            this.c_txtLocation = new System.Windows.Forms.TextBox();
            this.c_lblLocation = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_mnuMenu
            // 
            this.c_mnuMenu.MenuItems.Add(this.c_mnuLanchToDevice);
            // 
            // c_mnuLanchToDevice
            // 
            resources.ApplyResources(this.c_mnuLanchToDevice, "c_mnuLanchToDevice");
            this.c_mnuLanchToDevice.Click += new System.EventHandler(this.c_mnuLaunchToDevice_Click);
            // 
            // c_lblSerialNumber
            // 
            resources.ApplyResources(this.c_lblSerialNumber, "c_lblSerialNumber");
            this.c_lblSerialNumber.Name = "c_lblSerialNumber";
            // 
            // c_txtSerialNumber
            // 
            resources.ApplyResources(this.c_txtSerialNumber, "c_txtSerialNumber");
            this.c_txtSerialNumber.BackColor = System.Drawing.Color.Silver;
            this.c_txtSerialNumber.Name = "c_txtSerialNumber";
            this.c_txtSerialNumber.ReadOnly = true;
            // 
            // c_lblHostname
            // 
            resources.ApplyResources(this.c_lblHostname, "c_lblHostname");
            this.c_lblHostname.Name = "c_lblHostname";
            // 
            // c_txtModel
            // 
            resources.ApplyResources(this.c_txtModel, "c_txtModel");
            this.c_txtModel.BackColor = System.Drawing.Color.Silver;
            this.c_txtModel.Name = "c_txtModel";
            this.c_txtModel.ReadOnly = true;
            // 
            // c_lblModel
            // 
            resources.ApplyResources(this.c_lblModel, "c_lblModel");
            this.c_lblModel.Name = "c_lblModel";
            // 
            // c_txtIpAddress
            // 
            resources.ApplyResources(this.c_txtIpAddress, "c_txtIpAddress");
            this.c_txtIpAddress.BackColor = System.Drawing.Color.Silver;
            this.c_txtIpAddress.Name = "c_txtIpAddress";
            this.c_txtIpAddress.ReadOnly = true;
            // 
            // c_txtHostname
            // 
            resources.ApplyResources(this.c_txtHostname, "c_txtHostname");
            this.c_txtHostname.BackColor = System.Drawing.Color.Silver;
            this.c_txtHostname.Name = "c_txtHostname";
            this.c_txtHostname.ReadOnly = true;
            // 
            // c_lblIpAddress
            // 
            resources.ApplyResources(this.c_lblIpAddress, "c_lblIpAddress");
            this.c_lblIpAddress.Name = "c_lblIpAddress";
            // 
            // c_txtLabel
            // 
            resources.ApplyResources(this.c_txtLabel, "c_txtLabel");
            this.c_txtLabel.BackColor = System.Drawing.Color.Silver;
            this.c_txtLabel.Name = "c_txtLabel";
            this.c_txtLabel.ReadOnly = true;
            // 
            // c_lblLabel
            // 
            resources.ApplyResources(this.c_lblLabel, "c_lblLabel");
            this.c_lblLabel.Name = "c_lblLabel";
            // 
            // c_txtLocation
            // 
            resources.ApplyResources(this.c_txtLocation, "c_txtLocation");
            this.c_txtLocation.BackColor = System.Drawing.Color.Silver;
            this.c_txtLocation.Name = "c_txtLocation";
            this.c_txtLocation.ReadOnly = true;
            // 
            // c_lblLocation
            // 
            resources.ApplyResources(this.c_lblLocation, "c_lblLocation");
            this.c_lblLocation.Name = "c_lblLocation";
            // 
            // DeviceDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_txtLocation);
            this.Controls.Add(this.c_lblLocation);
            this.Controls.Add(this.c_lblSerialNumber);
            this.Controls.Add(this.c_txtSerialNumber);
            this.Controls.Add(this.c_lblHostname);
            this.Controls.Add(this.c_txtModel);
            this.Controls.Add(this.c_lblModel);
            this.Controls.Add(this.c_txtIpAddress);
            this.Controls.Add(this.c_txtHostname);
            this.Controls.Add(this.c_lblIpAddress);
            this.Controls.Add(this.c_txtLabel);
            this.Controls.Add(this.c_lblLabel);
            this.Menu = this.c_mnuMenu;
            this.Name = "DeviceDetailsForm";
            this.Controls.SetChildIndex(this.c_lblLabel, 0);
            this.Controls.SetChildIndex(this.c_txtLabel, 0);
            this.Controls.SetChildIndex(this.c_lblIpAddress, 0);
            this.Controls.SetChildIndex(this.c_txtHostname, 0);
            this.Controls.SetChildIndex(this.c_txtIpAddress, 0);
            this.Controls.SetChildIndex(this.c_lblModel, 0);
            this.Controls.SetChildIndex(this.c_txtModel, 0);
            this.Controls.SetChildIndex(this.c_lblHostname, 0);
            this.Controls.SetChildIndex(this.c_txtSerialNumber, 0);
            this.Controls.SetChildIndex(this.c_lblSerialNumber, 0);
            this.Controls.SetChildIndex(this.c_lblLocation, 0);
            this.Controls.SetChildIndex(this.c_txtLocation, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu c_mnuMenu;
        private System.Windows.Forms.Label c_lblSerialNumber;
        private System.Windows.Forms.TextBox c_txtSerialNumber;
        private System.Windows.Forms.Label c_lblHostname;
        private System.Windows.Forms.TextBox c_txtModel;
        private System.Windows.Forms.Label c_lblModel;
        private System.Windows.Forms.TextBox c_txtIpAddress;
        private System.Windows.Forms.TextBox c_txtHostname;
        private System.Windows.Forms.Label c_lblIpAddress;
        private System.Windows.Forms.TextBox c_txtLabel;
        private System.Windows.Forms.Label c_lblLabel;
        private System.Windows.Forms.MenuItem c_mnuLanchToDevice;
        private System.Windows.Forms.TextBox c_txtLocation;
        private System.Windows.Forms.Label c_lblLocation;
    }
}
