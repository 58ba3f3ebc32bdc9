using System.Collections.Generic;
using System.Linq;

namespace Evrifen.Service.Utilities
{
    public static class Utility
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// Joins the items as a French list: "A", "A et B", "A, B et C".
        /// </summary>
        public static string ListToSentence(this List<string> items)
        {
            return items.Count <= 1
                ? string.Concat(items)
                : string.Join(", ", items.Take(items.Count - 1)) + " et " + items.Last();
        }
    }
}
