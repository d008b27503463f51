/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent, adding no state or behaviour of its own.
 */
using POSBusiness;
using POSBusiness.Helpers;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Xps;
using System.Xml.XPath;
using Microsoft.Win32;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using System.Drawing.Printing;

namespace POS.Shared.UX
{
    /// <summary>
    /// Interaction logic for KitchenStyle2.xaml
    /// </summary>
    public partial class KitchenStyle2 : System.Windows.Controls.UserControl
    {
        public KitchenStyle2()
        {
            InitializeComponent();
        }
    }
}
