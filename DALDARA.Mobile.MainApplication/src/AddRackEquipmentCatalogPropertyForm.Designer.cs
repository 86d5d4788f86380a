namespace DALDARA.Mobile.MainApplication
{
    partial class AddRackEquipmentCatalogPropertyForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddRackEquipmentCatalogPropertyForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_lblName = new System.Windows.Forms.Label();
            this.c_txtName = new System.Windows.Forms.TextBox();
            this.c_lblValue = new System.Windows.Forms.Label();
            this.c_txtValue = new System.Windows.Forms.TextBox();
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
            // c_lblName
            // 
            resources.ApplyResources(this.c_lblName, "c_lblName");
            this.c_lblName.Name = "c_lblName";
            // 
            // c_txtName
            // 
            resources.ApplyResources(this.c_txtName, "c_txtName");
            this.c_txtName.Name = "c_txtName";
            // 
            // c_lblValue
            // 
            resources.ApplyResources(this.c_lblValue, "c_lblValue");
            this.c_lblValue.Name = "c_lblValue";
            // 
            // c_txtValue
            // 
            resources.ApplyResources(this.c_txtValue, "c_txtValue");
            this.c_txtValue.Name = "c_txtValue";
            // 
            // AddRackEquipmentCatalogPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_txtName);
            this.Controls.Add(this.c_txtValue);
            this.Controls.Add(this.c_lblValue);
            this.Controls.Add(this.c_lblName);
            this.Menu = this.c_mnuMain;
            this.Name = "AddEquipmentCatalogPropertyForm";
            this.Controls.SetChildIndex(this.c_lblName, 0);
            this.Controls.SetChildIndex(this.c_lblValue, 0);
            this.Controls.SetChildIndex(this.c_txtValue, 0);
            this.Controls.SetChildIndex(this.c_txtName, 0);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem c_mnuLeftBlank;
        private System.Windows.Forms.MenuItem c_mnuOk;
        private System.Windows.Forms.Label c_lblName;
        private System.Windows.Forms.TextBox c_txtName;
        private System.Windows.Forms.Label c_lblValue;
        private System.Windows.Forms.TextBox c_txtValue;
    }
}
