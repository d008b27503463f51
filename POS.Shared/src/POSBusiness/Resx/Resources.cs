/*
 * Named localized strings fetched from the POSBusiness.Resx.Resources resources in this assembly;
 * every property read repeats the lookup, and a name with no resource returns null.
 */
using System.Resources;

namespace POSBusiness.Resx;

public class Resources
{
    public static ResourceManager ResourceManager { get; } = new ResourceManager("POSBusiness.Resx.Resources", typeof(Resources).Assembly);

    public static string Check => ResourceManager.GetString("Check");
    public static string ChargeAccount => ResourceManager.GetString("ChargeAccount");
    public static string GiftCard => ResourceManager.GetString("GiftCard");
    public static string ItemsSold => ResourceManager.GetString("ItemsSold");
}
