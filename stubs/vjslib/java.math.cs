// Stands in for the J# runtime (vjslib): java.math.BigInteger over System.Numerics.BigInteger.
using System.Globalization;

namespace java.math
{
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger value;

        /// <summary>Parses a decimal integer with an optional leading '-'.</summary>
        public BigInteger(string val)
        {
            value = System.Numerics.BigInteger.Parse(val, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
        }

        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }
}
