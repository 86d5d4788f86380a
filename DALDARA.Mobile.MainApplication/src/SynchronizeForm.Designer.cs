using DALDARA.Mobile.Controls;
using DALDARA.Mobile.MainApplication.Properties;

namespace DALDARA.Mobile.MainApplication
{
    partial class SynchronizeForm
    {
        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem c_mnuFilter;
        private System.Windows.Forms.MenuItem c_mnuOk;
        private CheckButton c_checkSend;
        private System.Windows.Forms.Label c_lblRetrieve;
        private VerticalScrollBar c_scrollRooms;
        private SelectionList c_listRooms;
        private CheckButton c_checkWorkOrders;
        private System.Windows.Forms.Timer c_timerSleepReset;
        private CheckButton c_checkProductCatalog;
        private AdvancementBar c_advancementBar;

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynchronizeForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuFilter = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_lblRetrieve = new System.Windows.Forms.Label();
            this.c_advancementBar = new Mobile.Controls.AdvancementBar();
            this.c_checkProductCatalog = new Mobile.Controls.CheckButton();
            this.c_checkWorkOrders = new Mobile.Controls.CheckButton();
            this.c_scrollRooms = new Mobile.Controls.VerticalScrollBar();
            this.c_listRooms = new Mobile.Controls.SelectionList();
            this.c_checkSend = new Mobile.Controls.CheckButton();
            this.c_timerSleepReset = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuFilter);
            this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
            // 
            // c_mnuFilter
            // 
            resources.ApplyResources(this.c_mnuFilter, "c_mnuFilter");
            this.c_mnuFilter.Click += new System.EventHandler(this.c_mnuFilter_Click);
            // 
            // c_mnuOk
            // 
            resources.ApplyResources(this.c_mnuOk, "c_mnuOk");
            this.c_mnuOk.Click += new System.EventHandler(this.c_mnuOk_Click);
            // 
            // c_lblRetrieve
            // 
            resources.ApplyResources(this.c_lblRetrieve, "c_lblRetrieve");
            this.c_lblRetrieve.Name = "c_lblRetrieve";
            // 
            // c_advancementBar
            // 
            resources.ApplyResources(this.c_advancementBar, "c_advancementBar");
            this.c_advancementBar.Maximum = 0;
            this.c_advancementBar.Minimum = 0;
            this.c_advancementBar.Name = "c_advancementBar";
            this.c_advancementBar.TabStop = false;
            this.c_advancementBar.Value = 0;
            // 
            // c_checkProductCatalog
            // 
            resources.ApplyResources(this.c_checkProductCatalog, "c_checkProductCatalog");
            this.c_checkProductCatalog.Checked = false;
            this.c_checkProductCatalog.Name = "c_checkProductCatalog";
            this.c_checkProductCatalog.TabStop = false;
            // 
            // c_checkWorkOrders
            // 
            resources.ApplyResources(this.c_checkWorkOrders, "c_checkWorkOrders");
            this.c_checkWorkOrders.Checked = false;
            this.c_checkWorkOrders.Name = "c_checkWorkOrders";
            this.c_checkWorkOrders.TabStop = false;
            // 
            // c_scrollRooms
            // 
            resources.ApplyResources(this.c_scrollRooms, "c_scrollRooms");
            this.c_scrollRooms.Name = "c_scrollRooms";
            this.c_scrollRooms.TabStop = false;
            this.c_scrollRooms.Value = 0;
            // 
            // c_listRooms
            // 
            resources.ApplyResources(this.c_listRooms, "c_listRooms");
            this.c_listRooms.CheckBoxes = true;
            this.c_listRooms.Name = "c_listRooms";
            this.c_listRooms.SelectedIndex = -1;
            this.c_listRooms.TabStop = false;
            this.c_listRooms.TransparentImageColor = System.Drawing.Color.White;
            this.c_listRooms.VerticalScrollBar = this.c_scrollRooms;
            // 
            // c_checkSend
            // 
            resources.ApplyResources(this.c_checkSend, "c_checkSend");
            this.c_checkSend.Checked = true;
            this.c_checkSend.Name = "c_checkSend";
            this.c_checkSend.TabStop = false;
            // 
            // c_timerSleepReset
            // 
            this.c_timerSleepReset.Tick += new System.EventHandler(this.c_timerSleepReset_Tick);
            // 
            // SynchronizeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_advancementBar);
            this.Controls.Add(this.c_checkProductCatalog);
            this.Controls.Add(this.c_checkWorkOrders);
            this.Controls.Add(this.c_scrollRooms);
            this.Controls.Add(this.c_listRooms);
            this.Controls.Add(this.c_checkSend);
            this.Controls.Add(this.c_lblRetrieve);
            this.Menu = this.c_mnuMain;
            this.Name = "SynchronizeForm";
            this.Controls.SetChildIndex(this.c_lblRetrieve, 0);
            this.Controls.SetChildIndex(this.c_checkSend, 0);
            this.Controls.SetChildIndex(this.c_listRooms, 0);
            this.Controls.SetChildIndex(this.c_scrollRooms, 0);
            this.Controls.SetChildIndex(this.c_checkWorkOrders, 0);
            this.Controls.SetChildIndex(this.c_checkProductCatalog, 0);
            this.Controls.SetChildIndex(this.c_advancementBar, 0);
            this.ResumeLayout(false);

        }
    }
}
