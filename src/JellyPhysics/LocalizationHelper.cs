using System.Globalization;

namespace JellyPhysics
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// A culture whose region uses the currency, or the invariant culture when none does.
        /// </summary>
        public static CultureInfo GetCultureInfoFromCurrencyCode(string currencyCode)
        {
            foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                if (new RegionInfo(culture.Name).ISOCurrencySymbol == currencyCode)
                {
                    return culture;
                }
            }
            return CultureInfo.InvariantCulture;
        }
    }
}
