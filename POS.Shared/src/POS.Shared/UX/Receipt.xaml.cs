/*
 * WPF user control with no code-behind logic; its content comes entirely from the paired XAML
 * markup.
 */
using System.Windows.Controls;

namespace POS.Shared.UX;

public partial class Receipt : UserControl
{
    public Receipt() => InitializeComponent();
}
