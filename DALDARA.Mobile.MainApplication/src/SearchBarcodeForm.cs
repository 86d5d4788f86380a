/*
 * Lets the user type a barcode by hand: on OK, non-empty text goes to the manual barcode reader
 * and the dialog ends with OK, while empty text shows a message and leaves the form open.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using DALDARA.Mobile.MainApplication.Properties;
using DALDARA.Mobile.IDReader;
using DALDARA.Mobile.Foundation;

namespace DALDARA.Mobile.MainApplication
{
    public partial class
        SearchBarcodeForm : BaseForm
    {
        public SearchBarcodeForm( )
        {
            InitializeComponent( );
        }

        private void c_mnuOk_Click(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                // Only null or empty text is rejected; whitespace-only text still reaches the
                // reader.
                if (!String.IsNullOrEmpty(this.c_txtBarcode.Text))
                {
                    IDReadController.ManualBarcodeReader.Start(this.c_txtBarcode.Text);
                    // Set only after Start returns, so an exception from Start leaves the dialog
                    // open.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show(String.Format(CultureInfo.CurrentCulture, Resources.StrBarcodeNotValid), Resources.StrMessageBoxHeader, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                }
            }  
        }

        protected override void OnCloseClick()
        {
            base.OnCloseClick( );
        }
    }
}
