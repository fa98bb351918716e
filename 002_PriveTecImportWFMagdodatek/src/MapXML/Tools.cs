/*
 * Static helpers for turning imported amounts, contractor lists, text and codes into the values
 * the XML model classes hold. GetPozycjaXml fills a position from net and tax amounts, and gets
 * its VAT rate by reverse-solving it through ObliczStawkaVat. UsunDuplikatyKontr and
 * CzyDodacDoListyKontr treat two contractors as the same when name, NIP and postal code all match.
 * The character-replacement and Konwersja helpers share no state. Only the date parser depends on
 * outside configuration, through StaticSetting.FormatDateTime.
 */
using PriveTec.ImporterOptima.Model;
using PriveTec.ImportWFMag._dodatek._config;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace PriveTec.ImportWFMag._dodatek.MapXML
{
    public class Tools
    {
        public enum MapKontrEnum
        {
            domyslnie = 0,
            mapowany = 1,
            brak = 2
        }

        /// <summary>
        /// Returns a whole percent 0..99 whose rounded tax on netto equals vat, for example netto
        /// 100, vat 23 gives 23. netto 0 gives 0, as no rate can be read from it.
        /// </summary>
        public static int ObliczStawkaVat(double netto, double vat)
        {
            if (netto == 0) return 0;

            // The tax-to-net ratio rounded to two places gives a fallback rate. For netto 10 and
            // vat 2.31 this is 0.231, then 0.23, then 23.
            double vatProc = vat / netto;
            double vatProc2 = Math.Round(vatProc, 2);
            double vatProc3 = vatProc2 * 100;
            int vatProc4 = (int)vatProc3;

            // A ratio below 0.005, for example vat 0.004 on netto 100, truncates to 0 and returns
            // before the search.
            if (vatProc4 == 0) return 0;

            // The loop tries each whole rate from 1 upward and returns the first one whose rounded
            // tax fits, so the smallest matching rate wins.
            for (int i = 1; i < 100; i++)
            {
                double j = i / 100.00;
                double k = netto * j;
                double l = Math.Round(k, 2);
                double m = Math.Round(l + 0.01, 2);
                double n = Math.Round(l - 0.01, 2);

                // Only taxes above 3 accept a one-grosz difference either way. For netto 1000 and
                // vat 230.01, i = 23 gives l = 230 and m = 230.01, which matches. Small taxes must
                // match exactly, so netto 10 with vat 2.31 matches no i and falls through to the
                // ratio, 23.
                if ((vat > 3))
                {
                    if (vat == l || vat == m || vat == n) return i;
                }
                else
                {
                    if (vat == l) return i;
                }
            }

            // Reached only when no rate in 1..99 fits exactly or within the tolerance, so the
            // truncated rounded ratio is returned.
            return vatProc4;
        }
        public static PozycjeXML GetPozycjaXml(double netto, double vat)
        {
            PozycjeXML xml = new PozycjeXML();

            // The plain ToString() calls format with the current culture. The three netto fields,
            // and likewise the three VAT fields, receive the same text.
            xml.NETTO = netto.ToString();
            xml.NETTO_SYS = xml.NETTO;
            xml.NETTO_SYS2 = xml.NETTO;

            xml.VAT = vat.ToString();
            xml.VAT_SYS = xml.VAT;
            xml.VAT_SYS2 = xml.VAT;

            int stawka_vat = ObliczStawkaVat(netto, vat);

            xml.STAWKA_VAT = stawka_vat.ToString();
            // A computed rate of 0, which includes netto 0, marks the position as not taxable.
            if (stawka_vat > 0)
                xml.STATUS_VAT = "opodatkowana";
            else
                xml.STATUS_VAT = "nie podlega";

            return xml;
        }
        public static string Left(string ss, int c)
        {
            if (ss == null) return null;

            // A negative c makes Substring throw. A c at or above the length returns the string
            // unchanged.
            if (ss.Length > c)
                return ss.Substring(0, c);
            else
                return ss;
        }
        /// <summary>
        /// Keeps the first item for each nazwaPlik and nipPlik pair and preserves input order. Each
        /// item is compared with every kept item, so the cost grows quadratically with list size.
        /// </summary>
        public static List<MapKontrEnovaPlik> UsunDuplikaty(List<MapKontrEnovaPlik> lista)
        {
            List<MapKontrEnovaPlik> output = new List<MapKontrEnovaPlik>();

            foreach (MapKontrEnovaPlik item in lista)
            {
                bool add = true;

                foreach (MapKontrEnovaPlik wynik in output)
                {
                    if (wynik.nazwaPlik == item.nazwaPlik && wynik.nipPlik == item.nipPlik)
                    {
                        add = false;
                        break;
                    }
                }

                if (add)
                    output.Add(item);
            }

            return output;
        }
        /// <summary>
        /// Same first-wins filtering, keyed on contractor name, NIP and postal code together, so
        /// entries differing in any one of them are both kept.
        /// </summary>
        public static List<KontrahentXML> UsunDuplikatyKontr(List<KontrahentXML> lista)
        {
            List<KontrahentXML> output = new List<KontrahentXML>();

            foreach (KontrahentXML item in lista)
            {
                bool add = true;

                foreach (KontrahentXML wynik in output)
                {
                    string n1 = item.GetNazwaKontrahenta;
                    string n2 = wynik.GetNazwaKontrahenta;

                    string nip1 = item.GetNIP;
                    string nip2 = wynik.GetNIP;

                    string k1 = item.GetKodPocztowy;
                    string k2 = wynik.GetKodPocztowy;

                    if (n1 == n2 && nip1 == nip2 && k1 == k2)
                    {
                        add = false;
                        break;
                    }
                }
                if (add) output.Add(item);
            }

            return output;
        }
        /// <summary>
        /// Uses the same three-field match as UsunDuplikatyKontr. It returns (true, null) when
        /// kontr is absent from lista, or (false, first matching element) so the caller can reuse
        /// the existing contractor.
        /// </summary>
        public static Tuple<bool, KontrahentXML> CzyDodacDoListyKontr(List<KontrahentXML> lista, KontrahentXML kontr)
        {
            bool add = true;
            KontrahentXML istniejacy = null;

            foreach (KontrahentXML k in lista)
            {
                string n1 = kontr.GetNazwaKontrahenta;
                string n2 = k.GetNazwaKontrahenta;
                string nip1 = kontr.GetNIP;
                string nip2 = k.GetNIP;
                string pna1 = kontr.GetKodPocztowy;
                string pna2 = k.GetKodPocztowy;

                if (n1 == n2 && nip1 == nip2 && pna1 == pna2)
                {
                    istniejacy = k;
                    add = false;
                    break;
                }
            }
            return Tuple.Create(add, istniejacy);
        } 
        public static string KodowanieStringa(string value, Encoding encoding)
        {
            // Only an encoding equal by == to the ISO8859-1 instance triggers the Mazovia
            // character replacement. Any other encoding leaves the value untouched.
            if (encoding == Encoding.GetEncoding("ISO8859-1"))
            {
                return Tools.KodowaniePolskichZankowMazovia(value);
            }
            return value;
        }
        /// <summary>
        /// Each Replace swaps one fixed character for one Polish letter, applied in sequence over
        /// the whole string. A null value throws on the first Replace.
        /// </summary>
        public static string KodowaniePolskichZankowMazovia(string value)
        {
            //Wersja kodowania dla Mazovia
            value = value.Replace('£', 'Ó');
            value = value.Replace('¢', 'ó');
            value = value.Replace('\x95', 'Ć');
            value = value.Replace('\x8D', 'ć');
            value = value.Replace('\x9C', 'Ł');
            value = value.Replace('\x92', 'ł');
            value = value.Replace('\x8F', 'Ą');
            value = value.Replace('\x86', 'ą');
            value = value.Replace('\x90', 'Ę');
            value = value.Replace('\x91', 'ę');
            value = value.Replace('¥', 'Ń');
            value = value.Replace('¤', 'ń');
            value = value.Replace('\x98', 'Ś');
            value = value.Replace('\x9E', 'ś');
            value = value.Replace('¡', 'Ż');
            value = value.Replace('§', 'ż');
            value = value.Replace('\xA0', 'Ź');
            value = value.Replace('¦', 'ź');
            return value;
        }
        /// <summary>
        /// Works like the Mazovia variant, with a different character table. Nothing in this class
        /// calls it.
        /// </summary>
        public static string KodowaniePolskichZankowISO88592(string value)
        {
            //Wersja kodowania dla ISO-8859-2
            value = value.Replace('Ó', 'Ó');
            value = value.Replace('ó', 'ó');
            value = value.Replace('Æ', 'Ć');
            value = value.Replace('æ', 'ć');
            value = value.Replace('£', 'Ł');
            value = value.Replace('³', 'ł');
            value = value.Replace('¡', 'Ą');
            value = value.Replace('±', 'ą');
            value = value.Replace('Ê', 'Ę');
            value = value.Replace('ê', 'ę');
            value = value.Replace('Ñ', 'Ń');
            value = value.Replace('ñ', 'ń');
            value = value.Replace('¦', 'Ś');
            value = value.Replace('¶', 'ś');
            value = value.Replace('¯', 'Ż');
            value = value.Replace('¿', 'ż');
            value = value.Replace('¬', 'Ź');
            value = value.Replace('¼', 'ź');
            return value;
        }
        public static string GetFormaPlatnosci(string forma)
        {
            // The match is case-sensitive on single-letter codes. Lowercase, null or unknown codes
            // give an empty string.
            if (forma == "G")
                return "GOTÓWKA";
            else if (forma == "P")
                return "PRZELEW";
            else if (forma == "C")
                return "CZEK";
            else if (forma == "O")
                return "PŁATNOŚĆ OPÓŹNIONA";
            else
                return "";
        }
        public class Konwersja
        {
            public static DateTime stringToDateTime(string dateString)
            {
                DateTime date = DateTime.MinValue;
                // On a parse failure TryParseExact leaves date as DateTime.MinValue, which is
                // returned instead of an error.
                DateTime.TryParseExact(dateString, StaticSetting.FormatDateTime, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
                return date;
            }
            public static string dateTimeToStringOptima(DateTime dt)
            {
                // Builds a zero-padded year-month-day string by hand, so the output does not
                // depend on culture.
                return dt.Year.ToString("0000") + "-" + dt.Month.ToString("00") + "-" + dt.Day.ToString("00");
            }
            public static double? stringToDouble(string numberString)
            {
                if (string.IsNullOrEmpty(numberString))
                {
                    return null;
                }

                CultureInfo provider = new CultureInfo("en-US");
                double number = 0.00;
                // Commas become dots before parsing with en-US rules, so "12,5" parses as 12.5. A
                // value holding both separators, such as "1.234,5", becomes "1.234.5" and fails.
                string s = numberString.Replace(",", ".");
                double.TryParse(s, NumberStyles.Number, provider, out number);

                // A failed parse leaves number at 0, so unparseable text returns 0 rather than
                // null. Only null or empty input yields null.
                return number;
            }
        }
    }
}
