/*
 * Code-behind for a receipt user control. Its constructor only loads the layout defined in XAML
 * through InitializeComponent.
 */
using POSBusiness.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace POS.Shared.UX
{
    /// <summary>
    /// Interaction logic for ReceiptNotaCredito.xaml
    /// </summary>
    public partial class ReceiptNotaCredito : UserControl
    {
        public ReceiptNotaCredito()
        {
            InitializeComponent();
        }
    }
}
