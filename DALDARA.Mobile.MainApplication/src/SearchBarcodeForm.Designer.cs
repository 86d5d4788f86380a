namespace DALDARA.Mobile.MainApplication
{
    partial class SearchBarcodeForm
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( )
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SearchBarcodeForm ) );
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_leftBlank = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_txtBarcode = new System.Windows.Forms.TextBox();
            this.c_lblBarcode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_leftBlank);
            this.c_mnuMain.MenuItems.Add(this.c_mnuOk);
            resources.ApplyResources( this.c_leftBlank, "c_leftBlank" );
            // 
            // c_mnuOk
            // 
            resources.ApplyResources( this.c_mnuOk, "c_mnuOk" );
            this.c_mnuOk.Click += new System.EventHandler( this.c_mnuOk_Click );
            // 
            // c_txtBarcode
            // 
            resources.ApplyResources( this.c_txtBarcode, "c_txtBarcode" );
            this.c_txtBarcode.Name = "c_txtBarcode";
            // 
            // c_lblBarcode
            // 
            resources.ApplyResources( this.c_lblBarcode, "c_lblBarcode" );
            this.c_lblBarcode.Name = "c_lblBarcode";
            // 
            // SearchBarcodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources( this, "$this" );
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_txtBarcode);
            this.Controls.Add(this.c_lblBarcode);
            this.Menu = this.c_mnuMain;
            this.Name = "SearchBarcodeForm";
            this.Controls.SetChildIndex(this.c_lblBarcode, 0);
            this.Controls.SetChildIndex(this.c_txtBarcode, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem c_leftBlank;
        private System.Windows.Forms.MenuItem c_mnuOk;
        private System.Windows.Forms.TextBox c_txtBarcode;
        private System.Windows.Forms.Label c_lblBarcode;
    }
}
