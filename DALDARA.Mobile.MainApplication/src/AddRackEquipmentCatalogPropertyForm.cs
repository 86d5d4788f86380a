/*
 * Lets the user enter a name and value pair for a custom property of the catalog item being added,
 * with the item's model name in the title. The caller fills both boxes and passes the names
 * already taken. Scanned ID data goes into whichever box has focus. The OK menu item closes the
 * dialog with OK only when the name is non-empty and not already taken, and the caller then reads
 * the two boxes through PropertyName and PropertyValue.
 */
using System;
using System.Windows.Forms;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;
using System.Collections.Generic;

namespace DALDARA.Mobile.MainApplication
{
    public partial class AddRackEquipmentCatalogPropertyForm : BaseForm
    {
        /// <summary>
        /// Names the entered name may not repeat; IsNameValid compares against it by exact string
        /// equality. The field keeps the caller's list reference, so changes the caller makes to
        /// that list are seen here.
        /// </summary>
        private List<string> m_conflictingNames;

        public AddRackEquipmentCatalogPropertyForm(AddMoveRackEquipmentRecord addEquipmentRecord, string name, string value, List<string> conflictingNames)
        {
            InitializeComponent();

            // The title is built from the resource format string and the model name of the item in
            // the record, so the record must already have CatalogItemToAdd set.
            this.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.StrCustomPropertyFormat, addEquipmentRecord.CatalogItemToAdd.ModelName);
            c_txtName.Text = name;
            c_txtValue.Text = value;
            m_conflictingNames = conflictingNames;
        }

        public string PropertyName
        {
            get { return c_txtName.Text; }
        }

        public string PropertyValue
        {
            get { return c_txtValue.Text; }
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AddEquipment);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Scanned data goes only to the focused box and is dropped when neither box has focus or
        /// the name box is read-only. Data equal to the current text does nothing, an empty box is
        /// filled without asking, and a non-empty box is replaced only on Yes. Button2 (No) is the
        /// default answer.
        /// </summary>
        protected override void OnReadId(string idData)
        {
            if (c_txtName.Focused && !c_txtName.ReadOnly)
            {
                if (c_txtName.Text != idData)
                {
                    if (string.IsNullOrEmpty(c_txtName.Text))
                    {
                        c_txtName.Text = idData;
                    }
                    else
                    {
                        if (DialogResult.Yes == MessageBox.Show(Resources.StrOverwriteValue, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        {
                            c_txtName.Text = idData;
                        }
                    }
                }
            }
            else if (c_txtValue.Focused)
            {
                if (c_txtValue.Text != idData)
                {
                    if (string.IsNullOrEmpty(c_txtValue.Text))
                    {
                        c_txtValue.Text = idData;
                    }
                    else
                    {
                        if (DialogResult.Yes == MessageBox.Show(Resources.StrOverwriteValue, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        {
                            c_txtValue.Text = idData;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For example, with taken names "Color" and "Size", "Size" fails but "size" passes, since
        /// string == is ordinal and case-sensitive.
        /// </summary>
        private bool IsNameValid()
        {
            if (string.IsNullOrEmpty(c_txtName.Text)) return false;
            foreach (string confict in m_conflictingNames)
            {
                if (confict == c_txtName.Text) return false; 
            }
            return true;
        }

        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            if (!IsNameValid())
            {
                // Returning here keeps the dialog open so the user can correct the name.
                MessageBox.Show(Resources.StrInvalidName, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return;
            }
            // Setting DialogResult is what closes the modal form and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
