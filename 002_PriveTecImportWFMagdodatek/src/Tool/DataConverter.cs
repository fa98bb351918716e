/*
 * Two helpers for text taken from WFMag data: ClarionToDate turns a Clarion day number into a
 * yyyy-MM-dd string, and SprawdzCzyPustaKwota decides whether an amount string counts as empty.
 */
using System;

namespace PriveTec.ImportWFMag._dodatek.Tool
{
    public static class DataConverter
    {
        public static string ClarionToDate(string dataClarion)
        {
            // obliczanie daty z formatu "Clarion"

            if (!String.IsNullOrEmpty(dataClarion))
            {
                // Day numbers count from this base, so 0 gives the base day itself and 1 the day
                // after it.
                DateTime cStart = new DateTime(1800, 12, 28);

                // int.Parse throws on text that is not a whole number, such as "12.5", so only
                // digit strings may be passed; null or empty returns null instead.
                DateTime dataPrzeliczona = cStart.AddDays(int.Parse(dataClarion));

                string dataS = dataPrzeliczona.Year.ToString();
                // Month and day are zero-padded by hand to two digits, so month 3 gives "-03"
                // while month 11 gives "-11".
                if (dataPrzeliczona.Month < 10)
                {
                    dataS = dataS + "-" + "0" + dataPrzeliczona.Month.ToString();
                }
                else
                {
                    dataS = dataS + "-" + dataPrzeliczona.Month.ToString();
                }
                if (dataPrzeliczona.Day < 10)
                {
                    dataS = dataS + "-" + "0" + dataPrzeliczona.Day.ToString();
                }
                else
                {
                    dataS = dataS + "-" + dataPrzeliczona.Day.ToString();
                }

                return dataS;
            }
            else
                return null;
        }

        public static bool SprawdzCzyPustaKwota(string value)
        {
            if (string.IsNullOrEmpty(value))
                return true;

            // Zeros with no integer part, such as ".00", count as empty; ".50" is an amount.
            if (value.StartsWith(".") && value.TrimEnd('0') == ".")
                return true;

            // Only these two exact spellings of zero count as empty; "0", "0.0" or "-0.00" fall
            // through and count as amounts.
            if (value == "0.00" || value == "0.0000")
                return true;

            return false;
        }
    }
}
