/*
 * Shows one certificate's subject, issuer and validity data across three group panels, with the
 * main menu stepping from one panel to the next. The constructor runs InitializeComponent first,
 * which builds the controls and applies their text and layout from resources, and only then copies
 * the CertificateDetail values into the value labels. It also marks the expiry date when that date
 * has passed. The More item's click handler moves between panels by checking which one is
 * currently visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// This form shows the details of an SSL certificate:
    /// the subject, the issuer and the validity data.
    /// </summary>
    public class SslCertificateDetailsForm : BaseForm
    {
        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu c_mnuMain;
        /// <summary>
        /// These three panels act as pages, and after each click c_mnuMore_Click leaves exactly one
        /// of them visible.
        /// </summary>
        private DALDARA.Mobile.Controls.GroupContainer c_groupIssuedTo;
        private DALDARA.Mobile.Controls.GroupContainer c_groupIssuedBy;
        private DALDARA.Mobile.Controls.GroupContainer c_groupDetails;
        /// <summary>
        /// Each caption label pairs with a Value label whose text the constructor sets at run time,
        /// while captions keep their resource text.
        /// </summary>
        private System.Windows.Forms.Label c_lblToCommonName;
        private System.Windows.Forms.Label c_lblToOrganizationalUnit;
        private System.Windows.Forms.Label c_lblToOrganization;
        private System.Windows.Forms.Label c_lblToCommonNameValue;
        private System.Windows.Forms.Label c_lblToOrganizationValue;
        private System.Windows.Forms.Label c_lblToOrganizationalUnitValue;
        private System.Windows.Forms.Label c_lblByOrganizationalUnitValue;
        private System.Windows.Forms.Label c_lblByOrganizationValue;
        private System.Windows.Forms.Label c_lblByCommonNameValue;
        private System.Windows.Forms.Label c_lblByOrganizationalUnit;
        private System.Windows.Forms.Label c_lblByOrganization;
        private System.Windows.Forms.Label c_lblByCommonName;
        private System.Windows.Forms.Label c_lblFingerprintValue;
        private System.Windows.Forms.Label c_lblSerialValue;
        private System.Windows.Forms.Label c_lblFingerprint;
        private System.Windows.Forms.Label c_lblValidity;
        private System.Windows.Forms.Label c_lblSerial;
        private System.Windows.Forms.Label c_lblExpiresOn;
        private System.Windows.Forms.Label c_lblIssuedOn;
        private System.Windows.Forms.Label c_lblExpiresOnValue;
        private System.Windows.Forms.Label c_lblIssuedOnValue;
        /// <summary>
        /// This item has no Click handler wired in InitializeComponent, so only c_mnuMore reacts to
        /// the user.
        /// </summary>
        private System.Windows.Forms.MenuItem c_mnuLeftBlank;
        private System.Windows.Forms.MenuItem c_mnuMore;

        #endregion

        #region Constructor & Destructor

        /// <summary>
        /// Every member of certificateDetail is read without a null check, so a null argument
        /// throws once InitializeComponent has finished.
        /// </summary>
        public SslCertificateDetailsForm(CertificateDetail certificateDetail)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Set tha values
            c_lblToCommonNameValue.Text = certificateDetail.IssuedToName;
            c_lblToOrganizationValue.Text = certificateDetail.IssuedToOrg;
            c_lblToOrganizationalUnitValue.Text = certificateDetail.IssuedToOrgUnit;

            c_lblByCommonNameValue.Text = certificateDetail.IssuedByName;
            c_lblByOrganizationValue.Text = certificateDetail.IssuedByOrg;
            c_lblByOrganizationalUnitValue.Text = certificateDetail.IssuedByOrgUnit;

            c_lblSerialValue.Text = certificateDetail.SerialNumber;
            // Both dates use ToString with no format argument.
            c_lblIssuedOnValue.Text = certificateDetail.IssueDate.ToString();
            c_lblExpiresOnValue.Text = certificateDetail.Expires.ToString();
            c_lblFingerprintValue.Text = certificateDetail.Fingerprint;

            // The comparison is strict, so an Expires equal to the current time is not flagged,
            // while a certificate that expired a minute ago gets a red, bold expiry value.
            if (DateTime.Now > certificateDetail.Expires)
            {
                c_lblExpiresOnValue.ForeColor = Color.Red;
                // The new Font reuses the existing name and size, so only the style changes.
                c_lblExpiresOnValue.Font = new Font(c_lblExpiresOnValue.Font.Name,
                    c_lblExpiresOnValue.Font.Size, FontStyle.Bold);
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Opens the help document.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            // Handled receives the result of HelpManager.OpenHelp before the base override runs,
            // so the base sees whether help was opened here.
            e.Handled = HelpManager.OpenHelp(HelpTopic.LogOn);
            base.OnOpenHelp (e);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler that gets called when the user
        /// wants to see the other certificate details.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c_mnuMore_Click(object sender, EventArgs e)
        {
            // The panels are checked in the order IssuedTo, then IssuedBy. With IssuedTo showing,
            // a click shows IssuedBy, the next click shows Details, and the next falls to the else
            // branch and shows IssuedTo again. When neither of the first two panels is visible,
            // the else branch also restores IssuedTo.
            if (c_groupIssuedTo.Visible == true)
            {
                c_groupIssuedTo.Visible = false;
                c_groupIssuedBy.Visible = true;
                c_groupDetails.Visible = false;
            }
            else if (c_groupIssuedBy.Visible == true)
            {
                c_groupIssuedTo.Visible = false;
                c_groupIssuedBy.Visible = false;
                c_groupDetails.Visible = true;
            }
            else
            {
                c_groupIssuedTo.Visible = true;
                c_groupIssuedBy.Visible = false;
                c_groupDetails.Visible = false;
            }
        }

        #endregion

        #region Disposer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is disposed only when disposing is true and it is non-null, and
            // base.Dispose runs in every case.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SslCertificateDetailsForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
            this.c_mnuMore = new System.Windows.Forms.MenuItem();
            this.c_groupIssuedTo = new DALDARA.Mobile.Controls.GroupContainer();
            this.c_lblToOrganizationalUnitValue = new System.Windows.Forms.Label();
            this.c_lblToOrganizationValue = new System.Windows.Forms.Label();
            this.c_lblToCommonNameValue = new System.Windows.Forms.Label();
            this.c_lblToOrganizationalUnit = new System.Windows.Forms.Label();
            this.c_lblToOrganization = new System.Windows.Forms.Label();
            this.c_lblToCommonName = new System.Windows.Forms.Label();
            this.c_groupIssuedBy = new DALDARA.Mobile.Controls.GroupContainer();
            this.c_lblByOrganizationalUnitValue = new System.Windows.Forms.Label();
            this.c_lblByOrganizationValue = new System.Windows.Forms.Label();
            this.c_lblByCommonNameValue = new System.Windows.Forms.Label();
            this.c_lblByOrganizationalUnit = new System.Windows.Forms.Label();
            this.c_lblByOrganization = new System.Windows.Forms.Label();
            this.c_lblByCommonName = new System.Windows.Forms.Label();
            this.c_groupDetails = new DALDARA.Mobile.Controls.GroupContainer();
            this.c_lblExpiresOnValue = new System.Windows.Forms.Label();
            this.c_lblExpiresOn = new System.Windows.Forms.Label();
            this.c_lblIssuedOnValue = new System.Windows.Forms.Label();
            this.c_lblIssuedOn = new System.Windows.Forms.Label();
            this.c_lblFingerprintValue = new System.Windows.Forms.Label();
            this.c_lblSerialValue = new System.Windows.Forms.Label();
            this.c_lblFingerprint = new System.Windows.Forms.Label();
            this.c_lblValidity = new System.Windows.Forms.Label();
            this.c_lblSerial = new System.Windows.Forms.Label();
            this.c_groupIssuedTo.SuspendLayout();
            this.c_groupIssuedBy.SuspendLayout();
            this.c_groupDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuLeftBlank);
            this.c_mnuMain.MenuItems.Add(this.c_mnuMore);
            // 
            // c_mnuLeftBlank
            // 
            resources.ApplyResources(this.c_mnuLeftBlank, "c_mnuLeftBlank");
            // 
            // c_mnuMore
            // 
            resources.ApplyResources(this.c_mnuMore, "c_mnuMore");
            this.c_mnuMore.Click += new System.EventHandler(this.c_mnuMore_Click);
            // 
            // c_groupIssuedTo
            // 
            resources.ApplyResources(this.c_groupIssuedTo, "c_groupIssuedTo");
            this.c_groupIssuedTo.Controls.Add(this.c_lblToOrganizationalUnitValue);
            this.c_groupIssuedTo.Controls.Add(this.c_lblToOrganizationValue);
            this.c_groupIssuedTo.Controls.Add(this.c_lblToCommonNameValue);
            this.c_groupIssuedTo.Controls.Add(this.c_lblToOrganizationalUnit);
            this.c_groupIssuedTo.Controls.Add(this.c_lblToOrganization);
            this.c_groupIssuedTo.Controls.Add(this.c_lblToCommonName);
            this.c_groupIssuedTo.Name = "c_groupIssuedTo";
            this.c_groupIssuedTo.TabStop = false;
            // 
            // c_lblToOrganizationalUnitValue
            // 
            resources.ApplyResources(this.c_lblToOrganizationalUnitValue, "c_lblToOrganizationalUnitValue");
            this.c_lblToOrganizationalUnitValue.Name = "c_lblToOrganizationalUnitValue";
            // 
            // c_lblToOrganizationValue
            // 
            resources.ApplyResources(this.c_lblToOrganizationValue, "c_lblToOrganizationValue");
            this.c_lblToOrganizationValue.Name = "c_lblToOrganizationValue";
            // 
            // c_lblToCommonNameValue
            // 
            resources.ApplyResources(this.c_lblToCommonNameValue, "c_lblToCommonNameValue");
            this.c_lblToCommonNameValue.Name = "c_lblToCommonNameValue";
            // 
            // c_lblToOrganizationalUnit
            // 
            resources.ApplyResources(this.c_lblToOrganizationalUnit, "c_lblToOrganizationalUnit");
            this.c_lblToOrganizationalUnit.Name = "c_lblToOrganizationalUnit";
            // 
            // c_lblToOrganization
            // 
            resources.ApplyResources(this.c_lblToOrganization, "c_lblToOrganization");
            this.c_lblToOrganization.Name = "c_lblToOrganization";
            // 
            // c_lblToCommonName
            // 
            resources.ApplyResources(this.c_lblToCommonName, "c_lblToCommonName");
            this.c_lblToCommonName.Name = "c_lblToCommonName";
            // 
            // c_groupIssuedBy
            // 
            resources.ApplyResources(this.c_groupIssuedBy, "c_groupIssuedBy");
            this.c_groupIssuedBy.Controls.Add(this.c_lblByOrganizationalUnitValue);
            this.c_groupIssuedBy.Controls.Add(this.c_lblByOrganizationValue);
            this.c_groupIssuedBy.Controls.Add(this.c_lblByCommonNameValue);
            this.c_groupIssuedBy.Controls.Add(this.c_lblByOrganizationalUnit);
            this.c_groupIssuedBy.Controls.Add(this.c_lblByOrganization);
            this.c_groupIssuedBy.Controls.Add(this.c_lblByCommonName);
            this.c_groupIssuedBy.Name = "c_groupIssuedBy";
            this.c_groupIssuedBy.TabStop = false;
            // 
            // c_lblByOrganizationalUnitValue
            // 
            resources.ApplyResources(this.c_lblByOrganizationalUnitValue, "c_lblByOrganizationalUnitValue");
            this.c_lblByOrganizationalUnitValue.Name = "c_lblByOrganizationalUnitValue";
            // 
            // c_lblByOrganizationValue
            // 
            resources.ApplyResources(this.c_lblByOrganizationValue, "c_lblByOrganizationValue");
            this.c_lblByOrganizationValue.Name = "c_lblByOrganizationValue";
            // 
            // c_lblByCommonNameValue
            // 
            resources.ApplyResources(this.c_lblByCommonNameValue, "c_lblByCommonNameValue");
            this.c_lblByCommonNameValue.Name = "c_lblByCommonNameValue";
            // 
            // c_lblByOrganizationalUnit
            // 
            resources.ApplyResources(this.c_lblByOrganizationalUnit, "c_lblByOrganizationalUnit");
            this.c_lblByOrganizationalUnit.Name = "c_lblByOrganizationalUnit";
            // 
            // c_lblByOrganization
            // 
            resources.ApplyResources(this.c_lblByOrganization, "c_lblByOrganization");
            this.c_lblByOrganization.Name = "c_lblByOrganization";
            // 
            // c_lblByCommonName
            // 
            resources.ApplyResources(this.c_lblByCommonName, "c_lblByCommonName");
            this.c_lblByCommonName.Name = "c_lblByCommonName";
            // 
            // c_groupDetails
            // 
            resources.ApplyResources(this.c_groupDetails, "c_groupDetails");
            this.c_groupDetails.Controls.Add(this.c_lblExpiresOnValue);
            this.c_groupDetails.Controls.Add(this.c_lblExpiresOn);
            this.c_groupDetails.Controls.Add(this.c_lblIssuedOnValue);
            this.c_groupDetails.Controls.Add(this.c_lblIssuedOn);
            this.c_groupDetails.Controls.Add(this.c_lblFingerprintValue);
            this.c_groupDetails.Controls.Add(this.c_lblSerialValue);
            this.c_groupDetails.Controls.Add(this.c_lblFingerprint);
            this.c_groupDetails.Controls.Add(this.c_lblValidity);
            this.c_groupDetails.Controls.Add(this.c_lblSerial);
            this.c_groupDetails.Name = "c_groupDetails";
            this.c_groupDetails.TabStop = false;
            // 
            // c_lblExpiresOnValue
            // 
            resources.ApplyResources(this.c_lblExpiresOnValue, "c_lblExpiresOnValue");
            this.c_lblExpiresOnValue.Name = "c_lblExpiresOnValue";
            // 
            // c_lblExpiresOn
            // 
            resources.ApplyResources(this.c_lblExpiresOn, "c_lblExpiresOn");
            this.c_lblExpiresOn.Name = "c_lblExpiresOn";
            // 
            // c_lblIssuedOnValue
            // 
            resources.ApplyResources(this.c_lblIssuedOnValue, "c_lblIssuedOnValue");
            this.c_lblIssuedOnValue.Name = "c_lblIssuedOnValue";
            // 
            // c_lblIssuedOn
            // 
            resources.ApplyResources(this.c_lblIssuedOn, "c_lblIssuedOn");
            this.c_lblIssuedOn.Name = "c_lblIssuedOn";
            // 
            // c_lblFingerprintValue
            // 
            resources.ApplyResources(this.c_lblFingerprintValue, "c_lblFingerprintValue");
            this.c_lblFingerprintValue.Name = "c_lblFingerprintValue";
            // 
            // c_lblSerialValue
            // 
            resources.ApplyResources(this.c_lblSerialValue, "c_lblSerialValue");
            this.c_lblSerialValue.Name = "c_lblSerialValue";
            // 
            // c_lblFingerprint
            // 
            resources.ApplyResources(this.c_lblFingerprint, "c_lblFingerprint");
            this.c_lblFingerprint.Name = "c_lblFingerprint";
            // 
            // c_lblValidity
            // 
            resources.ApplyResources(this.c_lblValidity, "c_lblValidity");
            this.c_lblValidity.Name = "c_lblValidity";
            // 
            // c_lblSerial
            // 
            resources.ApplyResources(this.c_lblSerial, "c_lblSerial");
            this.c_lblSerial.Name = "c_lblSerial";
            // 
            // SslCertificateDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.c_groupIssuedTo);
            this.Controls.Add(this.c_groupIssuedBy);
            this.Controls.Add(this.c_groupDetails);
            this.Menu = this.c_mnuMain;
            this.Name = "SslCertificateDetailsForm";
            this.Controls.SetChildIndex(this.c_groupDetails, 0);
            this.Controls.SetChildIndex(this.c_groupIssuedBy, 0);
            this.Controls.SetChildIndex(this.c_groupIssuedTo, 0);
            this.c_groupIssuedTo.ResumeLayout(false);
            this.c_groupIssuedBy.ResumeLayout(false);
            this.c_groupDetails.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
