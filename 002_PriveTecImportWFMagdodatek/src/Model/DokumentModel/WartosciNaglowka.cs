/*
 * Holds document header totals and exchange rates as raw strings, each set through getTagNameValue
 * by matching the tag to the property of the same name.
 */
namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class WartosciNaglowka
    {
        public string NETTO_SPRZEDAZY { get; set; }
        public string BRUTTO_SPRZEDAZY { get; set; }
        public string NETTO_SPRZEDAZY_WALUTA { get; set; }
        public string BRUTTO_SPRZEDAZY_WALUTA { get; set; }
        public string NETTO_ZAKUPU { get; set; }
        public string BRUTTO_ZAKUPU { get; set; }
        public string SUMA_NETTO_POZYCJI_FAKTURY_ZALICZKOWEJ { get; set; }
        public string SUMA_NETTO_POZ_FZAL_WAL { get; set; }
        public string KW_ROZRACH { get; set; }
        public string KW_ROZRACH_W { get; set; }
        public string KURS_WALUTY { get; set; }
        public string KURS_WALUTY_PZ { get; set; }

        /// <summary>
        /// Matching is exact and case-sensitive, unlisted tags are ignored, and a repeated tag
        /// overwrites the earlier value. Values are stored untouched: unlike WartosciPozycji there
        /// is no leading-dot fix here, so ".5" stays ".5".
        /// </summary>
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "NETTO_SPRZEDAZY")
            { NETTO_SPRZEDAZY = value; }
            else if (tagName == "BRUTTO_SPRZEDAZY")
            { BRUTTO_SPRZEDAZY = value; }
            else if (tagName == "NETTO_SPRZEDAZY_WALUTA")
            { NETTO_SPRZEDAZY_WALUTA = value; }
            else if (tagName == "BRUTTO_SPRZEDAZY_WALUTA")
            { BRUTTO_SPRZEDAZY_WALUTA = value; }
            else if (tagName == "NETTO_ZAKUPU")
            { NETTO_ZAKUPU = value; }
            else if (tagName == "BRUTTO_ZAKUPU")
            { BRUTTO_ZAKUPU = value; }
            else if (tagName == "SUMA_NETTO_POZYCJI_FAKTURY_ZALICZKOWEJ")
            { SUMA_NETTO_POZYCJI_FAKTURY_ZALICZKOWEJ = value; }
            else if (tagName == "SUMA_NETTO_POZ_FZAL_WAL")
            { SUMA_NETTO_POZ_FZAL_WAL = value; }
            else if (tagName == "KW_ROZRACH")
            { KW_ROZRACH = value; }
            else if (tagName == "KW_ROZRACH_W")
            { KW_ROZRACH_W = value; }
            else if (tagName == "KURS_WALUTY")
            { KURS_WALUTY = value; }
            else if (tagName == "KURS_WALUTY_PZ")
            { KURS_WALUTY_PZ = value; }
        }
    }
}
