/*
 * Exposes the invariant culture as a shared static field for culture-independent formatting.
 */
using System.Globalization;

namespace HTTPHelper
{
    internal class Helpers
    {
        public readonly static CultureInfo InvariantCulture = CultureInfo.InvariantCulture;
	}
}
