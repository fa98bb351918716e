/*
 * Holds one employee record read from XML, with every field as raw text. XmlManager passes each
 * child element's name and inner text to the setter, which assigns the field with exactly that
 * name. Fields start as empty strings, so a tag missing from the XML reads as empty rather than
 * null. Unknown tags are ignored, and a repeated tag keeps its last value.
 */
namespace PriveTec.ImportWFMag._dodatek.Model
{
    public class PracownikWfMagXML
    {
        public string ID_PRACOWNIKA { get; set; } = "";
        public string KOD_PRACOWNIKA { get; set; } = "";
        public string NAZWISKO_PRACOWNIKA { get; set; } = "";
        public string IMIE_PRACOWNIKA { get; set; } = "";
        public string DATA_URODZENIA { get; set; } = "";
        public string PLEC { get; set; } = "";
        public string NR_EWIDENCYJNY { get; set; } = "";
        public string PESEL { get; set; } = "";
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "ID_PRACOWNIKA")
            {
                ID_PRACOWNIKA = value;
            }
            else if (tagName == "KOD_PRACOWNIKA")
            {
                KOD_PRACOWNIKA = value;
            }
            else if (tagName == "NAZWISKO_PRACOWNIKA")
            {
                NAZWISKO_PRACOWNIKA = value;
            }
            else if (tagName == "IMIE_PRACOWNIKA")
            {
                IMIE_PRACOWNIKA = value;
            }
            else if (tagName == "DATA_URODZENIA")
            {
                DATA_URODZENIA = value;
            }
            else if (tagName == "PLEC")
            {
                PLEC = value;
            }
            else if (tagName == "NR_EWIDENCYJNY")
            {
                NR_EWIDENCYJNY = value;
            }
            else if (tagName == "PESEL")
            {
                PESEL = value;
            }
        }
    }
}
