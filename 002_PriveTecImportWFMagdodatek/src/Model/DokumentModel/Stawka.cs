/*
 * Holds the values of one STAWKA entry as raw strings, filled tag by tag from the children of a
 * STAWKA element through getNameTagValue.
 */
namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class Stawka
    {
        public string KOD_VAT { get; set; }
        public string NETTO { get; set; }
        public string VAT { get; set; }
        public string NETTO_WALUTA { get; set; }
        public string VAT_WALUTA { get; set; }
        public string KW_NABYCIA { get; set; }
        public string MARZA { get; set; }
        public string DATA_VAT { get; set; }
        public string DATA_KURSU { get; set; }
        public string KURS_VAT { get; set; }
        public string ODWROTNY { get; set; }
        public string ODWROTNY_TOWAR_USLUGA { get; set; }

        /// <summary>
        /// Matching of tag to property name is exact and case-sensitive; unknown tags are skipped
        /// and a repeated tag keeps the last value. Unlike WartosciPozycji, no amount here gets a 0
        /// before a leading dot, so ".50" stays ".50".
        /// </summary>
        internal void getNameTagValue(string tagName, string value)
        {
            if (tagName == "KOD_VAT")
            { KOD_VAT = value; }
            else if (tagName == "NETTO")
            { NETTO = value; }
            else if (tagName == "VAT")
            { VAT = value; }
            else if (tagName == "NETTO_WALUTA")
            { NETTO_WALUTA = value; }
            else if (tagName == "VAT_WALUTA")
            { VAT_WALUTA = value; }
            else if (tagName == "KW_NABYCIA")
            { KW_NABYCIA = value; }
            else if (tagName == "MARZA")
            { MARZA = value; }
            else if (tagName == "DATA_VAT")
            { DATA_VAT = value; }
            else if (tagName == "DATA_KURSU")
            { DATA_KURSU = value; }
            else if (tagName == "KURS_VAT")
            { KURS_VAT = value; }
            else if (tagName == "ODWROTNY")
            { ODWROTNY = value; }
            else if (tagName == "ODWROTNY_TOWAR_USLUGA")
            { ODWROTNY_TOWAR_USLUGA = value; }
        }
    }
}
