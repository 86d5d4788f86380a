/*
 * Edits a floor equipment's label and barcode. The constructor subscribes to the equipment's
 * update notification and fills the title and both text boxes, and the subscription is released
 * when the form closes. A scan is placed into whichever text box has focus, with a confirmation
 * before an existing value is replaced. OK checks that a changed barcode is valid, saves only when
 * something differs and then closes with DialogResult.OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;

namespace DALDARA.Mobile.MainApplication
{
    /// The FloorEquipmentEditForm displays the floor equipment's data.
    public class FloorEquipmentEditForm:BaseForm
    {
        private FloorEquipment                          m_floorEquipment;
        /// <summary>
        /// Kept so the update subscription can be released in OnClosed. Otherwise the equipment
        /// would go on calling HandleEquipmentUpdated after the form has closed.
        /// </summary>
        private Connection<FloorEquipment>              m_floorEquipmentUpdatedConnection;

        #region Designer Fields
        private System.ComponentModel.IContainer        components;
        private System.Windows.Forms.MainMenu           c_mnuMain;
        private System.Windows.Forms.MenuItem           c_mnuOk;
        private System.Windows.Forms.MenuItem           c_mnuLeftBlank;
        private System.Windows.Forms.TextBox            c_txtName;
        private System.Windows.Forms.TextBox            c_txtBarcode;
        private System.Windows.Forms.Label              c_lblBarcode;
        private System.Windows.Forms.Label              c_lblName;
        #endregion

        #region Constructor
        public FloorEquipmentEditForm(FloorEquipment floorEquipment)
        {
            InitializeComponent();

            m_floorEquipment = floorEquipment;
            m_floorEquipmentUpdatedConnection = floorEquipment.OnUpdated.Connect(HandleEquipmentUpdated);

            // The handler is called once directly so the fields show current values before any
            // update fires.
            HandleEquipmentUpdated(m_floorEquipment);
        }

        protected override void OnClosed(EventArgs e)
        {
            // The connection is released after the base close handling has run.
            base.OnClosed(e);

            if (m_floorEquipmentUpdatedConnection != null)
            {
                m_floorEquipmentUpdatedConnection.Dispose();
            }
        }
        #endregion

        #region Overridden Methods

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// A scan equal to the focused box's text is ignored, and an empty box is filled without
        /// asking. Otherwise the user is asked, with No as the default button, before the value is
        /// overwritten. If neither box has focus, the scan is dropped.
        /// </summary>
        protected override void OnReadId(string idData)
        {
            if (c_txtName.Focused)
            {
                if (c_txtName.Text == idData)
                {
                    return;
                }
                else if (String.IsNullOrEmpty(c_txtName.Text))
                {
                    c_txtName.Text = idData;
                    return;
                }
                else if (DialogResult.Yes == MessageBox.Show(Resources.StrOverwriteValue, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    c_txtName.Text = idData;
                }
            }
            else if (c_txtBarcode.Focused)
            {
                if (c_txtBarcode.Text == idData)
                {
                    return;
                }
                else if (String.IsNullOrEmpty(c_txtBarcode.Text))
                {
                    c_txtBarcode.Text = idData;
                    return;
                }
                else if (DialogResult.Yes == MessageBox.Show(Resources.StrOverwriteValue, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    c_txtBarcode.Text = idData;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The argument is ignored and m_floorEquipment is read instead. Any update therefore
        /// replaces whatever the user has typed but not yet saved.
        /// </summary>
        private void HandleEquipmentUpdated(FloorEquipment floorEquipment)
        {
            Text = String.Format(CultureInfo.CurrentCulture, Resources.StrEditFormat, m_floorEquipment.DisplayName);

            c_txtName.Text      = m_floorEquipment.Label;
            c_txtBarcode.Text   = m_floorEquipment.Barcode;
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FloorEquipmentEditForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_txtName = new System.Windows.Forms.TextBox();
            this.c_txtBarcode = new System.Windows.Forms.TextBox();
            this.c_lblBarcode = new System.Windows.Forms.Label();
            this.c_lblName = new System.Windows.Forms.Label();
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
            // c_txtName
            // 
            resources.ApplyResources(this.c_txtName, "c_txtName");
            this.c_txtName.Name = "c_txtName";
            // 
            // c_txtBarcode
            // 
            resources.ApplyResources(this.c_txtBarcode, "c_txtBarcode");
            this.c_txtBarcode.Name = "c_txtBarcode";
            // 
            // c_lblBarcode
            // 
            resources.ApplyResources(this.c_lblBarcode, "c_lblBarcode");
            this.c_lblBarcode.Name = "c_lblBarcode";
            // 
            // c_lblName
            // 
            resources.ApplyResources(this.c_lblName, "c_lblName");
            this.c_lblName.Name = "c_lblName";
            // 
            // FloorEquipmentEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_txtName);
            this.Controls.Add(this.c_txtBarcode);
            this.Controls.Add(this.c_lblBarcode);
            this.Controls.Add(this.c_lblName);
            this.Menu = this.c_mnuMain;
            this.Name = "FloorEquipmentEditForm";
            this.Controls.SetChildIndex(this.c_lblName, 0);
            this.Controls.SetChildIndex(this.c_lblBarcode, 0);
            this.Controls.SetChildIndex(this.c_txtBarcode, 0);
            this.Controls.SetChildIndex(this.c_txtName, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Control Events

        /// <summary>
        /// The validity check is skipped when the barcode is unchanged, so the equipment's own
        /// barcode is never reported as existing. A failed check shows a message and keeps the form
        /// open.
        /// </summary>
        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Verify the barcode is unique.
                if (c_txtBarcode.Text != m_floorEquipment.Barcode && !m_floorEquipment.IsValidBarcode(c_txtBarcode.Text))
                {
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.StrBarcodeExistsFormat, c_txtBarcode.Text), Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    return;
                }

                // The update is made only when the name or barcode differs, so an unchanged OK
                // does not trigger an update notification.
                if (c_txtName.Text != m_floorEquipment.Label || c_txtBarcode.Text != m_floorEquipment.Barcode)
                {
                    m_floorEquipment.UpdateFloorEquipment(c_txtName.Text, c_txtBarcode.Text);
                }

                // Setting DialogResult on a modal form closes it and reports OK to the caller.
                DialogResult = DialogResult.OK;
            }
        }

        #endregion
    }
}
