/*
 * Holds one settlement entry's fields as raw strings: document and settlement IDs, numbers, a date
 * and amounts. getNameTagValue sets the property whose name equals the tag. Matching is exact and
 * case-sensitive, unlisted tags are ignored, and a repeated tag overwrites the earlier value.
 */
namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class Rozliczenie
    {
        public string ID_DOKUMENTU_HANDLOWEGO { get; set; }
        public string ID_DOKUMENTU_FINANSOWEGO { get; set; }
        public string DATA_ROZLICZENIA { get; set; }
        public string KWOTA { get; set; }
        public string KWOTA_W { get; set; }
        public string ID_ROZRACHUNKU_HANDLOWEGO { get; set; }
        public string ID_ROZRACHUNKU_FINANSOWEGO { get; set; }
        public string ID_ROZLICZENIA { get; set; }
        public string ID_ROZLICZENIA_ZWIAZEK { get; set; }
        public string NUMER_DOKUMENTU_HANDLOWEGO { get; set; }
        public string NUMER_DOKUMENTU_FINANSOWEGO { get; set; }

        /// <summary>
        /// Values are stored exactly as given, with no number or date parsing, so KWOTA keeps
        /// whatever decimal format the file uses. An element with no text arrives from Rozliczenia
        /// as an empty InnerText string.
        /// </summary>
        internal void getNameTagValue(string tagName, string value)
        {
            if (tagName == "ID_DOKUMENTU_HANDLOWEGO")
            { ID_DOKUMENTU_HANDLOWEGO = value; }
            else if (tagName == "ID_DOKUMENTU_FINANSOWEGO")
            { ID_DOKUMENTU_FINANSOWEGO = value; }
            else if (tagName == "DATA_ROZLICZENIA")
            { DATA_ROZLICZENIA = value; }
            else if (tagName == "KWOTA")
            { KWOTA = value; }
            else if (tagName == "KWOTA_W")
            { KWOTA_W = value; }
            else if (tagName == "ID_ROZRACHUNKU_HANDLOWEGO")
            { ID_ROZRACHUNKU_HANDLOWEGO = value; }
            else if (tagName == "ID_ROZRACHUNKU_FINANSOWEGO")
            { ID_ROZRACHUNKU_FINANSOWEGO = value; }
            else if (tagName == "ID_ROZLICZENIA")
            { ID_ROZLICZENIA = value; }
            else if (tagName == "ID_ROZLICZENIA_ZWIAZEK")
            { ID_ROZLICZENIA_ZWIAZEK = value; }
            else if (tagName == "NUMER_DOKUMENTU_HANDLOWEGO")
            { NUMER_DOKUMENTU_HANDLOWEGO = value; }
            else if (tagName == "NUMER_DOKUMENTU_FINANSOWEGO")
            { NUMER_DOKUMENTU_FINANSOWEGO = value; }
        }
    }
}
