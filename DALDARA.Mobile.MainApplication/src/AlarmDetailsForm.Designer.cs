namespace DALDARA.Mobile.MainApplication
{
    partial class AlarmDetailsForm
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(
                typeof(AlarmDetailsForm) );
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuMenu = new System.Windows.Forms.MenuItem();
            this.c_mnuMore = new System.Windows.Forms.MenuItem();
            this.c_panelPage1 = new System.Windows.Forms.Panel();
            this.c_txtDescription = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_scrollDescription = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_lblDescription = new System.Windows.Forms.Label();
            this.c_txtSeverity = new System.Windows.Forms.TextBox();
            this.c_lblSeverity = new System.Windows.Forms.Label();
            this.c_txtResolved = new System.Windows.Forms.TextBox();
            this.c_lblResolved = new System.Windows.Forms.Label();
            this.c_txtSensor = new System.Windows.Forms.TextBox();
            this.c_txtOccurred = new System.Windows.Forms.TextBox();
            this.c_lblSensor = new System.Windows.Forms.Label();
            this.c_lblOccurred = new System.Windows.Forms.Label();
            this.c_panelPage2 = new System.Windows.Forms.Panel();
            this.c_txtRecommendedAction = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_scrollRecommendedAction = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_lblRecommendedAction = new System.Windows.Forms.Label();
            this.c_mnuContextMenu = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuDevice = new System.Windows.Forms.MenuItem();
            this.c_mnuEquipment = new System.Windows.Forms.MenuItem();
            this.c_panelPage1.SuspendLayout();
            this.c_panelPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add( this.c_mnuMenu );
            this.c_mnuMain.MenuItems.Add( this.c_mnuMore );
            // 
            // c_mnuMenu
            // 
            resources.ApplyResources( this.c_mnuMenu, "c_mnuMenu" );
            this.c_mnuMenu.Click += new System.EventHandler( this.c_mnuMenu_Click );
            // 
            // c_mnuMore
            // 
            resources.ApplyResources( this.c_mnuMore, "c_mnuMore" );
            this.c_mnuMore.Click += new System.EventHandler(this.c_mnuMore_Click);
            // 
            // c_panelPage1
            // 
            resources.ApplyResources( this.c_panelPage1, "c_panelPage1" );
            this.c_panelPage1.BackColor = System.Drawing.Color.Gainsboro;
            this.c_panelPage1.Controls.Add( this.c_txtDescription );
            this.c_panelPage1.Controls.Add( this.c_scrollDescription );
            this.c_panelPage1.Controls.Add( this.c_lblDescription );
            this.c_panelPage1.Controls.Add( this.c_txtSeverity );
            this.c_panelPage1.Controls.Add( this.c_lblSeverity );
            this.c_panelPage1.Controls.Add( this.c_txtResolved );
            this.c_panelPage1.Controls.Add( this.c_lblResolved );
            this.c_panelPage1.Controls.Add( this.c_txtSensor );
            this.c_panelPage1.Controls.Add( this.c_txtOccurred );
            this.c_panelPage1.Controls.Add( this.c_lblSensor );
            this.c_panelPage1.Controls.Add( this.c_lblOccurred );
            this.c_panelPage1.Name = "c_panelPage1";
            // 
            // c_txtDescription
            // 
            resources.ApplyResources( this.c_txtDescription, "c_txtDescription" );
            this.c_txtDescription.Name = "c_txtDescription";
            this.c_txtDescription.ReadOnly = true;
            this.c_txtDescription.TabStop = false;
            this.c_txtDescription.VerticalScrollBar = this.c_scrollDescription;
            // 
            // c_scrollDescription
            // 
            resources.ApplyResources( this.c_scrollDescription, "c_scrollDescription" );
            this.c_scrollDescription.Name = "c_scrollDescription";
            this.c_scrollDescription.TabStop = false;
            this.c_scrollDescription.Value = 0;
            // 
            // c_lblDescription
            // 
            resources.ApplyResources( this.c_lblDescription, "c_lblDescription" );
            this.c_lblDescription.Name = "c_lblDescription";
            // 
            // c_txtSeverity
            // 
            resources.ApplyResources( this.c_txtSeverity, "c_txtSeverity" );
            this.c_txtSeverity.BackColor = System.Drawing.Color.Silver;
            this.c_txtSeverity.Name = "c_txtSeverity";
            this.c_txtSeverity.ReadOnly = true;
            // 
            // c_lblSeverity
            // 
            resources.ApplyResources( this.c_lblSeverity, "c_lblSeverity" );
            this.c_lblSeverity.Name = "c_lblSeverity";
            // 
            // c_txtResolved
            // 
            resources.ApplyResources( this.c_txtResolved, "c_txtResolved" );
            this.c_txtResolved.BackColor = System.Drawing.Color.Silver;
            this.c_txtResolved.Name = "c_txtResolved";
            this.c_txtResolved.ReadOnly = true;
            // 
            // c_lblResolved
            // 
            resources.ApplyResources( this.c_lblResolved, "c_lblResolved" );
            this.c_lblResolved.Name = "c_lblResolved";
            // 
            // c_txtSensor
            // 
            resources.ApplyResources( this.c_txtSensor, "c_txtSensor" );
            this.c_txtSensor.BackColor = System.Drawing.Color.Silver;
            this.c_txtSensor.Name = "c_txtSensor";
            this.c_txtSensor.ReadOnly = true;
            // 
            // c_txtOccurred
            // 
            resources.ApplyResources( this.c_txtOccurred, "c_txtOccurred" );
            this.c_txtOccurred.BackColor = System.Drawing.Color.Silver;
            this.c_txtOccurred.Name = "c_txtOccurred";
            this.c_txtOccurred.ReadOnly = true;
            // 
            // c_lblSensor
            // 
            resources.ApplyResources( this.c_lblSensor, "c_lblSensor" );
            this.c_lblSensor.Name = "c_lblSensor";
            // 
            // c_lblOccurred
            // 
            resources.ApplyResources( this.c_lblOccurred, "c_lblOccurred" );
            this.c_lblOccurred.Name = "c_lblOccurred";
            // 
            // c_panelPage2
            // 
            resources.ApplyResources( this.c_panelPage2, "c_panelPage2" );
            this.c_panelPage2.BackColor = System.Drawing.Color.Gainsboro;
            this.c_panelPage2.Controls.Add( this.c_txtRecommendedAction );
            this.c_panelPage2.Controls.Add( this.c_scrollRecommendedAction );
            this.c_panelPage2.Controls.Add( this.c_lblRecommendedAction );
            this.c_panelPage2.Name = "c_panelPage2";
            // 
            // c_txtRecommendedAction
            // 
            resources.ApplyResources( this.c_txtRecommendedAction, "c_txtRecommendedAction" );
            this.c_txtRecommendedAction.Name = "c_txtRecommendedAction";
            this.c_txtRecommendedAction.ReadOnly = true;
            this.c_txtRecommendedAction.VerticalScrollBar = this.c_scrollRecommendedAction;
            // 
            // c_scrollRecommendedAction
            // 
            resources.ApplyResources( this.c_scrollRecommendedAction, "c_scrollRecommendedAction" );
            this.c_scrollRecommendedAction.Name = "c_scrollRecommendedAction";
            this.c_scrollRecommendedAction.TabStop = false;
            this.c_scrollRecommendedAction.Value = 0;
            // 
            // c_lblRecommendedAction
            // 
            resources.ApplyResources( this.c_lblRecommendedAction, "c_lblRecommendedAction" );
            this.c_lblRecommendedAction.Name = "c_lblRecommendedAction";
            // 
            // c_mnuContextMenu
            // 
            this.c_mnuContextMenu.HideDisabledMenuItems = true;
            this.c_mnuContextMenu.MenuItems.Add(this.c_mnuDevice);
            this.c_mnuContextMenu.MenuItems.Add(this.c_mnuEquipment);
            this.c_mnuContextMenu.Popup += new System.EventHandler(this.c_mnuContextMenu_Popup);
            // 
            // c_mnuDevice
            // 
            resources.ApplyResources(this.c_mnuDevice, "c_mnuDevice");
            this.c_mnuDevice.Click += new System.EventHandler(this.c_mnuGoToDevice_Click);
            // 
            // c_mnuEquipment
            // 
            resources.ApplyResources(this.c_mnuEquipment, "c_mnuEquipment");
            this.c_mnuEquipment.Click += new System.EventHandler(this.c_mnuGoToEquipment_Click);
            // 
            // AlarmDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add( this.c_panelPage1 );
            this.Controls.Add( this.c_panelPage2 );
            this.Menu = this.c_mnuMain;
            this.Name = "AlarmDetailsForm";
            this.Controls.SetChildIndex(this.c_panelPage2, 0);
            this.Controls.SetChildIndex(this.c_panelPage1, 0);
            this.c_panelPage1.ResumeLayout(false);
            this.c_panelPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.Panel c_panelPage1;
        private System.Windows.Forms.TextBox c_txtSeverity;
        private System.Windows.Forms.Label c_lblSeverity;
        private System.Windows.Forms.TextBox c_txtResolved;
        private System.Windows.Forms.Label c_lblResolved;
        private System.Windows.Forms.TextBox c_txtSensor;
        private System.Windows.Forms.Label c_lblOccurred;
        private System.Windows.Forms.TextBox c_txtOccurred;
        private System.Windows.Forms.Label c_lblSensor;
        private System.Windows.Forms.Panel c_panelPage2;
        private DALDARA.Mobile.Controls.TextBoxEx c_txtRecommendedAction;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollRecommendedAction;
        private System.Windows.Forms.Label c_lblRecommendedAction;
        private System.Windows.Forms.MenuItem c_mnuMenu;
        private System.Windows.Forms.MenuItem c_mnuMore;
		private DALDARA.Mobile.Controls.ContextMenuEx c_mnuContextMenu;
		private System.Windows.Forms.MenuItem c_mnuDevice;
        private System.Windows.Forms.MenuItem c_mnuEquipment;
        private DALDARA.Mobile.Controls.TextBoxEx c_txtDescription;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollDescription;
        private System.Windows.Forms.Label c_lblDescription;
    }
}
