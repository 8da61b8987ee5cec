/*
 * Maps ISO currency codes to currency symbols, using a table built once in the static constructor
 * from the region of every specific culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ralbevel.Currency
{
    public static class CurrencyCodeMapper
    {
        private static readonly Dictionary<string, string> _currencyCodeDictionary;
        
        public static string GetSymbol(string code)
        {
            // This uses the indexer, so a code that no region supplied throws
            // KeyNotFoundException.
            return _currencyCodeDictionary[code];
        }
        
        static CurrencyCodeMapper()
        {
            _currencyCodeDictionary = new Dictionary<string, string>();

            var regionInfos = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(x => new RegionInfo(x.Name));

            foreach (var regionInfo in regionInfos)
            {
                // Many regions share one currency code. Only the symbol of the first region
                // enumerated is kept.
                if (!_currencyCodeDictionary.ContainsKey(regionInfo.ISOCurrencySymbol))
                {
                    _currencyCodeDictionary.Add(regionInfo.ISOCurrencySymbol, regionInfo.CurrencySymbol);
                }
            }
        }
    }
}
