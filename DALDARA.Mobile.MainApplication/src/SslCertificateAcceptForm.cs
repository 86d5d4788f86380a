/*
 * Asks the user whether to accept an SSL certificate met while connecting to the web service, and
 * records the answer. The constructor stores the certificate details, shows a red expired warning
 * when needed and starts a 45-second cancel timer. OK writes the permanent-or-temporary choice
 * into the details and hands them to the CertificatePolicy singleton. The view button opens a
 * details dialog. If the timer fires first, it aborts that dialog or cancels this form.
 */
using System;
using System.Drawing;
using DALDARA.Mobile.Controls;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// WEB SERVICE URL CONNECTION aşamasında kullanılan ssl certificate onay screen 
    /// </summary>
    public class SslCertificateAcceptForm : BaseForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu c_mnuMain;
        private System.Windows.Forms.Label c_lblInfo;
        private System.Windows.Forms.MenuItem c_mnuLeftBlank;
        private System.Windows.Forms.MenuItem c_mnuOk;
        private ImageButton c_btnViewSsl;
        private System.Windows.Forms.Label c_lblExpired;
        private System.Windows.Forms.RadioButton c_radioPermanently;
        private System.Windows.Forms.RadioButton c_radioTemporary;
        private System.Windows.Forms.Label c_lblPermanently;
        private System.Windows.Forms.Label c_lblTemporarily;
        private System.Windows.Forms.Timer c_timerCancel;
        /// <summary>
        /// The certificate being judged; the OK handler sets IsPermanent on this same object before
        /// passing it to CertificatePolicy.
        /// </summary>
        private Foundation.CertificateDetail m_certificateDetails;
        /// <summary>
        /// Non-null only while the details dialog is shown, so the timer tick can tell which form
        /// to close.
        /// </summary>
        private SslCertificateDetailsForm m_sslCertificateDetailsForm;

        public SslCertificateAcceptForm(Foundation.CertificateDetail certificateDetails)
            : base()
        {
            this.InitializeComponent();

            this.m_certificateDetails = certificateDetails;
            // The warning shows only when the current local time is past Expires; accepting stays
            // possible either way.
            this.c_lblExpired.Visible = DateTime.Now > this.m_certificateDetails.Expires ? true : false;

            // 45 * 1000 = 45000 ms, so a prompt left unanswered for 45 seconds is cancelled by the
            // tick handler.
            this.c_timerCancel.Interval = 45 * 1000;
            this.c_timerCancel.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SslCertificateAcceptForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuLeftBlank = new System.Windows.Forms.MenuItem();
            this.c_mnuOk = new System.Windows.Forms.MenuItem();
            this.c_lblInfo = new System.Windows.Forms.Label();
            this.c_btnViewSsl = new ImageButton();
            this.c_lblExpired = new System.Windows.Forms.Label();
            this.c_radioPermanently = new System.Windows.Forms.RadioButton();
            this.c_radioTemporary = new System.Windows.Forms.RadioButton();
            this.c_lblPermanently = new System.Windows.Forms.Label();
            this.c_lblTemporarily = new System.Windows.Forms.Label();
            this.c_timerCancel = new System.Windows.Forms.Timer();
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
            // c_lblInfo
            // 
            resources.ApplyResources(this.c_lblInfo, "c_lblInfo");
            this.c_lblInfo.Name = "c_lblInfo";
            // 
            // c_btnViewSsl
            // 
            resources.ApplyResources(this.c_btnViewSsl, "c_btnViewSsl");
            this.c_btnViewSsl.Center = true;
            this.c_btnViewSsl.Image = null;
            this.c_btnViewSsl.Name = "c_btnViewSsl";
            this.c_btnViewSsl.RoundedCorners = true;
            this.c_btnViewSsl.Spacing = 0;
            this.c_btnViewSsl.TabStop = false;
            this.c_btnViewSsl.TransparentImageColor = System.Drawing.Color.Empty;
            this.c_btnViewSsl.Click += new System.EventHandler(this.c_btnViewSsl_Click);
            // 
            // c_lblExpired
            // 
            resources.ApplyResources(this.c_lblExpired, "c_lblExpired");
            this.c_lblExpired.ForeColor = System.Drawing.Color.Red;
            this.c_lblExpired.Name = "c_lblExpired";
            // 
            // c_radioPermanently
            // 
            this.c_radioPermanently.Checked = true;
            resources.ApplyResources(this.c_radioPermanently, "c_radioPermanently");
            this.c_radioPermanently.Name = "c_radioPermanently";
            // 
            // c_radioTemporary
            // 
            resources.ApplyResources(this.c_radioTemporary, "c_radioTemporary");
            this.c_radioTemporary.Name = "c_radioTemporary";
            // 
            // c_lblPermanently
            // 
            resources.ApplyResources(this.c_lblPermanently, "c_lblPermanently");
            this.c_lblPermanently.Name = "c_lblPermanently";
            // 
            // c_lblTemporarily
            // 
            resources.ApplyResources(this.c_lblTemporarily, "c_lblTemporarily");
            this.c_lblTemporarily.Name = "c_lblTemporarily";
            // 
            // c_timerCancel
            // 
            this.c_timerCancel.Tick += new System.EventHandler(this.c_timerCancel_Tick);
            // 
            // SslCertificateAcceptForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_radioPermanently);
            this.Controls.Add(this.c_radioTemporary);
            this.Controls.Add(this.c_lblTemporarily);
            this.Controls.Add(this.c_lblInfo);
            this.Controls.Add(this.c_btnViewSsl);
            this.Controls.Add(this.c_lblPermanently);
            this.Controls.Add(this.c_lblExpired);
            this.Menu = this.c_mnuMain;
            this.Name = "SslCertificateAcceptForm";
            this.Controls.SetChildIndex(this.c_lblExpired, 0);
            this.Controls.SetChildIndex(this.c_lblPermanently, 0);
            this.Controls.SetChildIndex(this.c_btnViewSsl, 0);
            this.Controls.SetChildIndex(this.c_lblInfo, 0);
            this.Controls.SetChildIndex(this.c_lblTemporarily, 0);
            this.Controls.SetChildIndex(this.c_radioTemporary, 0);
            this.Controls.SetChildIndex(this.c_radioPermanently, 0);
            this.ResumeLayout(false);
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Stops the timer so a later tick cannot set a result on a form that has already
            // closed.
            this.c_timerCancel.Enabled = false;
        }
        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.LogOn);
            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Ok button clicked event handler, click onay onecede recieve edilen Ssl Certificate bilgisi add edilir.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c_mnuOk_Click(object sender, System.EventArgs e)
        {
            // The Permanently radio starts checked, so OK with no change stores the certificate as
            // permanent.
            this.m_certificateDetails.IsPermanent = this.c_radioPermanently.Checked;

            CertificatePolicy certificatePolicy = CertificatePolicy.Instance;
            certificatePolicy.AddCertificate(this.m_certificateDetails);
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        /// <summary>
        /// Ssl Certificate'a populate edilen detailLarini goruntuler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c_btnViewSsl_Click(object sender, System.EventArgs e)
        {
            // The dialog is kept in the field while shown so the timer can abort it; an Abort
            // result cancels this form too.
            using (this.m_sslCertificateDetailsForm = new SslCertificateDetailsForm(this.m_certificateDetails))
            {
                if (this.ShowDialogForm(this.m_sslCertificateDetailsForm) == System.Windows.Forms.DialogResult.Abort)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
            this.m_sslCertificateDetailsForm = null;
        }

        /// <summary>
        /// Ssl Certificate goruntuleyen form bir totalde kapatilirsa uygulama kapanir.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void c_timerCancel_Tick(object sender, System.EventArgs e)
        {
            // With the details dialog open, aborting it leads c_btnViewSsl_Click to set Cancel
            // here; otherwise this form is cancelled at once.
            if (this.m_sslCertificateDetailsForm != null)
            {
                this.m_sslCertificateDetailsForm.DialogResult = System.Windows.Forms.DialogResult.Abort;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
    }
}
