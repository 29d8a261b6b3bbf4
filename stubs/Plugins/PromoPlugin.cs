// Stand-in for the promo plug-in's ServiceUtils (PromoPlugin): own code written from AnalyticsManager's calls.
namespace PromoPlugin
{
    public static class ServiceUtils
    {
        public static string GetPlatformName()
        {
            return "Android";
        }
    }
}
