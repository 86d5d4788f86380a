namespace DALDARA.Mobile.MainApplication
{
    partial class AddBladePropertyForm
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
            if ( disposing && (components != null) )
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
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.c_mnuNext_Click = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.c_textBoxExFamily = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_boxBladeWidth = new DALDARA.Mobile.Controls.BoxMenu();
            this.c_boxBladeHeight = new DALDARA.Mobile.Controls.BoxMenu();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.menuItem1);
            this.c_mnuMain.MenuItems.Add(this.c_mnuNext_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "";
            // 
            // c_mnuNext_Click
            // 
            this.c_mnuNext_Click.Text = "Next...";
            this.c_mnuNext_Click.Click += new System.EventHandler(this.c_mnuNext_Click_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Width";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(13, 80);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Height";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(13, 137);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Family";
            // 
            // c_textBoxExFamily
            // 
            this.c_textBoxExFamily.Location = new System.Drawing.Point(13, 155);
            this.c_textBoxExFamily.Name = "c_textBoxExFamily";
            this.c_textBoxExFamily.Size = new System.Drawing.Size(210, 21);
            this.c_textBoxExFamily.TabIndex = 10;
            this.c_textBoxExFamily.VerticalScrollBar = null;
            // 
            // c_boxBladeWidth
            // 
            this.c_boxBladeWidth.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.c_boxBladeWidth.Location = new System.Drawing.Point( 13, 48 );
            this.c_boxBladeWidth.Name = "c_boxBladeWidth";
            this.c_boxBladeWidth.SelectedIndex = -1;
            this.c_boxBladeWidth.SelectedItem = null;
            this.c_boxBladeWidth.Size = new System.Drawing.Size(175, 24);
            this.c_boxBladeWidth.TabIndex = 19;
            this.c_boxBladeWidth.TabStop = false;
            // 
            // c_boxBladeHeight
            // 
            this.c_boxBladeHeight.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.c_boxBladeHeight.Location = new System.Drawing.Point( 13, 97 );
            this.c_boxBladeHeight.Name = "c_boxBladeHeight";
            this.c_boxBladeHeight.SelectedIndex = -1;
            this.c_boxBladeHeight.SelectedItem = null;
            this.c_boxBladeHeight.Size = new System.Drawing.Size(175, 24);
            this.c_boxBladeHeight.TabIndex = 20;
            this.c_boxBladeHeight.TabStop = false;
            // 
            // AddBladePropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add( this.c_boxBladeHeight );
            this.Controls.Add( this.c_boxBladeWidth );
            this.Controls.Add( this.c_textBoxExFamily );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.label2 );
            this.Menu = this.c_mnuMain;
            this.Name = "AddBladePropertyForm";
            this.Load += new System.EventHandler(this.AddBladePropertyForm_Load);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.c_textBoxExFamily, 0);
            this.Controls.SetChildIndex(this.c_boxBladeWidth, 0);
            this.Controls.SetChildIndex(this.c_boxBladeHeight, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem c_mnuNext_Click;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private DALDARA.Mobile.Controls.TextBoxEx c_textBoxExFamily;
        private DALDARA.Mobile.Controls.BoxMenu c_boxBladeWidth;
        private DALDARA.Mobile.Controls.BoxMenu c_boxBladeHeight;
    }
}
