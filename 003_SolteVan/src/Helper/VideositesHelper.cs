using System;
using System.Collections.Generic;
using System.Linq;

namespace SolteVan.Helper
{
    internal static class VideositesHelper
    {
        /// <summary>
        /// The qualities to try: the wanted one, and with withOthers the lower ones, then the higher ones
        /// from the nearest up.
        /// </summary>
        public static List<VideositesQualities> getLookupOrder(VideositesQualities quality, bool withOthers)
        {
            var order = new List<VideositesQualities> { quality };
            if (!withOthers)
                return order;
            var all = ((VideositesQualities[])Enum.GetValues(typeof(VideositesQualities))).ToList();
            int i = all.IndexOf(quality);
            order.AddRange(all.Skip(i + 1));
            order.AddRange(all.Take(i).Reverse());
            return order;
        }
    }
}
