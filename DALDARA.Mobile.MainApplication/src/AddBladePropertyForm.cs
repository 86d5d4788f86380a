/*
 * Lets the user set the height, width and family of the blade catalog item held by the
 * add-equipment record, then moves on to choosing a location. The constructor fills both BoxMenu
 * lists and copies the blade's current values into the controls. The Next menu item writes the
 * choices back into that same blade object, then opens AddRackEquipmentLocationForm on the same
 * record. This form closes with OK only if that form returns OK. If the record's item is not a
 * CatalogItemBlade, nothing is read or written, but the next form still opens.
 */
using System;
using System.Windows.Forms;
using DALDARA.Mobile.Controls;
using DALDARA.Mobile.Model;

namespace DALDARA.Mobile.MainApplication
{
    public partial class AddBladePropertyForm : BaseForm
    {
        internal class BladeHeightMenuItem : MenuItem
        {
            internal int Height
            {
                get;
                set;
            }
        }

        internal class BladeWidthMenuItem : MenuItem
        {
            internal int Width
            {
                get;
                set;
            }
        }

        private AddMoveRackEquipmentRecord m_addEquipmentRecord;

        public AddBladePropertyForm( AddMoveRackEquipmentRecord record )
        {
            m_addEquipmentRecord = record;
            InitializeComponent();
            Text = Properties.Resources.StrBladeProperties;

            // Items are added in value order so that each list index equals the value minus one,
            // which updateControls and the Next handler both rely on; for example full height (2)
            // sits at index 1.
            c_boxBladeHeight.Items.Add( new BladeHeightMenuItem { Text = Properties.Resources.StrBladeHalfHeight, Height = 1 } );
            c_boxBladeHeight.Items.Add( new BladeHeightMenuItem { Text = Properties.Resources.StrBladeFullHeight, Height = 2 } );

            c_boxBladeWidth.Items.Add( new BladeWidthMenuItem { Text = Properties.Resources.StrBladeSingleWidth, Width = 1 } );
            c_boxBladeWidth.Items.Add( new BladeWidthMenuItem { Text = Properties.Resources.StrBladeDoubleWidth, Width = 2 } );

            updateControls();
        }

        private void updateControls()
        {
            CatalogItemBlade blade = m_addEquipmentRecord.CatalogItemToAdd as CatalogItemBlade;
            if ( blade != null )
            {
                // A blade whose height converts to 1 selects index 0, the half-height entry.
                c_boxBladeHeight.SelectedIndex = blade.Height.AsInt() - 1;
                c_boxBladeWidth.SelectedIndex = blade.Width.AsInt() - 1;
                c_textBoxExFamily.Text = blade.Family;
            }
        }

        private void c_mnuNext_Click_Click( object sender, EventArgs e )
        {
            CatalogItemBlade blade = m_addEquipmentRecord.CatalogItemToAdd as CatalogItemBlade;
            if ( blade != null )
            {
                // Reverses the mapping in updateControls: index 1 becomes 2 before conversion, and
                // with nothing selected index -1 becomes 0.
                blade.Height = ( c_boxBladeHeight.SelectedIndex + 1 ).AsBladeHeight();
                blade.Width = ( c_boxBladeWidth.SelectedIndex + 1 ).AsBladeWidth();
                blade.Family = c_textBoxExFamily.Text;
            }

            using (
                var addLocationForm = new AddRackEquipmentLocationForm( m_addEquipmentRecord ) )
            {
                if ( DialogResult.OK == ShowDialogForm( addLocationForm ) )
                {
                    DialogResult = DialogResult.OK;
                }
            }
        }

        private void AddBladePropertyForm_Load( object sender, EventArgs e )
        {
        }
    }
}
