/*
 * Runs a barcode-driven audit of the equipment held in one rack. The rack is set by the
 * constructor, by scanning a rack while none is set, or from the location picker. SetLocation
 * stores it, and UpdateEquipmentList fills the list with one Unverified item for each equipment
 * that is not in a reserved stage, sorted by U position. Each later scan in OnReadId either marks
 * a matching listed item Verified or adds a new item flagged Misplaced or NotExisting. It then
 * scrolls to that item and shows its result in the coloured status box. The context menu lets the
 * user switch a focused item between Unverified and Verified by hand.
 */
using System;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.Model;
using DALDARA.Mobile.MainApplication.Properties;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DALDARA.Mobile.MainApplication
{
    /// The AuditRackForm allows a user to scan items in a rack for audit.
    public class AuditRackForm : BaseForm
    {
        /// The audit result of the audit item.
        private enum AuditResult
        {
            /// The item is not verified.
            Unverified,

            /// The item is verified.
            Verified,

            /// The item has been misplaced.
            Misplaced,

            /// The item is not existing.
            NotExisting
        }

        /// The SelectionListItem for audit items.
        private class AuditSelectionListItem:SelectionListItem
        {
            #region Fields
            /// <summary>
            /// The equipment behind this row. It supplies the barcode used to match scans, the
            /// header text and the mount data for the footer.
            /// </summary>
            private RackEquipment m_rackEquipment;
            /// <summary>
            /// The current result, which selects the icon and decides whether the footer shows a
            /// real position or the unknown text.
            /// </summary>
            private AuditResult m_auditResult;
            #endregion

            #region Constructor
            public AuditSelectionListItem(RackEquipment rackEquipment, AuditResult auditResult)
            {
                m_rackEquipment = rackEquipment;
                m_auditResult = auditResult;

                // Fills image, header and footer before the item is added to the list, so it never
                // appears blank.
                UpdateItem();
            }
            #endregion

            #region Properties
            /// <summary>
            /// Every assignment goes through UpdateItem, so changing the result from a scan or a
            /// menu redraws the icon and footer at once.
            /// </summary>
            public AuditResult AuditResult
            {
                get
                {
                    return m_auditResult;
                }
                set
                {
                    m_auditResult = value;

                    UpdateItem();
                }
            }

            /// <summary>
            /// OnReadId compares this with the scanned data to find an item that is already listed.
            /// </summary>
            public string Barcode
            {
                get
                {
                    return m_rackEquipment.Barcode;
                }
            }
            #endregion

            #region Public Methods
            /// <summary>
            /// Misplaced and NotExisting items show the unknown text because their mount data may
            /// be a placeholder (Front, U1) rather than a real position in this rack. Non-front
            /// mounts use the shared helper text. Front mounts are formatted as "U" plus the bottom
            /// U position, a space and the front text, so BottomUPosition 12 gives "U12" followed
            /// by that text.
            /// </summary>
            public String GetPositionString()
            {
                if (m_auditResult == AuditResult.Misplaced || m_auditResult == AuditResult.NotExisting)
                {
                    return Resources.StrUnknown;
                }
                else if (m_rackEquipment.RackMountPosition != RackMountPosition.Front)
                {
                    return UIHelpers.RackMountPositionToString(m_rackEquipment.RackMountPosition);
                }
                else
                {
                    return String.Format(CultureInfo.CurrentCulture, "U{0} {1}", m_rackEquipment.BottomUPosition, Resources.StrFront);
                }
            }
            #endregion

            #region Private Methods

            /// <summary>
            /// This is the only place the row's visuals are set, so it must run after every change
            /// to m_auditResult.
            /// </summary>
            private void UpdateItem()
            {
                Image = GetImage(m_auditResult);
                Header = m_rackEquipment.DisplayName;
                Footer = GetPositionString();
            }

            /// <summary>
            /// Unverified, and any value not listed, falls to the default not-verified image.
            /// </summary>
            private static Bitmap GetImage(AuditResult auditResult)
            {
                switch (auditResult)
                {
                    case AuditResult.Verified:
                    {
                        return Resources.ImgAuditVerified;
                    }
                    case AuditResult.Misplaced:
                    {
                        return Resources.ImgAuditMisplaced;
                    }
                    case AuditResult.NotExisting:
                    {
                        return Resources.ImgAuditNotExisting;
                    }
                    default:
                    {
                        return Resources.ImgAuditNotVerified;
                    }
                }
            }
            #endregion
        }

        #region Fields
        /// <summary>
        /// The rack under audit. It is null until a location is set, and OnReadId treats a scan as
        /// a rack selection while it is null.
        /// </summary>
        private FloorEquipment m_floorEquipment;
        #endregion

        #region Designer Fields
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu c_mnuMain;
        private DALDARA.Mobile.Controls.SelectionList c_listEquipment;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollEquipment;
        private DALDARA.Mobile.Controls.TextBoxEx c_txtStatus;
        private DALDARA.Mobile.Controls.VerticalScrollBar c_scrollStatus;
        private System.Windows.Forms.MenuItem c_mnuMenu;
        private System.Windows.Forms.MenuItem c_mnuLocation;
        private DALDARA.Mobile.Controls.ContextMenuEx c_contextListEquipment;
        private System.Windows.Forms.MenuItem c_mnuVerified;
        private System.Windows.Forms.MenuItem c_mnuUnverified;
        #endregion

        #region Constructor
        /// Creates an instance of AuditRackForm with an initial location to audit.
        /// The location to audit.
        public AuditRackForm(FloorEquipment floorEquipment)
        {
            InitializeComponent();

            // A null argument leaves the list empty and the title empty, and the first rack scan
            // then picks the location.
            SetLocation(floorEquipment);
        }
        #endregion

        #region Overridden Methods
        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.RackAudit);

            base.OnOpenHelp(e);
        }

        /// <summary>
        /// Handles scans in a fixed order. With no rack set, only a rack barcode is accepted.
        /// Otherwise the scan is looked up first among the listed items, then compared with the
        /// rack's own barcode, then looked up as floor equipment, then as rack equipment. A barcode
        /// unknown to all of these is added as NotExisting.
        /// </summary>
        protected override void OnReadId(string idData)
        {
            using (new WaitCursor())
            {
                if (m_floorEquipment == null)
                {
                    // Any barcode that is not a rack, including one of rack equipment, only
                    // produces the prompt to scan a rack.
                    FloorEquipment floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
                    if (floorEquipment != null && floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack)
                    {
                        SetLocation(floorEquipment);
                    }
                    else
                    {
                        MessageBox.Show(Resources.StrScanAuditRack, Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    // This is a linear search that stops at the first item with the same barcode.
                    // The foreach cast holds because AddRackEquipment is the only place items are
                    // added.
                    foreach (AuditSelectionListItem item in c_listEquipment.Items)
                    {
                        if (item.Barcode == idData)
                        {
                            // Only Unverified items are promoted. A second scan of a Verified,
                            // Misplaced or NotExisting item leaves its result unchanged and just
                            // brings it into view.
                            if (item.AuditResult == AuditResult.Unverified)
                            {
                                item.AuditResult = AuditResult.Verified;
                            }

                            FocusAuditListViewItem(item);
                            return;
                        }
                    }

                    // The rack's own barcode is reached only when it is not already listed. After
                    // the user confirms, it is recorded as a misplaced item.
                    if (idData == m_floorEquipment.Barcode)
                    {
                        if (DialogResult.Yes == MessageBox.Show(Resources.StrScanSameAsParent, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                        {
                            // This placeholder takes only the label, the scanned barcode and the
                            // model name from the rack. The ids are empty and the mount is fixed
                            // to Front U1 with no power data. Because the result is Misplaced, the
                            // footer shows the unknown text instead of "U1".
                            FocusAuditListViewItem(AddRackEquipment(new RackEquipment(Guid.Empty,
                                                                                       RackEquipmentPowerType.Unspecified,
                                                                                       RackEquipmentType.RackEquipment,
                                                                                       m_floorEquipment.Label,
                                                                                       String.Empty,
                                                                                       String.Empty,
                                                                                       idData,
                                                                                       String.Empty,
                                                                                       m_floorEquipment.ModelName,
                                                                                       String.Empty,
                                                                                       Guid.Empty,
                                                                                       EquipmentStage.Existing,
                                                                                       RackMountPosition.Front,
                                                                                       1,
                                                                                       1,
                                                                                       PowerRedundancy.None,
                                                                                       0,
                                                                                       new List<RackMountPosition>(),
                                                                                       new List<PowerPhase>()), AuditResult.Misplaced));
                        }
                    }
                    else
                    {
                        // The scan did not match this rack or any listed item, so it is checked as
                        // floor equipment before rack equipment.
                        FloorEquipment floorEquipment = ModelFacade.GetFloorEquipmentByBarcode(idData);
                        if (floorEquipment != null)
                        {
                            if (floorEquipment.FloorEquipmentType == FloorEquipmentType.Rack)
                            {
                                // Yes switches the audit to the scanned rack, and SetLocation
                                // discards every result gathered so far. No keeps the current
                                // audit and records that rack as misplaced in it.
                                if (DialogResult.Yes == MessageBox.Show(Resources.StrScanOtherAuditRack, Resources.StrMessageBoxHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                                {
                                    SetLocation(floorEquipment);
                                }
                                else
                                {
                                    FocusAuditListViewItem(AddRackEquipment(new RackEquipment(Guid.Empty,
                                                                                                                RackEquipmentPowerType.Unspecified,
                                                                                                                RackEquipmentType.RackEquipment,
                                                                                                                floorEquipment.Label,
                                                                                                                String.Empty,
                                                                                                                String.Empty,
                                                                                                                idData,
                                                                                                                String.Empty,
                                                                                                                floorEquipment.ModelName,
                                                                                                                String.Empty,
                                                                                                                Guid.Empty,
                                                                                                                EquipmentStage.Existing,
                                                                                                                RackMountPosition.Front,
                                                                                                                1,
                                                                                                                1,
                                                                                                                PowerRedundancy.None,
                                                                                                                0,
                                                                                                                new List<RackMountPosition>(),
                                                                                                                new List<PowerPhase>()), AuditResult.Misplaced));
                                }
                            }
                            else
                            {
                                // Floor equipment that is not a rack cannot sit in this rack, so
                                // it is recorded as misplaced using the same placeholder shape as
                                // above.
                                FocusAuditListViewItem(AddRackEquipment(new RackEquipment(Guid.Empty,
                                                                                            RackEquipmentPowerType.Unspecified,
                                                                                            RackEquipmentType.RackEquipment,
                                                                                            floorEquipment.Label,
                                                                                            String.Empty,
                                                                                            String.Empty,
                                                                                            idData,
                                                                                            String.Empty,
                                                                                            floorEquipment.ModelName,
                                                                                            String.Empty,
                                                                                            Guid.Empty,
                                                                                            EquipmentStage.Existing,
                                                                                            RackMountPosition.Front,
                                                                                            1,
                                                                                            1,
                                                                                            PowerRedundancy.None,
                                                                                            0,
                                                                                            new List<RackMountPosition>(),
                                                                                            new List<PowerPhase>()), AuditResult.Misplaced));
                            }
                        }
                        else
                        {
                            // Known rack equipment that is not listed here belongs elsewhere. The
                            // real object is added, but its position is still shown as unknown
                            // because it is Misplaced.
                            RackEquipment rackEquipment = ModelFacade.GetRackEquipmentByBarcode(idData);
                            if (rackEquipment != null)
                            {
                                FocusAuditListViewItem(AddRackEquipment(rackEquipment, AuditResult.Misplaced));
                            }
                            else
                            {
                                // The barcode matches nothing in the model, so both label and
                                // model name use the unknown text.
                                FocusAuditListViewItem(AddRackEquipment(new RackEquipment(Guid.Empty,
                                                                                            RackEquipmentPowerType.Unspecified,
                                                                                            RackEquipmentType.RackEquipment,
                                                                                            Resources.StrUnknown,
                                                                                            String.Empty,
                                                                                            String.Empty,
                                                                                            idData,
                                                                                            String.Empty,
                                                                                            Resources.StrUnknown,
                                                                                            String.Empty,
                                                                                            Guid.Empty,
                                                                                            EquipmentStage.Existing,
                                                                                            RackMountPosition.Front,
                                                                                            1,
                                                                                            1,
                                                                                            PowerRedundancy.None,
                                                                                            0,
                                                                                            new List<RackMountPosition>(),
                                                                                            new List<PowerPhase>()), AuditResult.NotExisting));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose, not from a finalizer,
        /// then lets the base form release its own resources.
        /// </summary>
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
        /// Besides building the layout, this wires the first main-menu item to c_mnuRestart_Click.
        /// It also gives the list its context menu and binds each scroll bar to the list or the
        /// status box.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditRackForm));
            this.c_mnuMain = new System.Windows.Forms.MainMenu();
            this.c_mnuMenu = new System.Windows.Forms.MenuItem();
            this.c_mnuLocation = new System.Windows.Forms.MenuItem();
            this.c_listEquipment = new DALDARA.Mobile.Controls.SelectionList();
            this.c_contextListEquipment = new DALDARA.Mobile.Controls.ContextMenuEx();
            this.c_mnuVerified = new System.Windows.Forms.MenuItem();
            this.c_mnuUnverified = new System.Windows.Forms.MenuItem();
            this.c_scrollEquipment = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.c_txtStatus = new DALDARA.Mobile.Controls.TextBoxEx();
            this.c_scrollStatus = new DALDARA.Mobile.Controls.VerticalScrollBar();
            this.SuspendLayout();
            // 
            // c_mnuMain
            // 
            this.c_mnuMain.MenuItems.Add(this.c_mnuMenu);
            this.c_mnuMain.MenuItems.Add(this.c_mnuLocation);
            // 
            // c_mnuMenu
            // 
            resources.ApplyResources(this.c_mnuMenu, "c_mnuMenu");
            this.c_mnuMenu.Click += new System.EventHandler(this.c_mnuRestart_Click);
            // 
            // c_mnuLocation
            // 
            resources.ApplyResources(this.c_mnuLocation, "c_mnuLocation");
            this.c_mnuLocation.Click += new System.EventHandler(this.c_mnuLocation_Click);
            // 
            // c_listEquipment
            // 
            resources.ApplyResources(this.c_listEquipment, "c_listEquipment");
            this.c_listEquipment.CheckBoxes = false;
            this.c_listEquipment.ContextMenu = this.c_contextListEquipment;
            this.c_listEquipment.Name = "c_listEquipment";
            this.c_listEquipment.SelectedIndex = -1;
            this.c_listEquipment.TabStop = false;
            this.c_listEquipment.TransparentImageColor = System.Drawing.Color.Black;
            this.c_listEquipment.VerticalScrollBar = this.c_scrollEquipment;
            this.c_listEquipment.SelectedIndexChanged += new System.EventHandler(this.c_listEquipment_SelectedIndexChanged);
            // 
            // c_contextListEquipment
            // 
            this.c_contextListEquipment.HideDisabledMenuItems = false;
            this.c_contextListEquipment.MenuItems.Add(this.c_mnuVerified);
            this.c_contextListEquipment.MenuItems.Add(this.c_mnuUnverified);
            this.c_contextListEquipment.Popup += new System.EventHandler(this.c_contextListEquipment_Popup);
            // 
            // c_mnuVerified
            // 
            resources.ApplyResources(this.c_mnuVerified, "c_mnuVerified");
            this.c_mnuVerified.Click += new System.EventHandler(this.c_mnuVerified_Click);
            // 
            // c_mnuUnverified
            // 
            resources.ApplyResources(this.c_mnuUnverified, "c_mnuUnverified");
            this.c_mnuUnverified.Click += new System.EventHandler(this.c_mnuUnverified_Click);
            // 
            // c_scrollEquipment
            // 
            resources.ApplyResources(this.c_scrollEquipment, "c_scrollEquipment");
            this.c_scrollEquipment.Name = "c_scrollEquipment";
            this.c_scrollEquipment.TabStop = false;
            this.c_scrollEquipment.Value = 0;
            // 
            // c_txtStatus
            // 
            resources.ApplyResources(this.c_txtStatus, "c_txtStatus");
            this.c_txtStatus.Name = "c_txtStatus";
            this.c_txtStatus.ReadOnly = true;
            this.c_txtStatus.TabStop = false;
            this.c_txtStatus.VerticalScrollBar = this.c_scrollStatus;
            // 
            // c_scrollStatus
            // 
            resources.ApplyResources(this.c_scrollStatus, "c_scrollStatus");
            this.c_scrollStatus.Name = "c_scrollStatus";
            this.c_scrollStatus.TabStop = false;
            this.c_scrollStatus.Value = 0;
            // 
            // AuditRackForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_scrollStatus);
            this.Controls.Add(this.c_txtStatus);
            this.Controls.Add(this.c_listEquipment);
            this.Controls.Add(this.c_scrollEquipment);
            this.Menu = this.c_mnuMain;
            this.Name = "AuditRackForm";
            this.Controls.SetChildIndex(this.c_scrollEquipment, 0);
            this.Controls.SetChildIndex(this.c_listEquipment, 0);
            this.Controls.SetChildIndex(this.c_txtStatus, 0);
            this.Controls.SetChildIndex(this.c_scrollStatus, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the location and rebuilds the title and list. Any results from the previous
        /// audit are lost.
        /// </summary>
        private void SetLocation(FloorEquipment floorEquipment)
        {
            m_floorEquipment = floorEquipment;

            UpdateParentName();
            UpdateEquipmentList();
        }

        private void UpdateParentName()
        {
            // When no location is set, an empty string is passed into the title format.
            this.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrAuditFormat, m_floorEquipment != null ? m_floorEquipment.DisplayName : String.Empty);
        }

        private void UpdateEquipmentList()
        {
            using (new WaitCursor())
            {
                // The status box is reset first so it never describes an item from the previous
                // list.
                UpdateStatusText(null);

                // BeginUpdate and EndUpdate bracket the clear and the adds so the list is redrawn
                // once rather than for each item.
                c_listEquipment.BeginUpdate();

                c_listEquipment.Items.Clear();

                if (m_floorEquipment != null)
                {
                    // The RackEquipmentSortByUPos comparer decides the row order, so the list
                    // follows the rack's U positions.
                    IList<RackEquipment> equipmentList = m_floorEquipment.GetRackEquipment(new RackEquipmentSortByUPos());
                    foreach (RackEquipment rackEquipment in equipmentList)
                    {
                        // Equipment in a reserved stage is left out, so scanning it later reaches
                        // the rack-equipment lookup and shows up as Misplaced.
                        if (!UIHelpers.IsReservedEquipmentStage(rackEquipment.Stage))
                        {
                            AddRackEquipment(rackEquipment, AuditResult.Unverified);
                        }
                    }
                }

                c_listEquipment.EndUpdate();
            }
        }

        /// <summary>
        /// Appends the item at the end of the list, after the sorted rack contents, and returns it
        /// so the caller can focus it.
        /// </summary>
        private AuditSelectionListItem AddRackEquipment(RackEquipment rackEquipment, AuditResult auditResult)
        {
            AuditSelectionListItem listItem = new AuditSelectionListItem(rackEquipment, auditResult);
            c_listEquipment.Items.Add(listItem);

            return listItem;
        }

        private void FocusAuditListViewItem(AuditSelectionListItem auditSelectionListItem)
        {
            // Callers pass an item that was just found in or added to the list, so IndexOf finds
            // it.
            c_listEquipment.ScrollTo(c_listEquipment.Items.IndexOf(auditSelectionListItem));

            UpdateStatusText(auditSelectionListItem);
        }

        /// <summary>
        /// Verified uses light with black text, and Unverified uses light with the darkest colour.
        /// Misplaced, NotExisting and any other value use red with white text. A null item resets
        /// the colours and clears the text.
        /// </summary>
        private void UpdateStatusText(AuditSelectionListItem auditSelectionListItem)
        {
            if (auditSelectionListItem != null)
            {
                switch (auditSelectionListItem.AuditResult)
                {
                    case AuditResult.Verified:
                    {
                        c_txtStatus.BackColor = Theme.LightColor;
                        c_txtStatus.ForeColor = Theme.BlackColor;
                        break;
                    }
                    case AuditResult.Unverified:
                    {
                        c_txtStatus.BackColor = Theme.LightColor;
                        c_txtStatus.ForeColor = Theme.DarkestColor;
                        break;
                    }
                    default:
                    {
                        c_txtStatus.BackColor = Color.Red;
                        c_txtStatus.ForeColor = Theme.WhiteColor;
                        break;
                    }
                }

                c_txtStatus.Text = String.Format(CultureInfo.CurrentCulture, Resources.StrAuditStatusFormat,
                    auditSelectionListItem.Barcode,
                    GetAuditResultString(auditSelectionListItem.AuditResult) );
            }
            else
            {
                c_txtStatus.BackColor = Theme.LightColor;
                c_txtStatus.ForeColor = Theme.DarkestColor;

                c_txtStatus.Text = "";
            }
        }

        /// <summary>
        /// NotExisting is reported with the not-in-system text. Unverified and any value not listed
        /// use the unverified text.
        /// </summary>
        private static string GetAuditResultString(AuditResult auditResult)
        {
            switch (auditResult)
            {
                case AuditResult.Verified:
                {
                    return Resources.StrVerified;
                }
                case AuditResult.Misplaced:
                {
                    return Resources.StrMisplaced;
                }
                case AuditResult.NotExisting:
                {
                    return Resources.StrNotInSystem;
                }
                default:
                {
                    return Resources.StrUnverified;
                }
            }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Rebuilds the list for the same rack. Every item returns to Unverified, and items added
        /// by scans are dropped.
        /// </summary>
        private void c_mnuRestart_Click(object sender, System.EventArgs e)
        {
            UpdateParentName();
            UpdateEquipmentList();
        }

        /// <summary>
        /// The location changes only when the picker closes with OK. The using block disposes the
        /// picker either way.
        /// </summary>
        private void c_mnuLocation_Click(object sender, EventArgs e)
        {
            using (LocationSelectForm locationSelectForm = new LocationSelectForm())
            {
                locationSelectForm.OpenSubPage = true;
                if (ShowDialogForm(locationSelectForm) == DialogResult.OK)
                {
                    SetLocation(locationSelectForm.FloorEquipment);
                }
            }
        }

        /// <summary>
        /// When no audit item is focused, only the text and back colour are reset, not the fore
        /// colour.
        /// </summary>
        private void c_listEquipment_SelectedIndexChanged(object sender, EventArgs e)
        {
            AuditSelectionListItem auditSelectionListItem = c_listEquipment.FocusedItem as AuditSelectionListItem;
            if (auditSelectionListItem != null)
            {
                UpdateStatusText(auditSelectionListItem);
            }
            else
            {
                c_txtStatus.Text = String.Empty;
                c_txtStatus.BackColor = Theme.LightColor;
            }
        }

        /// <summary>
        /// With nothing focused, both entries are disabled and hidden. Verified is enabled only for
        /// an Unverified item and Unverified only for a Verified one, so Misplaced and NotExisting
        /// items cannot be changed from here.
        /// </summary>
        private void c_contextListEquipment_Popup(object sender, EventArgs e)
        {
            c_contextListEquipment.HideDisabledMenuItems = (c_listEquipment.FocusedItem == null);
            c_mnuVerified.Enabled = (c_listEquipment.FocusedItem != null && ((AuditSelectionListItem)c_listEquipment.FocusedItem).AuditResult == AuditResult.Unverified);
            c_mnuUnverified.Enabled = (c_listEquipment.FocusedItem != null && ((AuditSelectionListItem)c_listEquipment.FocusedItem).AuditResult == AuditResult.Verified);
        }

        /// <summary>
        /// This is a manual verification for items that cannot be scanned. It refreshes the status
        /// box because it is not routed through FocusAuditListViewItem.
        /// </summary>
        private void c_mnuVerified_Click(object sender, EventArgs e)
        {
            AuditSelectionListItem auditSelectionListItem = c_listEquipment.FocusedItem as AuditSelectionListItem;
            if (auditSelectionListItem != null)
            {
                auditSelectionListItem.AuditResult = AuditResult.Verified;

                UpdateStatusText(auditSelectionListItem);
            }
        }

        /// <summary>
        /// Reverts a manual or scanned verification and refreshes the status box to match.
        /// </summary>
        private void c_mnuUnverified_Click(object sender, EventArgs e)
        {
            AuditSelectionListItem auditSelectionListItem = c_listEquipment.FocusedItem as AuditSelectionListItem;
            if (auditSelectionListItem != null)
            {
                auditSelectionListItem.AuditResult = AuditResult.Unverified;

                UpdateStatusText(auditSelectionListItem);
            }
        }
        #endregion
    }
}
