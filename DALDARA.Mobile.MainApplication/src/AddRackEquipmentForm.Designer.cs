namespace DALDARA.Mobile.MainApplication
{
    partial class AddRackEquipmentForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmentForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_listRecently = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextMenu = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuOpen = new System.Windows.Forms.MenuItem();
            this.c_scrollRecently = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_lblRecently = new System.Windows.Forms.Label();
            this.c_btnBrowse = new DALDARA.Mobile.Controls.ImageButton();
            this.c_btnSearch = new DALDARA.Mobile.Controls.ImageButton();
            this.SuspendLayout();
            // 
            // c_listRecently
            // 
            resources.ApplyResources(this.c_listRecently, "c_listRecently");
            this.c_listRecently.CheckBoxes = false;
            this.c_listRecently.ContextMenu = this.c_contextMenu;
            this.c_listRecently.Name = "c_listRecently";
            this.c_listRecently.SelectedIndex = -1;
            this.c_listRecently.TabStop = false;
            this.c_listRecently.TransparentImageColor = System.Drawing.Color.White;
            this.c_listRecently.VerticalScrollBar = this.c_scrollRecently;
            this.c_listRecently.ItemActivate += new System.EventHandler(this.c_listRecently_ItemActivate);
            // 
            // c_contextMenu
            // 
            this.c_contextMenu.HideDisabledMenuItems = true;
            this.c_contextMenu.MenuItems.Add(this.c_mnuOpen);
            this.c_contextMenu.Popup += new System.EventHandler(this.c_contextMenu_Popup);
            // 
            // c_mnuOpen
            // 
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new System.EventHandler(this.c_listRecently_ItemActivate);
            // 
            // c_scrollRecently
            // 
            resources.ApplyResources(this.c_scrollRecently, "c_scrollRecently");
            this.c_scrollRecently.Name = "c_scrollRecently";
            this.c_scrollRecently.TabStop = false;
            this.c_scrollRecently.Value = 0;
            // 
            // c_lblRecently
            // 
            resources.ApplyResources(this.c_lblRecently, "c_lblRecently");
            this.c_lblRecently.Name = "c_lblRecently";
            // 
            // c_btnBrowse
            // 
            this.c_btnBrowse.Center = true;
            this.c_btnBrowse.Image = null;
            resources.ApplyResources(this.c_btnBrowse, "c_btnBrowse");
            this.c_btnBrowse.Name = "c_btnBrowse";
            this.c_btnBrowse.RoundedCorners = true;
            this.c_btnBrowse.Spacing = 0;
            this.c_btnBrowse.TabStop = false;
            this.c_btnBrowse.TransparentImageColor = System.Drawing.Color.Empty;
            this.c_btnBrowse.Click += new System.EventHandler(this.c_btnBrowse_Click);
            // 
            // c_btnSearch
            // 
            resources.ApplyResources(this.c_btnSearch, "c_btnSearch");
            this.c_btnSearch.Center = true;
            this.c_btnSearch.Image = null;
            this.c_btnSearch.Name = "c_btnSearch";
            this.c_btnSearch.RoundedCorners = true;
            this.c_btnSearch.Spacing = 0;
            this.c_btnSearch.TabStop = false;
            this.c_btnSearch.TransparentImageColor = System.Drawing.Color.Empty;
            this.c_btnSearch.Click += new System.EventHandler(this.c_btnSearch_Click);
            // 
            // AddRackEquipmentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_btnBrowse);
            this.Controls.Add(this.c_btnSearch);
            this.Controls.Add(this.c_listRecently);
            this.Controls.Add(this.c_scrollRecently);
            this.Controls.Add(this.c_lblRecently);
            this.Menu = this.c_mnuMain;
            this.Name = "AddRackEquipmentForm";
            this.Controls.SetChildIndex(this.c_lblRecently, 0);
            this.Controls.SetChildIndex(this.c_scrollRecently, 0);
            this.Controls.SetChildIndex(this.c_listRecently, 0);
            this.Controls.SetChildIndex(this.c_btnSearch, 0);
            this.Controls.SetChildIndex(this.c_btnBrowse, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MainMenu c_mnuMain;
        private DALDARA.Mobile.Controls.SelectionList c_listRecently;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollRecently;
        private System.Windows.Forms.Label c_lblRecently;
        private DALDARA.Mobile.Controls.ImageButton c_btnBrowse;
        private DALDARA.Mobile.Controls.ImageButton c_btnSearch;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextMenu;
        private System.Windows.Forms.MenuItem c_mnuOpen;
    }
}
