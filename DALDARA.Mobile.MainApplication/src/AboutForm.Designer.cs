namespace DALDARA.Mobile.MainApplication
{
    partial class AboutForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_picBoxAbout = new System.Windows.Forms.PictureBox();
            this.c_lbName = new System.Windows.Forms.Label();
            this.c_lblClientVersion = new System.Windows.Forms.Label();
            this.c_lblServerFeatures = new System.Windows.Forms.Label();
            this.c_lblCoreModule = new System.Windows.Forms.Label();
            this.c_lblCapacityModule = new System.Windows.Forms.Label();
            this.c_lblChangeModule = new System.Windows.Forms.Label();
            this.c_lbUser = new System.Windows.Forms.Label();
            this.c_lbServer = new System.Windows.Forms.Label();
            this.c_lbServerName = new System.Windows.Forms.Label();
            this.c_lbUserName = new System.Windows.Forms.Label();
            this.c_picBoxCoreModule = new System.Windows.Forms.PictureBox();
            this.c_picBoxChangeModule = new System.Windows.Forms.PictureBox();
            this.c_picBoxCapacityModule = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // c_picBoxAbout
            // 
            this.c_picBoxAbout.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.c_picBoxAbout, "c_picBoxAbout");
            this.c_picBoxAbout.Name = "c_picBoxAbout";
            // 
            // c_lbName
            // 
            resources.ApplyResources(this.c_lbName, "c_lbName");
            this.c_lbName.Name = "c_lbName";
            // 
            // c_lblClientVersion
            // 
            resources.ApplyResources(this.c_lblClientVersion, "c_lblClientVersion");
            this.c_lblClientVersion.Name = "c_lblClientVersion";
            // 
            // c_lblServerFeatures
            // 
            resources.ApplyResources(this.c_lblServerFeatures, "c_lblServerFeatures");
            this.c_lblServerFeatures.Name = "c_lblServerFeatures";
            // 
            // c_lblCoreModule
            // 
            resources.ApplyResources(this.c_lblCoreModule, "c_lblCoreModule");
            this.c_lblCoreModule.Name = "c_lblCoreModule";
            // 
            // c_lblCapacityModule
            // 
            resources.ApplyResources(this.c_lblCapacityModule, "c_lblCapacityModule");
            this.c_lblCapacityModule.Name = "c_lblCapacityModule";
            // 
            // c_lblChangeModule
            // 
            resources.ApplyResources(this.c_lblChangeModule, "c_lblChangeModule");
            this.c_lblChangeModule.Name = "c_lblChangeModule";
            // 
            // c_lbUser
            // 
            resources.ApplyResources(this.c_lbUser, "c_lbUser");
            this.c_lbUser.Name = "c_lbUser";
            // 
            // c_lbServer
            // 
            resources.ApplyResources(this.c_lbServer, "c_lbServer");
            this.c_lbServer.Name = "c_lbServer";
            // 
            // c_lbServerName
            // 
            resources.ApplyResources(this.c_lbServerName, "c_lbServerName");
            this.c_lbServerName.Name = "c_lbServerName";
            // 
            // c_lbUserName
            // 
            resources.ApplyResources(this.c_lbUserName, "c_lbUserName");
            this.c_lbUserName.Name = "c_lbUserName";
            // 
            // c_picBoxCoreModule
            // 
            this.c_picBoxCoreModule.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.c_picBoxCoreModule, "c_picBoxCoreModule");
            this.c_picBoxCoreModule.Name = "c_picBoxCoreModule";
            // 
            // c_picBoxChangeModule
            // 
            this.c_picBoxChangeModule.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.c_picBoxChangeModule, "c_picBoxChangeModule");
            this.c_picBoxChangeModule.Name = "c_picBoxChangeModule";
            // 
            // c_picBoxCapacityModule
            // 
            this.c_picBoxCapacityModule.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.c_picBoxCapacityModule, "c_picBoxCapacityModule");
            this.c_picBoxCapacityModule.Name = "c_picBoxCapacityModule";
            // 
            // AboutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_picBoxCapacityModule);
            this.Controls.Add(this.c_picBoxChangeModule);
            this.Controls.Add(this.c_picBoxCoreModule);
            this.Controls.Add(this.c_lbUserName);
            this.Controls.Add(this.c_lbServerName);
            this.Controls.Add(this.c_lbUser);
            this.Controls.Add(this.c_lbServer);
            this.Controls.Add(this.c_lblChangeModule);
            this.Controls.Add(this.c_lblCapacityModule);
            this.Controls.Add(this.c_lblCoreModule);
            this.Controls.Add(this.c_lblServerFeatures);
            this.Controls.Add(this.c_lblClientVersion);
            this.Controls.Add(this.c_lbName);
            this.Controls.Add(this.c_picBoxAbout);
            this.Menu = this.c_mnuMain;
            this.Name = "AboutForm";
            this.Controls.SetChildIndex(this.c_picBoxAbout, 0);
            this.Controls.SetChildIndex(this.c_lbName, 0);
            this.Controls.SetChildIndex(this.c_lblClientVersion, 0);
            this.Controls.SetChildIndex(this.c_lblServerFeatures, 0);
            this.Controls.SetChildIndex(this.c_lblCoreModule, 0);
            this.Controls.SetChildIndex(this.c_lblCapacityModule, 0);
            this.Controls.SetChildIndex(this.c_lblChangeModule, 0);
            this.Controls.SetChildIndex(this.c_lbServer, 0);
            this.Controls.SetChildIndex(this.c_lbUser, 0);
            this.Controls.SetChildIndex(this.c_lbServerName, 0);
            this.Controls.SetChildIndex(this.c_lbUserName, 0);
            this.Controls.SetChildIndex(this.c_picBoxCoreModule, 0);
            this.Controls.SetChildIndex(this.c_picBoxChangeModule, 0);
            this.Controls.SetChildIndex(this.c_picBoxCapacityModule, 0);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.PictureBox c_picBoxAbout;
        private System.Windows.Forms.Label c_lbName;
        private System.Windows.Forms.Label c_lblClientVersion;
        private System.Windows.Forms.Label c_lblServerFeatures;
        private System.Windows.Forms.Label c_lblCoreModule;
        private System.Windows.Forms.Label c_lblCapacityModule;
        private System.Windows.Forms.Label c_lblChangeModule;
        private System.Windows.Forms.Label c_lbUser;
        private System.Windows.Forms.Label c_lbServer;
        private System.Windows.Forms.Label c_lbServerName;
        private System.Windows.Forms.Label c_lbUserName;
        private System.Windows.Forms.PictureBox c_picBoxCoreModule;
        private System.Windows.Forms.PictureBox c_picBoxChangeModule;
        private System.Windows.Forms.PictureBox c_picBoxCapacityModule;
    }
}
