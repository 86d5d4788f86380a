/*
 * Lists the certificates held by the CertificatePolicy singleton, with one list item per
 * certificate, and lets the user open or remove them through a context menu. The constructor fills
 * the list once. The Open menu item and item activation share one handler, which shows a details
 * dialog through ShowDialogForm. Remove asks for confirmation, then deletes the certificate from
 * the policy before dropping its list item. Expired certificates are drawn in red.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Controls;
using System.Drawing;

namespace DALDARA.Mobile.MainApplication
{
    public class SslCertificateListForm : BaseForm
    {
        #region Private Fields

        private System.ComponentModel.IContainer components;
        private MainMenu c_mnuMain;
        private SelectionList c_listCertificates;
        private VerticalScrollBar c_scrollCertificates;
        private ContextMenuEx c_contextCertificates;
        private MenuItem c_mnuRemove;
        private MenuItem c_mnuOpen;
        private MenuItem c_mnuSeperator1;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="SslCertificateListForm"/> class.
        /// </summary>
        public SslCertificateListForm() {
            InitializeComponent();

            // The list is built only here, so later changes to the policy's certificates appear
            // only for removals made through this form.
            CertificatePolicy policy = CertificatePolicy.Instance;
            IList<CertificateDetail> certificates = policy.Certificates;
            c_listCertificates.BeginUpdate();
            c_listCertificates.Items.Clear();
            foreach (CertificateDetail item in certificates) {
                c_listCertificates.Items.Add(new CertificateSelectionListItem(item));
            }
            c_listCertificates.EndUpdate();
        }
        #endregion

        #region Protected Event Handlers
        /// <summary>
        /// The logon help topic is tried first. Base OnOpenHelp falls back to the default topic
        /// only when this attempt left Handled false.
        /// </summary>
        protected override void OnOpenHelp(OpenHelpEventArgs e) {
            e.Handled = HelpManager.OpenHelp(HelpTopic.LogOn);
            base.OnOpenHelp(e);
        }

        #endregion

        #region UI Event Handlers

        /// <summary>
        /// All three items follow whether an item is focused. Because HideDisabledMenuItems is set,
        /// the menu shows none of them when nothing is focused.
        /// </summary>
        private void c_contextCertificates_Popup(object sender, EventArgs e) {
            c_mnuRemove.Enabled = (c_listCertificates.FocusedItem != null);
            c_mnuOpen.Enabled = (c_listCertificates.FocusedItem != null);
            c_mnuSeperator1.Enabled = (c_listCertificates.FocusedItem != null);
        }

        private void c_mnuRemove_Click(object sender, EventArgs e) {
            CertificateSelectionListItem item = c_listCertificates.FocusedItem as CertificateSelectionListItem;
            if (item != null) {
                // Only a Yes answer deletes the certificate. It is removed from the policy first
                // and then from the list, and No leaves both untouched.
                if (MessageBox.Show(Properties.Resources.StrCertificateDelete, Properties.Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                    CertificatePolicy.Instance.DeleteCertificate(item.CertificateDetail);
                    c_listCertificates.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// This handler also serves the Open menu item. It does nothing when no item is focused or
        /// the focused item is not a CertificateSelectionListItem.
        /// </summary>
        private void c_listCertificates_ItemActivate(object sender, EventArgs e) {
            CertificateSelectionListItem item = c_listCertificates.FocusedItem as CertificateSelectionListItem;
            if (item != null) {
                // ShowDialogForm makes this form the owner and returns Cancel if showing the
                // dialog throws. The using block disposes the details form once the dialog closes.
                using (SslCertificateDetailsForm frm = new SslCertificateDetailsForm(item.CertificateDetail)) {
                    ShowDialogForm(frm);
                }
            }
        }

        #endregion

        #region User generated code
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SslCertificateListForm));
            this.c_mnuMain = new MainMenu();
            this.c_listCertificates = new SelectionList();
            this.c_contextCertificates = new ContextMenuEx();
            this.c_mnuOpen = new MenuItem();
            this.c_mnuRemove = new MenuItem();
            this.c_scrollCertificates = new VerticalScrollBar();
            this.c_mnuSeperator1 = new MenuItem();
            this.SuspendLayout();
            // 
            // c_listCertificates
            // 
            resources.ApplyResources(this.c_listCertificates, "c_listCertificates");
            this.c_listCertificates.CheckBoxes = false;
            this.c_listCertificates.ContextMenu = this.c_contextCertificates;
            this.c_listCertificates.Name = "c_listCertificates";
            this.c_listCertificates.SelectedIndex = -1;
            this.c_listCertificates.TabStop = false;
            this.c_listCertificates.TransparentImageColor = Color.Empty;
            this.c_listCertificates.VerticalScrollBar = this.c_scrollCertificates;
            this.c_listCertificates.ItemActivate += new EventHandler(this.c_listCertificates_ItemActivate);
            // 
            // c_contextCertificates
            // 
            this.c_contextCertificates.HideDisabledMenuItems = true;
            this.c_contextCertificates.MenuItems.Add(this.c_mnuOpen);
            this.c_contextCertificates.MenuItems.Add(this.c_mnuSeperator1);
            this.c_contextCertificates.MenuItems.Add(this.c_mnuRemove);
            this.c_contextCertificates.Popup += new EventHandler(this.c_contextCertificates_Popup);
            // 
            // c_mnuOpen
            // 
            resources.ApplyResources(this.c_mnuOpen, "c_mnuOpen");
            this.c_mnuOpen.Click += new EventHandler(this.c_listCertificates_ItemActivate);
            // 
            // c_mnuRemove
            // 
            resources.ApplyResources(this.c_mnuRemove, "c_mnuRemove");
            this.c_mnuRemove.Click += new EventHandler(this.c_mnuRemove_Click);
            // 
            // c_scrollCertificates
            // 
            resources.ApplyResources(this.c_scrollCertificates, "c_scrollCertificates");
            this.c_scrollCertificates.Name = "c_scrollCertificates";
            this.c_scrollCertificates.TabStop = false;
            this.c_scrollCertificates.Value = 0;
            // 
            // c_mnuSeperator1
            // 
            resources.ApplyResources(this.c_mnuSeperator1, "c_mnuSeperator1");
            // 
            // SslCertificateListForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_listCertificates);
            this.Controls.Add(this.c_scrollCertificates);
            this.Menu = this.c_mnuMain;
            this.Name = "SslCertificateListForm";
            this.Controls.SetChildIndex(this.c_scrollCertificates, 0);
            this.Controls.SetChildIndex(this.c_listCertificates, 0);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        ///     Extends a <see cref="SelectionListItem"/> to cantained an instance
        ///     of <see cref="CertificateDetail"/>.
        /// </summary>
        private class CertificateSelectionListItem : SelectionListItem {
            private CertificateDetail m_certificateDetail;

            /// <summary>
            ///     Initializes a new instance of the <see cref="CertificateSelectionListItem"/> class.
            /// </summary>
            /// <param name="certificateDetail">A <see cref="CertificateDetail"/> instance that
            ///     is to be place within this control.</param>
            public CertificateSelectionListItem(CertificateDetail certificateDetail) {
                m_certificateDetail = certificateDetail;
                Header = certificateDetail.IssuedByName;
                Footer = certificateDetail.IssuedByOrg;
                // The comparison is strictly greater than, so a certificate whose Expires equals
                // the current time keeps the default colour. One that expired a second ago turns
                // red.
                if (System.DateTime.Now > certificateDetail.Expires) {
                    TextColor = Color.Red;
                }
            }

            /// <summary>
            ///     Gets an instance of a <see cref="CertificateDetail"/>.
            /// </summary>
            public CertificateDetail CertificateDetail {
                get { return m_certificateDetail; }
            }
        }
    }
}
