/*
 * Holds the date fields of a document header as the raw text read from XML, with no parsing.
 * NaglowekDokumentu passes each DATY child's name and inner text to the setter; unmatched names
 * are ignored and unset dates stay null.
 */
namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class Daty
    {
        public string DATA_WYSTAWIENIA { get; set; }
        public string DATA_SPRZEDAZY { get; set; }
        public string DATA_WPLYWU { get; set; }
        public string TERMIN_PLATNOSCI { get; set; }

        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "DATA_WYSTAWIENIA")
            {
                DATA_WYSTAWIENIA = value;
            }
            else if (tagName == "DATA_SPRZEDAZY")
            {
                DATA_SPRZEDAZY = value;
            }
            else if (tagName == "DATA_WPLYWU")
            {
                DATA_WPLYWU = value;
            }
            else if (tagName == "TERMIN_PLATNOSCI")
            {
                TERMIN_PLATNOSCI = value;
            }
        }
    }
}
