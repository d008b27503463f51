/*
 * WPF user control whose constructor only loads its paired XAML, so the markup defines all
 * content.
 */
using System.Windows.Controls;

namespace POS.Shared.UX;

public partial class ReceiptLetterSize : UserControl
{
    public ReceiptLetterSize() => InitializeComponent();
}
