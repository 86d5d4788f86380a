namespace DALDARA.Mobile.MainApplication
{
    partial class LogOnForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogOnForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuMenu = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_txtServer = new System.Windows.Forms.TextBox();
            this.c_lblServer = new System.Windows.Forms.Label();
            this.c_txtPort = new System.Windows.Forms.TextBox();
            this.c_lblPort = new System.Windows.Forms.Label();
            this.c_lblUsername = new System.Windows.Forms.Label();
            this.c_txtUsername = new System.Windows.Forms.TextBox();
            this.c_lblPassword = new System.Windows.Forms.Label();
            this.c_txtPassword = new System.Windows.Forms.TextBox();
            this.c_chkSsl = new DALDARA.Mobile.Controls.CheckButton();
            this.c_chkLocal = new DALDARA.Mobile.Controls.CheckButton();
            this.c_contextForm = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuShowPassword = new System.Windows.Forms.MenuItem();
            this.c_mnuSslCertificates = new System.Windows.Forms.MenuItem();
            this.c_mnuSeperator1 = new System.Windows.Forms.MenuItem();
            this.c_mnuHelp = new System.Windows.Forms.MenuItem();
            this.c_mnuAbout = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
            this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
            // 
            // c_mnuMenu
            // 
            resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
            this.c_mnuMenu.Click += new System.EventHandler(this.c_mnuMenu_Click);
            // 
            // c_mnuOk
            // 
            resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
            this.c_mnuOk.Click += new System.EventHandler(this.c_mnuOk_Click);
            // 
            // c_txtServer
            // 
            resources.ApplyResources(this.c_txtServer, "c_txtServer");
            this.c_txtServer.Name = "c_txtServer";
            // 
            // c_lblServer
            // 
            resources.ApplyResources(this.c_lblServer, "c_lblServer");
            this.c_lblServer.Name = "c_lblServer";
            // 
            // c_txtPort
            // 
            resources.ApplyResources(this.c_txtPort, "c_txtPort");
            this.c_txtPort.Name = "c_txtPort";
            // 
            // c_lblPort
            // 
            resources.ApplyResources(this.c_lblPort, "c_lblPort");
            this.c_lblPort.Name = "c_lblPort";
            // 
            // c_lblUsername
            // 
            resources.ApplyResources(this.c_lblUsername, "c_lblUsername");
            this.c_lblUsername.Name = "c_lblUsername";
            // 
            // c_txtUsername
            // 
            resources.ApplyResources(this.c_txtUsername, "c_txtUsername");
            this.c_txtUsername.Name = "c_txtUsername";
            // 
            // c_lblPassword
            // 
            resources.ApplyResources(this.c_lblPassword, "c_lblPassword");
            this.c_lblPassword.Name = "c_lblPassword";
            // 
            // c_txtPassword
            // 
            resources.ApplyResources(this.c_txtPassword, "c_txtPassword");
            this.c_txtPassword.Name = "c_txtPassword";
            // 
            // c_chkSsl
            // 
            this.c_chkSsl.Checked = false;
            resources.ApplyResources(this.c_chkSsl, "c_chkSsl");
            this.c_chkSsl.Name = "c_chkSsl";
            this.c_chkSsl.TabStop = false;
            this.c_chkSsl.CheckStateChanged += new System.EventHandler(this.c_chkSsl_CheckStateChanged);
            // 
            // c_chkLocal
            // 
            this.c_chkLocal.Checked = false;
            resources.ApplyResources(this.c_chkLocal, "c_chkLocal");
            this.c_chkLocal.Name = "c_chkLocal";
            this.c_chkLocal.TabStop = false;
            // 
            // c_contextForm
            // 
            this.c_contextForm.HideDisabledMenuItems = false;
            this.c_contextForm.MenuItems.Add(this.c_mnuShowPassword);
            this.c_contextForm.MenuItems.Add(this.c_mnuSslCertificates);
            this.c_contextForm.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextForm.MenuItems.Add(this.c_mnuHelp);
            this.c_contextForm.MenuItems.Add(this.c_mnuAbout);
            // 
            // c_mnuShowPassword
            // 
            resources.ApplyResources(this.c_mnuShowPassword, "c_mnuShowPassword");
            this.c_mnuShowPassword.Click += new System.EventHandler(this.c_mnuShowPassword_Click);
            // 
            // c_mnuSslCertificates
            // 
            resources.ApplyResources(this.c_mnuSslCertificates, "c_mnuSslCertificates");
            this.c_mnuSslCertificates.Click += new System.EventHandler(this.c_mnuSslCertificates_Click);
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // c_mnuHelp
            // 
            resources.ApplyResources(this.c_mnuHelp, "c_mnuHelp");
            this.c_mnuHelp.Click += new System.EventHandler(this.c_mnuHelp_Click);
            // 
            // c_mnuAbout
            // 
            resources.ApplyResources(this.c_mnuAbout, "c_mnuAbout");
            this.c_mnuAbout.Click += new System.EventHandler(this.c_mnuAbout_Click);
            // 
            // LogOnForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_chkLocal);
            this.Controls.Add(this.c_chkSsl);
            this.Controls.Add(this.c_txtPassword);
            this.Controls.Add(this.c_lblPassword);
            this.Controls.Add(this.c_txtUsername);
            this.Controls.Add(this.c_lblUsername);
            this.Controls.Add(this.c_txtPort);
            this.Controls.Add(this.c_lblPort);
            this.Controls.Add(this.c_txtServer);
            this.Controls.Add(this.c_lblServer);
            this.Menu = this.c_mnuMain;
            this.Name = "LogOnForm";
            this.Controls.SetChildIndex(this.c_lblServer, 0);
            this.Controls.SetChildIndex(this.c_txtServer, 0);
            this.Controls.SetChildIndex(this.c_lblPort, 0);
            this.Controls.SetChildIndex(this.c_txtPort, 0);
            this.Controls.SetChildIndex(this.c_lblUsername, 0);
            this.Controls.SetChildIndex(this.c_txtUsername, 0);
            this.Controls.SetChildIndex(this.c_lblPassword, 0);
            this.Controls.SetChildIndex(this.c_txtPassword, 0);
            this.Controls.SetChildIndex(this.c_chkSsl, 0);
            this.Controls.SetChildIndex(this.c_chkLocal, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem c_mnuMenu;
        private System.Windows.Forms.MenuItem c_mnuOk;
        private System.Windows.Forms.TextBox c_txtServer;
        private System.Windows.Forms.Label c_lblServer;
        private System.Windows.Forms.TextBox c_txtPort;
        private System.Windows.Forms.Label c_lblPort;
        private System.Windows.Forms.Label c_lblUsername;
        private System.Windows.Forms.TextBox c_txtUsername;
        private System.Windows.Forms.Label c_lblPassword;
        private System.Windows.Forms.TextBox c_txtPassword;
        private DALDARA.Mobile.Controls.CheckButton c_chkSsl;
        private DALDARA.Mobile.Controls.CheckButton c_chkLocal;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextForm;
        private System.Windows.Forms.MenuItem c_mnuShowPassword;
        private System.Windows.Forms.MenuItem c_mnuSslCertificates;
        private System.Windows.Forms.MenuItem c_mnuSeperator1;
        private System.Windows.Forms.MenuItem c_mnuHelp;
        private System.Windows.Forms.MenuItem c_mnuAbout;
    }
}
