/*
 * Formats counts as short strings, keeping three significant digits with K, M or B suffixes, or
 * comma grouping below 1000.
 */
using System;

namespace Util
{
	public static class NumberUtil
	{
		public const string ADD_COMMAS = "N0";

		private const string THOUSAND = "{0:#,.##}K";
		private const string MILLION = "{0:#,,.##}M";
		private const string BILLION = "{0:#,,,.##}B";

		public static string FormatNumber(int number)
		{
			return FormatNumber((long)number);
		}
		
		public static string FormatNumber(long number)
		{
			// Truncates to three significant digits: 1234567 has Log10 6.09, so it divides by 10^4
			// and becomes 1230000, which prints "1.23M". Below 100, and at 0, the divisor is 1.
			long divideBy = (long)Math.Pow(10, (int)Math.Max(0, Math.Log10(number) - 2));
			number = (number / divideBy) * divideBy;
			
			if (number >= 1000000000)
			{
				return string.Format(BILLION, number);
			}
			
			if (number >= 1000000)
			{
				return string.Format(MILLION, number);
			}
			
			if (number >= 1000)
			{
				// Each comma before the decimal point scales by 1000, so 123000 prints "123K".
				return string.Format(THOUSAND, number);
			}

			return number.ToString(ADD_COMMAS);
		}
	}
}
