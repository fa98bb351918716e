/*
 * Holds the value fields of one document line as strings, filled through getTagNameValue, which
 * PozycjaDokumentu calls with each child's inner text. Every amount except KURS_VAT passes through
 * ParseDotZero on the way in, so a value written without a leading zero is stored with one.
 */
namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class WartosciPozycji
    {
        public string WARTOSC_ZAKUPU_NETTO { get; set; }
        public string WARTOSC_ZAKUPU_BRUTTO { get; set; }
        public string WARTOSC_NETTO { get; set; }
        public string WARTOSC_BRUTTO { get; set; }
        public string WARTOSC_NETTO_WALUTA { get; set; }
        public string WARTOSC_BRUTTO_WALUTA { get; set; }
        public string WARTOSC_ZAKUPU_NETTO_WALUTA { get; set; }
        public string WARTOSC_ZAKUPU_BRUTTO_WALUTA { get; set; }
        public string WARTOSC_NETTO_BEZ_KOSZTOW { get; set; }
        public string WARTOSC_BRUTTO_BEZ_KOSZTOW { get; set; }
        public string WARTOSC_ZAKUPU_MARZA { get; set; }
        public string KURS_VAT { get; set; }

        /// <summary>
        /// Only a non-empty value that starts with "." changes, so ".25" becomes "0.25". Null and
        /// empty values come back unchanged, and "-.25" is left as is because it starts with "-".
        /// </summary>
        internal string ParseDotZero(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.StartsWith("."))
                {
                    return "0" + value;
                }
            }
            return value;
        }

        /// <summary>
        /// Tag matching is exact and case-sensitive; unlisted tags are ignored and a repeated tag
        /// overwrites the earlier value.
        /// </summary>
        internal void getTagNameValue(string tagName, string value)
        {
            // KURS_VAT, last in the chain, is stored as given without ParseDotZero.
            if (tagName == "WARTOSC_ZAKUPU_NETTO")
            { WARTOSC_ZAKUPU_NETTO = ParseDotZero(value); }
            else if (tagName == "WARTOSC_ZAKUPU_BRUTTO")
            { WARTOSC_ZAKUPU_BRUTTO = ParseDotZero(value); }
            else if (tagName == "WARTOSC_NETTO")
            { WARTOSC_NETTO = ParseDotZero(value); }
            else if (tagName == "WARTOSC_BRUTTO")
            { WARTOSC_BRUTTO = ParseDotZero(value); }
            else if (tagName == "WARTOSC_NETTO_WALUTA")
            { WARTOSC_NETTO_WALUTA = ParseDotZero(value); }
            else if (tagName == "WARTOSC_BRUTTO_WALUTA")
            { WARTOSC_BRUTTO_WALUTA = ParseDotZero(value); }
            else if (tagName == "WARTOSC_ZAKUPU_NETTO_WALUTA")
            { WARTOSC_ZAKUPU_NETTO_WALUTA = ParseDotZero(value); }
            else if (tagName == "WARTOSC_ZAKUPU_BRUTTO_WALUTA")
            { WARTOSC_ZAKUPU_BRUTTO_WALUTA = ParseDotZero(value); }
            else if (tagName == "WARTOSC_NETTO_BEZ_KOSZTOW")
            { WARTOSC_NETTO_BEZ_KOSZTOW = ParseDotZero(value); }
            else if (tagName == "WARTOSC_BRUTTO_BEZ_KOSZTOW")
            { WARTOSC_BRUTTO_BEZ_KOSZTOW = ParseDotZero(value); }
            else if (tagName == "WARTOSC_ZAKUPU_MARZA")
            { WARTOSC_ZAKUPU_MARZA = ParseDotZero(value); }
            else if (tagName == "KURS_VAT")
            { KURS_VAT = value; }
        }
    }
}
