/*
 * Holds a document header as strings plus three nested groups, filled from the children of a
 * NAGLOWEK_DOKUMENTU element. DokumentWfMagXML sends POLA_DODATKOWE, DATY and WARTOSCI_NAGLOWKA
 * children to the node-list overload and every other child, with its inner text, to the string
 * overload. The node-list overload passes DATY and WARTOSCI_NAGLOWKA children on as name and text
 * pairs, while POLA_DODATKOWE children go on as node lists. No value is parsed or checked: fields
 * keep exactly the text found, and those never seen stay null.
 */
using System.Xml;

namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class NaglowekDokumentu
    {
        /// <summary>
        /// Every header field is a raw string, including the CZY_ flag fields; nothing here
        /// converts them to other types, so callers must interpret the text themselves.
        /// </summary>
        public string RODZAJ_DOKUMENTU { get; set; }
        public string NUMER { get; set; }
        public string NR_DOK_ORYG { get; set; }
        public string ID_DOKUMENTU_ORYG { get; set; }
        public string DOK_ZBIOR { get; set; }
        public string ID_KONTRAHENTA { get; set; }
        public string ID_PLATNIKA { get; set; }
        public string ID_OPERATORA { get; set; }
        public string ID_KONTRAHENTA_JST { get; set; }
        public string ZAKUP_SPRZEDAZ { get; set; }
        public string ID_MAGAZYNU { get; set; }
        public string SYMBOL_MAGAZYNU { get; set; }
        public string ID_ROZRACHUNKU { get; set; }
        public string OBLICZANIE_WG_CEN { get; set; }
        public string TYP_DOKUMENTU { get; set; }
        public string OPIS { get; set; }
        public string SYM_WAL { get; set; }
        public string NR_PODSTAWY { get; set; }
        public string ID_KASY { get; set; }
        public string SYMBOL_KASY { get; set; }
        public string ID_RACHUNKU { get; set; }
        public string NUMER_RACHUNKU { get; set; }
        public string TYP_PLATNIKA { get; set; }
        public string CZY_DOKUMENT_KOREKTY { get; set; }
        public string WYROZNIK { get; set; }
        public string CZY_FAKTURA_ZALICZKOWA { get; set; }
        public string CZY_FAKTURA_KONCOWA { get; set; }
        public string CZY_KOREKTA_FZAL { get; set; }
        public string CZY_KOREKTA_FZAL_KONCOWEJ { get; set; }
        public string CZY_FZAL_100_PROCENT_BEZ_WZ { get; set; }
        public string CZY_FZAL_100_PROCENT_Z_WZ { get; set; }
        public string POTWIERDZONY_UE { get; set; }
        public string CZY_FISKALNY { get; set; }
        public string NR_DOKM { get; set; }
        public string FORMA_PLATNOSCI { get; set; }
        public string ID_FORMY_PLAT { get; set; }
        public string CZY_POZ_KOSZTOWE_BAZOWE { get; set; }
        public string TROJSTRONNY_UE { get; set; }
        public string WEWNETRZNY { get; set; }
        public string MP { get; set; }
        public string METODA_KASOWA { get; set; }
        public string ODWROTNY { get; set; }
        public string ZALICZKA_ODROCZONA { get; set; }


        /// <summary>
        /// The three groups are created with the header so the node-list overload can write into
        /// them directly, and they exist even when the XML omits their elements.
        /// </summary>
        public Daty DATY { get; set; } = new Daty();
        public WartosciNaglowka WARTOSCI_NAGLOWKA { get; set; } = new WartosciNaglowka();
        public PolaDodatkowe POLA_DODATKOWE { get; set; } = new PolaDodatkowe();


        /// <summary>
        /// Assigns the property whose name equals the tag, case-sensitively; a tag that matches
        /// nothing is dropped. The matches are split into three independent if chains, so each call
        /// runs the tests of all three, but because every name is different at most one assignment
        /// happens. For example, tag NUMER sets NUMER in the first chain and then fails every test
        /// in the second and third.
        /// </summary>
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "RODZAJ_DOKUMENTU")
            {
                RODZAJ_DOKUMENTU = value;
            }
            else if (tagName == "NUMER")
            {
                NUMER = value;
            }
            else if (tagName == "NR_DOK_ORYG")
            {
                NR_DOK_ORYG = value;
            }
            else if (tagName == "ID_DOKUMENTU_ORYG")
            {
                ID_DOKUMENTU_ORYG = value;
            }
            else if (tagName == "DOK_ZBIOR")
            {
                DOK_ZBIOR = value;
            }
            else if (tagName == "ID_KONTRAHENTA")
            {
                ID_KONTRAHENTA = value;
            }
            else if (tagName == "ID_PLATNIKA")
            {
                ID_PLATNIKA = value;
            }
            else if (tagName == "ID_OPERATORA")
            {
                ID_OPERATORA = value;
            }
            else if (tagName == "ID_KONTRAHENTA_JST")
            {
                ID_KONTRAHENTA_JST = value;
            }
            else if (tagName == "ZAKUP_SPRZEDAZ")
            {
                ZAKUP_SPRZEDAZ = value;
            }
            else if (tagName == "ID_MAGAZYNU")
            {
                ID_MAGAZYNU = value;
            }
            else if (tagName == "SYMBOL_MAGAZYNU")
            {
                SYMBOL_MAGAZYNU = value;
            }
            else if (tagName == "ID_ROZRACHUNKU")
            {
                ID_ROZRACHUNKU = value;
            }
            else if (tagName == "OBLICZANIE_WG_CEN")
            {
                OBLICZANIE_WG_CEN = value;
            }
            else if (tagName == "TYP_DOKUMENTU")
            {
                TYP_DOKUMENTU = value;
            }
            else if (tagName == "OPIS")
            {
                OPIS = value;
            }
            else if (tagName == "SYM_WAL")
            {
                SYM_WAL = value;
            }
            else if (tagName == "NR_PODSTAWY")
            {
                NR_PODSTAWY = value;
            }
            else if (tagName == "ID_KASY")
            {
                ID_KASY = value;
            }
            else if (tagName == "SYMBOL_KASY")
            {
                SYMBOL_KASY = value;
            }
            else if (tagName == "ID_RACHUNKU")
            {
                ID_RACHUNKU = value;
            }
            else if (tagName == "NUMER_RACHUNKU")
            {
                NUMER_RACHUNKU = value;
            }
            else if (tagName == "TYP_PLATNIKA")
            {
                TYP_PLATNIKA = value;
            }
            else if (tagName == "CZY_DOKUMENT_KOREKTY")
            {
                CZY_DOKUMENT_KOREKTY = value;
            }
            else if (tagName == "WYROZNIK")
            {
                WYROZNIK = value;
            }
            else if (tagName == "CZY_FAKTURA_ZALICZKOWA")
            {
                CZY_FAKTURA_ZALICZKOWA = value;
            }
            else if (tagName == "CZY_FAKTURA_KONCOWA")
            {
                CZY_FAKTURA_KONCOWA = value;
            }

            // A new chain starts here rather than continuing with else, so a tag already matched
            // above is still compared against these names, with no effect.
            if (tagName == "CZY_KOREKTA_FZAL")
            {
                CZY_KOREKTA_FZAL = value;
            }
            else if (tagName == "CZY_KOREKTA_FZAL_KONCOWEJ")
            {
                CZY_KOREKTA_FZAL_KONCOWEJ = value;
            }
            else if (tagName == "CZY_FZAL_100_PROCENT_BEZ_WZ")
            {
                CZY_FZAL_100_PROCENT_BEZ_WZ = value;
            }
            else if (tagName == "CZY_FZAL_100_PROCENT_Z_WZ")
            {
                CZY_FZAL_100_PROCENT_Z_WZ = value;
            }
            else if (tagName == "POTWIERDZONY_UE")
            {
                POTWIERDZONY_UE = value;
            }
            else if (tagName == "CZY_FISKALNY")
            {
                CZY_FISKALNY = value;
            }

            // Third independent chain. A new header tag can be added to any chain, as long as its
            // name is tested in only one place so it sets a single property.
            if (tagName == "NR_DOKM")
            {
                NR_DOKM = value;
            }
            else if (tagName == "FORMA_PLATNOSCI")
            {
                FORMA_PLATNOSCI = value;
            }
            else if (tagName == "ID_FORMY_PLAT")
            {
                ID_FORMY_PLAT = value;
            }
            else if (tagName == "CZY_POZ_KOSZTOWE_BAZOWE")
            {
                CZY_POZ_KOSZTOWE_BAZOWE = value;
            }
            else if (tagName == "TROJSTRONNY_UE")
            {
                TROJSTRONNY_UE = value;
            }
            else if (tagName == "WEWNETRZNY")
            {
                WEWNETRZNY = value;
            }
            else if (tagName == "MP")
            {
                MP = value;
            }
            else if (tagName == "METODA_KASOWA")
            {
                METODA_KASOWA = value;
            }
            else if (tagName == "ODWROTNY")
            {
                ODWROTNY = value;
            }
            else if (tagName == "ZALICZKA_ODROCZONA")
            {
                ZALICZKA_ODROCZONA = value;
            }
        }

        /// <summary>
        /// Handles the header's three structured children; any other tag name passed here is
        /// ignored. The list passed in is the child nodes of the named element.
        /// </summary>
        internal void getTagNameValue(string tagName, XmlNodeList listNode)
        {
            // POLA_DODATKOWE children are forwarded as their own child lists, which PolaDodatkowe
            // then searches for POLE1 to POLE10 elements.
            if (tagName == "POLA_DODATKOWE")
            {
                foreach (XmlNode dodatkowe in listNode)
                {
                    POLA_DODATKOWE.getTagNameValue(dodatkowe.Name, dodatkowe.ChildNodes);
                }
            }
            else if(tagName == "DATY")
            {
                // Each DATY child becomes one name and text pair. InnerText joins all descendant
                // text, so any nested child would be flattened into one string.
                foreach (XmlNode data in listNode)
                {
                    DATY.getTagNameValue(data.Name, data.InnerText);
                }
            }
            else if(tagName == "WARTOSCI_NAGLOWKA")
            {
                // Each child's name and full inner text are passed to WARTOSCI_NAGLOWKA as a pair,
                // in document order.
                foreach (XmlNode war in listNode)
                {
                    WARTOSCI_NAGLOWKA.getTagNameValue(war.Name, war.InnerText);
                }
            }
        }
    }
}
