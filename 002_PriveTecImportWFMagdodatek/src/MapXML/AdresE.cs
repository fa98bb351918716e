/*
 * Splits a free-text address into postal code, post-office town, town, street, house number and
 * flat number, all kept as strings that start empty. The constructor breaks the text into trimmed
 * lines and scans them in order for a postal code. Lines seen before the code are kept as street
 * candidates. The first candidate with a street-type marker goes to ParseUlicaNumer, which
 * separates the street name from the number after it and splits that number at a slash into house
 * and flat parts.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace PriveTec.ImportWFMag._dodatek.MapXML
{
    public class AdresE
    {
        public string kodPocztowy { get; set; } = "";
        public string miastoPoczta { get; set; } = "";
        public string miasto { get; set; } = "";
        public string ulica { get; set; } = "";
        public string nrDomu { get; set; } = "";
        public string nrLokalu { get; set; } = "";

        /// <summary>
        /// stringAdres must not be null, because Replace is called on it directly; blank input
        /// yields no lines and leaves every field empty.
        /// </summary>
        public AdresE(string stringAdres)
        {
            kodPocztowy = "";
            miastoPoczta = "";
            miasto = "";
            ulica = "";
            nrDomu = "";
            nrLokalu = "";

            List<string> linie = new List<string>();
            List<string> linie2 = new List<string>();

            // Newlines become commas so that multi-line and comma-separated addresses split the
            // same way; a leftover carriage return is removed by the trim below.
            string s = stringAdres.Replace("\n", ",");
            bool _czyKod = false;
            string[] tablicaAdres = s.Split(new char[] { ',' });
            foreach (string sadr in tablicaAdres)
            {
                string t = sadr.TrimStart().TrimEnd();
                if (t != "") linie.Add(t);
            }

            // The compact form (two digits, hyphen, three digits) is tried first; the spaced form,
            // with blanks around the hyphen, is tried only when the line has no compact code.
            Regex rxKod = new Regex(@"\d{2}-\d{3}");
            Regex rxKod2 = new Regex(@"\d{2} - \d{3}");
            foreach (string linia in linie)
            {
                if (kodPocztowy == "")
                {
                    foreach (Match m in rxKod.Matches(linia))
                    {
                        kodPocztowy = m.Value;
                        int k = linia.IndexOf(kodPocztowy, 0);
                        if (k > 0)
                        {
                            linie2.Add(linia.Substring(0, k));
                        }
                        string ss = linia.Substring(k);
                        // Every occurrence of the code is removed from the rest of the line, then
                        // leading separators are trimmed; for "01-234 Miasto" this leaves
                        // "Miasto".
                        miastoPoczta = ss.Replace(kodPocztowy, "").TrimStart(new char[] { ' ', ',', '.' });
                        miastoPoczta = miastoPoczta.TrimEnd(new char[] { ' ', ',' });
                        _czyKod = true;
                        break;
                    }
                    // Finding a code ends the scan, so lines after the code line never become
                    // street candidates, and the code line adds only its prefix.
                    if (_czyKod) break;
                }
                if (kodPocztowy == "")
                {
                    foreach (Match m in rxKod2.Matches(linia))
                    {
                        kodPocztowy = m.Value;
                        // As with the compact code, text before it is kept as a possible street line.
                        int k = linia.IndexOf(kodPocztowy, 0);
                        if (k > 0) linie2.Add(linia.Substring(0, k));
                        miastoPoczta = linia.Substring(k).Replace(kodPocztowy, "").TrimStart(new char[] { ' ', ',', '.' });
                        miastoPoczta = miastoPoczta.TrimEnd(new char[] { ' ', ',' });
                        _czyKod = true;
                        break;
                    }
                    if (_czyKod) break;
                }
                linie2.Add(linia);
            }

            // Only the first candidate containing UL., OS., PL. or AL. is parsed, in any letter
            // case because of ToUpper; if none matches, the street and number fields stay empty.
            Regex rxUlica = new Regex(@"UL\.|OS\.|PL\.|AL\.");
            _czyKod = false;
            foreach (string linia in linie2)
            {
                foreach (Match m in rxUlica.Matches(linia.ToUpper()))
                {
                    ParseUlicaNumer(linia);
                    _czyKod = true;
                    break;
                }
                if (_czyKod) break;
            }
            // miasto is not assigned anywhere else in the constructor, so it always ends up equal
            // to miastoPoczta.
            if (miasto == "") miasto = miastoPoczta;
        }

        private static Regex rxKod = new Regex(@"\d\d-\d\d\d");
        private static Regex rxUl = new Regex(@"UL\.|OS\.|PL\.|AL\.");
        /// <summary>
        /// Matches a number that starts with 1-9 and may have more digits, one letter, and a slash
        /// followed by a second part of the same shape; with RightToLeft, Match returns the
        /// rightmost such number in the line.
        /// </summary>
        private static Regex rxNum = new Regex(@"[1-9]([0-9]*[a-zA-Z]?)?(/[1-9]([0-9]*[a-zA-Z]?)?)?", RegexOptions.RightToLeft);

        /// <summary>
        /// Example: for "ul. Polna 12a/4", rxNum matches "12a/4" and the text before it becomes the
        /// street part. The slash then splits the number, so nrDomu is taken from "12a" and
        /// nrLokalu from "4", each passed through Tools.Left with limits 9 and 10.
        /// </summary>
        private void ParseUlicaNumer(string ulica_numer)
        {
            if (ulica_numer == null || ulica_numer == "")
            {
                this.ulica = "";
                this.nrDomu = "";
                this.nrLokalu = "";
                return;
            }
            // usunięcie śmieci
            ulica_numer = ulica_numer.Trim();

            // numer zaczyna się od cyfry
            Match m = rxNum.Match(ulica_numer);
            string num = "";
            string ul;
            if (!m.Success)
            {
                ul = ulica_numer;
            }
            else
            {
                ul = Tools.Left(ulica_numer, m.Index);
                // num runs from the start of the match to the end of the line, so any text after
                // the number stays in it.
                num = ulica_numer.Substring(m.Index);
            }

            // Usunięcie z nazwy ulicy "ul." - tylko ta jedna forma
            if (ul.ToLower().StartsWith("ul.")) ul = ul.Substring(3).Trim();
            this.ulica = Tools.Left(ul, 65);

            // podział numeru na numer domu i numer lokalu
            int i = num.IndexOf("/");
            // Without a slash nrLokalu keeps its earlier value, which is empty after the
            // constructor.
            if (i < 0)
            {
                nrDomu = Tools.Left(num, 9);
            }
            else
            {
                nrDomu = Tools.Left(num.Substring(0, i), 9);
                nrLokalu = Tools.Left(num.Substring(i + 1), 10);
            }
        }
    }
}
