// Stand-in for the AmountInWords library, which no registry serves: writes an amount of rupees
// and paise in words with Indian grouping (thousand, lakh, crore).
using System;

namespace AmountInWords
{
    public class AmountInWords
    {
        static readonly string[] ones = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        static readonly string[] tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        public string ConvertIntoWords(decimal amount)
        {
            decimal abs = Math.Round(Math.Abs(amount), 2);
            long rupees = (long)Decimal.Truncate(abs);
            int paise = (int)((abs - rupees) * 100);
            string words = "Rupees " + (rupees == 0 ? "Zero" : Words(rupees));
            if (paise > 0)
                words += " and " + Words(paise) + " Paise";
            return (amount < 0 ? "Minus " : "") + words + " Only";
        }

        static string Words(long n)
        {
            if (n >= 10000000) return Words(n / 10000000) + " Crore" + Rest(n % 10000000);
            if (n >= 100000) return Words(n / 100000) + " Lakh" + Rest(n % 100000);
            if (n >= 1000) return Words(n / 1000) + " Thousand" + Rest(n % 1000);
            if (n >= 100) return ones[n / 100] + " Hundred" + Rest(n % 100);
            if (n >= 20) return tens[n / 10] + Rest(n % 10);
            return ones[n];
        }

        static string Rest(long n)
        {
            return n == 0 ? "" : " " + Words(n);
        }
    }
}
