/*
 * Lists the connector routes of one equipment, one row per route, sorted by
 * ConnectorRouteSortByPort, each labelled with its start port type and number and carrying the
 * route text. The list is filled once in the constructor, and nothing later refreshes it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Foundation;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    /// <summary>
    /// Lists the network connector routes of an equipment, read only.
    /// </summary>
    public class NetworkListForm : BaseForm
    {
        public NetworkListForm(Equipment equipment)
        {
            InitializeComponent();

            this.Text = string.Format(CultureInfo.CurrentCulture, Resources.StrNetworkFormat, equipment.DisplayName);

            using(new WaitCursor())
            {
                // BeginUpdate and EndUpdate bracket the fill so the list redraws once, not once
                // per route.
                c_listRoutes.BeginUpdate();
                foreach(ConnectorRoute route in equipment.GetConnectorRoutes(new ConnectorRouteSortByPort()))
                {
                    // Falls back to the raw StartPortType when UIHelpers gives no display string,
                    // e.g. type "abc" at port 3 gives "abc 3".
                    string port = (UIHelpers.PortTypeString(route.StartPortType) ?? route.StartPortType) + " " + route.StartPort.ToString(CultureInfo.CurrentCulture);
                    c_listRoutes.Items.Add(new SelectionListItem(port, route.Route));
                }
                c_listRoutes.EndUpdate();
            }
        }

        protected override void OnOpenHelp(OpenHelpEventArgs e)
        {
            e.Handled = HelpManager.OpenHelp(HelpTopic.AssetManagement);
            base.OnOpenHelp(e);
        }

        private VerticalScrollBar c_scrollRoutes;
        private SelectionList c_listRoutes;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkListForm));
            this.c_scrollRoutes = new VerticalScrollBar();
            this.c_listRoutes = new SelectionList();
            this.SuspendLayout();
            // 
            // c_scrollRoutes
            // 
            resources.ApplyResources(this.c_scrollRoutes, "c_scrollRoutes");
            this.c_scrollRoutes.Name = "c_scrollRoutes";
            this.c_scrollRoutes.TabStop = false;
            this.c_scrollRoutes.Value = 0;
            // 
            // c_listRoutes
            // 
            resources.ApplyResources(this.c_listRoutes, "c_listRoutes");
            this.c_listRoutes.CheckBoxes = false;
            this.c_listRoutes.Name = "c_listRoutes";
            this.c_listRoutes.SelectedIndex = -1;
            this.c_listRoutes.TabStop = false;
            this.c_listRoutes.TransparentImageColor = System.Drawing.Color.White;
            this.c_listRoutes.VerticalScrollBar = this.c_scrollRoutes;
            // 
            // NetworkListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c_scrollRoutes);
            this.Controls.Add(this.c_listRoutes);
            this.Name = "NetworkListForm";
            this.Controls.SetChildIndex(this.c_listRoutes, 0);
            this.Controls.SetChildIndex(this.c_scrollRoutes, 0);
            this.ResumeLayout(false);
        }
    }
}
