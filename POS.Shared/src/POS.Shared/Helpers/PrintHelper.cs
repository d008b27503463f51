using POSBusiness.Helpers;
using POSBusiness.SystemSetup;
using System.Net.NetworkInformation;
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace POS.Shared.Helpers;

public partial class PrintHelper
{
}
