namespace DALDARA.Mobile.MainApplication
{
    partial class PowerConsumerForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PowerConsumerForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_listPower = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextPhase = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuNotConnected = new System.Windows.Forms.MenuItem();
            this.c_mnuL1 = new System.Windows.Forms.MenuItem();
            this.c_mnuL2 = new System.Windows.Forms.MenuItem();
            this.c_mnuL3 = new System.Windows.Forms.MenuItem();
            this.c_mnuL1_L2 = new System.Windows.Forms.MenuItem();
            this.c_mnuL1_L3 = new System.Windows.Forms.MenuItem();
            this.c_mnuL2_L3 = new System.Windows.Forms.MenuItem();
            this.c_mnuL1_L2_L3 = new System.Windows.Forms.MenuItem();
            this.c_scrollPower = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_boxPowerRedundancy = new DALDARA.Mobile.Controls.BoxMenu();
            this.c_lblRedundancy = new System.Windows.Forms.Label();
            this.c_lblPowerCables = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
            this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
            // 
            // c_mnuLeftBlank
            // 
            resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
            // 
            // c_mnuOk
            // 
            resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
            this.c_mnuOk.Click += new System.EventHandler(this.c_mnuOk_Click);
            // 
            // c_listPower
            // 
            resources.ApplyResources(this.c_listPower, "c_listPower");
            this.c_listPower.CheckBoxes = false;
            this.c_listPower.ContextMenu = this.c_contextPhase;
            this.c_listPower.Name = "c_listPower";
            this.c_listPower.SelectedIndex = -1;
            this.c_listPower.TabStop = false;
            this.c_listPower.TransparentImageColor = System.Drawing.Color.White;
            this.c_listPower.VerticalScrollBar = this.c_scrollPower;
            // 
            // c_contextPhase
            // 
            this.c_contextPhase.HideDisabledMenuItems = true;
            this.c_contextPhase.MenuItems.Add(this.c_mnuNotConnected);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL1);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL2);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL3);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL1_L2);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL1_L3);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL2_L3);
            this.c_contextPhase.MenuItems.Add(this.c_mnuL1_L2_L3);
            this.c_contextPhase.Popup += new System.EventHandler(this.c_contextPhase_Popup);
            // 
            // c_mnuNotConnected
            // 
            resources.ApplyResources(this.c_mnuNotConnected, "c_mnuNotConnected");
            this.c_mnuNotConnected.Click += new System.EventHandler(this.c_mnuNotConnected_Click);
            // 
            // c_mnuL1
            // 
            resources.ApplyResources(this.c_mnuL1, "c_mnuL1");
            this.c_mnuL1.Click += new System.EventHandler(this.c_mnuL1_Click);
            // 
            // c_mnuL2
            // 
            resources.ApplyResources(this.c_mnuL2, "c_mnuL2");
            this.c_mnuL2.Click += new System.EventHandler(this.c_mnuL2_Click);
            // 
            // c_mnuL3
            // 
            resources.ApplyResources(this.c_mnuL3, "c_mnuL3");
            this.c_mnuL3.Click += new System.EventHandler(this.c_mnuL3_Click);
            // 
            // c_mnuL1_L2
            // 
            resources.ApplyResources(this.c_mnuL1_L2, "c_mnuL1_L2");
            this.c_mnuL1_L2.Click += new System.EventHandler(this.c_mnuL1_L2_Click);
            // 
            // c_mnuL1_L3
            // 
            resources.ApplyResources(this.c_mnuL1_L3, "c_mnuL1_L3");
            this.c_mnuL1_L3.Click += new System.EventHandler(this.c_mnuL1_L3_Click);
            // 
            // c_mnuL2_L3
            // 
            resources.ApplyResources(this.c_mnuL2_L3, "c_mnuL2_L3");
            this.c_mnuL2_L3.Click += new System.EventHandler(this.c_mnuL2_L3_Click);
            // 
            // c_mnuL1_L2_L3
            // 
            resources.ApplyResources(this.c_mnuL1_L2_L3, "c_mnuL1_L2_L3");
            this.c_mnuL1_L2_L3.Click += new System.EventHandler(this.c_mnuL1_L2_L3_Click);
            // 
            // c_scrollPower
            // 
            resources.ApplyResources(this.c_scrollPower, "c_scrollPower");
            this.c_scrollPower.Name = "c_scrollPower";
            this.c_scrollPower.TabStop = false;
            this.c_scrollPower.Value = 0;
            // 
            // c_boxPowerRedundancy
            // 
            resources.ApplyResources(this.c_boxPowerRedundancy, "c_boxPowerRedundancy");
            this.c_boxPowerRedundancy.Name = "c_boxPowerRedundancy";
            this.c_boxPowerRedundancy.SelectedIndex = -1;
            this.c_boxPowerRedundancy.SelectedItem = null;
            this.c_boxPowerRedundancy.TabStop = false;
            // 
            // c_lblRedundancy
            // 
            resources.ApplyResources(this.c_lblRedundancy, "c_lblRedundancy");
            this.c_lblRedundancy.Name = "c_lblRedundancy";
            // 
            // c_lblPowerCables
            // 
            resources.ApplyResources(this.c_lblPowerCables, "c_lblPowerCables");
            this.c_lblPowerCables.Name = "c_lblPowerCables";
            // 
            // PowerConsumerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_boxPowerRedundancy);
            this.Controls.Add(this.c_lblRedundancy);
            this.Controls.Add(this.c_listPower);
            this.Controls.Add(this.c_scrollPower);
            this.Controls.Add(this.c_lblPowerCables);
            this.Menu = this.c_mnuMain;
            this.Name = "PowerConsumerForm";
            this.Controls.SetChildIndex(this.c_lblPowerCables, 0);
            this.Controls.SetChildIndex(this.c_scrollPower, 0);
            this.Controls.SetChildIndex(this.c_listPower, 0);
            this.Controls.SetChildIndex(this.c_lblRedundancy, 0);
            this.Controls.SetChildIndex(this.c_boxPowerRedundancy, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem c_mnuLeftBlank;
        private System.Windows.Forms.MenuItem c_mnuOk;
        private DALDARA.Mobile.Controls.SelectionList c_listPower;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollPower;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextPhase;
        private System.Windows.Forms.MenuItem c_mnuL1;
        private System.Windows.Forms.MenuItem c_mnuL2;
        private System.Windows.Forms.MenuItem c_mnuL3;
        private System.Windows.Forms.MenuItem c_mnuL1_L2;
        private System.Windows.Forms.MenuItem c_mnuL1_L3;
        private System.Windows.Forms.MenuItem c_mnuL2_L3;
        private System.Windows.Forms.MenuItem c_mnuL1_L2_L3;
        private System.Windows.Forms.MenuItem c_mnuNotConnected;
        private DALDARA.Mobile.Controls.BoxMenu c_boxPowerRedundancy;
        private System.Windows.Forms.Label c_lblRedundancy;
        private System.Windows.Forms.Label c_lblPowerCables;
    }
}
