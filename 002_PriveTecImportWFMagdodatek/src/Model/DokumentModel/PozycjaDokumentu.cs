/*
 * Holds one document line read from XML, with each value kept as the raw text of its element. The
 * string overload of getTagNameValue maps a child element name onto the property of the same name.
 * Names it does not list are ignored, and the property keeps its previous value, null by default.
 * The XmlNodeList overload handles the two nested groups: children of WARTOSCI_POZYCJI go into
 * WartosciPozycji as inner text, and children of POLA_DODATKOWE go into PolaDodatkowe with their
 * own child lists. Both nested objects are created up front, so filling them needs no null check.
 */
using System.Xml;

namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class PozycjaDokumentu
    {
        public string ID_ARTYKULU { get; set; }
        public string RODZAJ_POZYCJI { get; set; }
        public string KOD_VAT { get; set; }
        public string ID_ROZRACHUNKU { get; set; }
        public string STRONA { get; set; }
        public string STRONA_ROZRACHUNKU_POWIAZANEGO { get; set; }
        public string POZYCJA_ZALICZKA { get; set; }
        public string RODZAJ_KOREKTY { get; set; }
        public string OPIS_POZYCJI { get; set; }
        public string KOD_OPERACJI { get; set; }
        public string NAZWA_OPERACJI_FIN { get; set; }
        public string TYP_PLATNIKA { get; set; }
        public string ID_PLATNIKA { get; set; }
        public string TYP_DOK_FIN { get; set; }
        public string SYM_WAL { get; set; }
        public string POZ_WAL_BAZOWE { get; set; }
        public string ID_DOK_FIN { get; set; }
        public string DATA_DOK_FIN { get; set; }
        public string TYP_POZ_FIN { get; set; }
        public string ID_KASY { get; set; }
        public string SYMBOL_KASY { get; set; }
        public string ID_RACHUNKU { get; set; }
        public string NUMER_RACHUNKU { get; set; }
        public string NR_DOKF { get; set; }
        public string ID_URZEDU { get; set; }
        public string AKCYZA { get; set; }
        public string KWOTA_AKCYZY { get; set; }
        public string KOD_CN { get; set; }
        public string NR_DOK_AKCYZY { get; set; }
        public string DATA_VAT { get; set; }
        public string DATA_KURSU_VAT { get; set; }
        public string ODWROTNY { get; set; }

        /// <summary>
        /// Matching is exact and case-sensitive, and a repeated tag overwrites the earlier value.
        /// For example, the element &lt;KOD_VAT&gt;23&lt;/KOD_VAT&gt; arrives as ("KOD_VAT", "23")
        /// and sets KOD_VAT to "23".
        /// </summary>
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "ID_ARTYKULU")
            { ID_ARTYKULU = value; }
            else if (tagName == "RODZAJ_POZYCJI")
            { RODZAJ_POZYCJI = value; }
            else if (tagName == "KOD_VAT")
            { KOD_VAT = value; }
            else if (tagName == "ID_ROZRACHUNKU")
            { ID_ROZRACHUNKU = value; }
            else if (tagName == "STRONA")
            { STRONA = value; }
            else if (tagName == "STRONA_ROZRACHUNKU_POWIAZANEGO")
            { STRONA_ROZRACHUNKU_POWIAZANEGO = value; }
            else if (tagName == "POZYCJA_ZALICZKA")
            { POZYCJA_ZALICZKA = value; }
            else if (tagName == "RODZAJ_KOREKTY")
            { RODZAJ_KOREKTY = value; }
            else if (tagName == "OPIS_POZYCJI")
            { OPIS_POZYCJI = value; }
            else if (tagName == "KOD_OPERACJI")
            { KOD_OPERACJI = value; }
            else if (tagName == "NAZWA_OPERACJI_FIN")
            { NAZWA_OPERACJI_FIN = value; }
            else if (tagName == "TYP_PLATNIKA")
            { TYP_PLATNIKA = value; }
            else if (tagName == "ID_PLATNIKA")
            { ID_PLATNIKA = value; }
            else if (tagName == "TYP_DOK_FIN")
            { TYP_DOK_FIN = value; }
            else if (tagName == "SYM_WAL")
            { SYM_WAL = value; }
            else if (tagName == "POZ_WAL_BAZOWE")
            { POZ_WAL_BAZOWE = value; }
            else if (tagName == "ID_DOK_FIN")
            { ID_DOK_FIN = value; }
            else if (tagName == "DATA_DOK_FIN")
            { DATA_DOK_FIN = value; }
            else if (tagName == "TYP_POZ_FIN")
            { TYP_POZ_FIN = value; }
            else if (tagName == "ID_KASY")
            { ID_KASY = value; }
            else if (tagName == "SYMBOL_KASY")
            { SYMBOL_KASY = value; }
            else if (tagName == "ID_RACHUNKU")
            { ID_RACHUNKU = value; }
            else if (tagName == "NUMER_RACHUNKU")
            { NUMER_RACHUNKU = value; }
            else if (tagName == "NR_DOKF")
            { NR_DOKF = value; }
            else if (tagName == "ID_URZEDU")
            { ID_URZEDU = value; }
            else if (tagName == "AKCYZA")
            { AKCYZA = value; }
            else if (tagName == "KWOTA_AKCYZY")
            { KWOTA_AKCYZY = value; }
            else if (tagName == "KOD_CN")
            { KOD_CN = value; }
            else if (tagName == "NR_DOK_AKCYZY")
            { NR_DOK_AKCYZY = value; }
            else if (tagName == "DATA_VAT")
            { DATA_VAT = value; }
            else if (tagName == "DATA_KURSU_VAT")
            { DATA_KURSU_VAT = value; }
            else if (tagName == "ODWROTNY")
            { ODWROTNY = value; }
        }

        /// <summary>
        /// Any other tag name does nothing. The caller chooses the overload, and the string
        /// overload lists neither group name, so a nested group sent there would be dropped.
        /// </summary>
        internal void getTagNameValue(string tagName, XmlNodeList listNode)
        {
            if (tagName == "POLA_DODATKOWE")
            {
                foreach (XmlNode l in listNode)
                {
                    // Each POLA_DODATKOWE child is passed with its own ChildNodes, so
                    // PolaDodatkowe decides how deeper elements are read.
                    POLA_DODATKOWE.getTagNameValue(l.Name, l.ChildNodes);
                }
            }
            else if (tagName == "WARTOSCI_POZYCJI")
            {
                foreach (XmlNode l in listNode)
                {
                    // Values pass through WartosciPozycji.getTagNameValue, which puts a 0 in front
                    // of a leading dot for every field except KURS_VAT.
                    WARTOSCI_POZYCJI.getTagNameValue(l.Name, l.InnerText);
                }
            }
        }

        public WartosciPozycji WARTOSCI_POZYCJI { get; set; } = new WartosciPozycji();
        public PolaDodatkowe POLA_DODATKOWE { get; set; } = new PolaDodatkowe();
    }
}
