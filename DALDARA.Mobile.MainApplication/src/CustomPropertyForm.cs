/*
 * Lets the user enter a name and a value for a custom property of a container, prefilled from an
 * existing property when one is passed in. Scanned ID data goes into whichever of the two text
 * boxes has focus, and the user is asked before a non-empty box is overwritten. On OK the
 * container first checks the name. If the property is new, or its name or value changed, any
 * existing property is deleted and a new one is added with the entered text. The dialog then
 * closes with OK.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Adds a custom property to a container, or edits one of its properties.
    /// </summary>
    public class CustomPropertyForm : BaseForm
    {
        /// <summary>
        /// Checks names and creates properties; the constructor reads its DisplayName for the
        /// title, so a null container fails there.
        /// </summary>
        private ICustomPropertyContainer m_container;
        /// <summary>
        /// Null while adding; otherwise the property that OK replaces and that is passed along with
        /// the name for validation.
        /// </summary>
        private CustomProperty m_customProperty;

        /// <param name="container">The equipment that holds the property.</param>
        /// <param name="customProperty">The property to edit, or null to add one.</param>
        public CustomPropertyForm(ICustomPropertyContainer container, CustomProperty customProperty)
        {
            InitializeComponent();

            m_container = container;
            m_customProperty = customProperty;
            this.Text = string.Format(CultureInfo.CurrentCulture, Resources.StrCustomPropertyFormat, container.DisplayName);
            if (customProperty != null)
            {
                c_txtName.Text = customProperty.Name;
                c_txtValue.Text = customProperty.Value;
            }
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }

        protected override void OnReadId(string idData)
        {
            // Only the name and value boxes take scanned data; if neither has focus the scan is
            // ignored.
            TextBox textBox = c_txtName.Focused ? c_txtName : (c_txtValue.Focused ? c_txtValue : null);
            // A scan equal to the current text changes nothing, so the user is not asked.
            if (textBox != null && textBox.Text != idData)
            {
                // An empty box is filled without asking; otherwise Yes/No defaults to No
                // (Button2), so an accidental confirm keeps the old text.
                if (string.IsNullOrEmpty(textBox.Text) ||
                    DialogResult.Yes == MessageBox.Show(Resources.StrOverwriteValue, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    textBox.Text = idData;
                }
            }
        }

        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            // The edited property, or null when adding, is passed together with the typed name.
            if (!m_container.ValidateCustomPropertyName(c_txtName.Text, m_customProperty))
            {
                MessageBox.Show(Resources.StrInvalidName, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                // Returns without setting DialogResult, so the form stays open for the user to
                // correct the name.
                return;
            }

            // Adding always creates a property; an edit touches the model only when the text
            // differs, e.g. an unchanged name and value skips delete and add but still closes with
            // OK.
            if (m_customProperty == null || m_customProperty.Name != c_txtName.Text || m_customProperty.Value != c_txtValue.Text)
            {
                using (new WaitCursor())
                {
                    // The model has no update: an edit replaces the property.
                    if (m_customProperty != null)
                    {
                        // The old property is removed first and a new one is then created from
                        // both text boxes, so even a value-only edit goes through delete and add.
                        m_customProperty.DeleteCustomProperty();
                    }
                    m_container.AddCustomProperty(c_txtName.Text, c_txtValue.Text);
                }
            }
            // Reached on every path that passes name validation, whether or not the model changed.
            DialogResult = DialogResult.OK;
        }

        private System.ComponentModel.IContainer components = null;
        private MainMenu c_mnuMain;
        private MenuItem c_mnuLeftBlank;
        private MenuItem c_mnuOk;
        private Label c_lblName;
        private TextBox c_txtName;
        private Label c_lblValue;
        private TextBox c_txtValue;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomPropertyForm));
            this.c_mnuMain = new MainMenu();
            this.c_mnuLeftBlank = new MenuItem();
            this.c_mnuOk = new MenuItem();
            this.c_lblName = new Label();
            this.c_txtName = new TextBox();
            this.c_lblValue = new Label();
            this.c_txtValue = new TextBox();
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
            this.c_mnuOk.Click += new EventHandler(this.c_mnuOk_Click);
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
            // CustomPropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_txtName);
            this.Controls.Add(this.c_txtValue);
            this.Controls.Add(this.c_lblValue);
            this.Controls.Add(this.c_lblName);
            this.Menu = this.c_mnuMain;
            this.Name = "CustomPropertyForm";
            this.Controls.SetChildIndex(this.c_lblName, 0);
            this.Controls.SetChildIndex(this.c_lblValue, 0);
            this.Controls.SetChildIndex(this.c_txtValue, 0);
            this.Controls.SetChildIndex(this.c_txtName, 0);
            this.ResumeLayout(false);
        }
    }
}
