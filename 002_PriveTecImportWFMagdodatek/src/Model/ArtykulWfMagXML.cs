/*
 * Holds one article record read from XML as plain strings and fills itself one child element at a
 * time. The reader calls the string overload with each child's name and inner text. It calls the
 * node-list overload for POLA_DODATKOWE, which forwards each of that element's children to the
 * shared PolaDodatkowe parser. Unknown tag names are ignored, and a repeated tag keeps its last
 * value.
 */
using System.Xml;

namespace PriveTec.ImportWFMag._dodatek.Model
{
    public  class ArtykulWfMagXML
    {
        public string ID_ARTYKULU { get; set; }
        public string NAZWA_ARTYKULU { get; set; }
        public string KOD_KRESKOWY { get; set; }
        public string ID_MAGAZYNU { get; set; }
        public string SYMBOL_MAGAZYNU { get; set; }
        public string RODZAJ_ARTYKULU { get; set; }
        public string INDEKS_KATALOGOWY { get; set; }
        public string INDEKS_HANDLOWY { get; set; }
        public string ID_KATEGORII { get; set; }
        public string NAZWA_KATEGORII { get; set; }
        /// <summary>
        /// Created up front so the node-list overload can fill it without a null check; when the
        /// XML has no POLA_DODATKOWE it keeps Pole slots whose name and value are empty strings.
        /// </summary>
        public PolaDodatkowe POLA_DODATKOWE { get; set; } = new PolaDodatkowe();

        /// <summary>
        /// Tags are matched exactly and case-sensitively; string properties with no matching tag
        /// stay null.
        /// </summary>
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "ID_ARTYKULU")
            {
                ID_ARTYKULU = value;
            }
            else if (tagName == "NAZWA_ARTYKULU")
            {
                NAZWA_ARTYKULU = value;
            }
            else if (tagName == "KOD_KRESKOWY")
            {
                KOD_KRESKOWY = value;
            }
            else if (tagName == "ID_MAGAZYNU")
            {
                ID_MAGAZYNU = value;
            }
            else if (tagName == "SYMBOL_MAGAZYNU")
            {
                SYMBOL_MAGAZYNU = value;
            }
            else if (tagName == "RODZAJ_ARTYKULU")
            {
                RODZAJ_ARTYKULU = value;
            }
            else if (tagName == "INDEKS_KATALOGOWY")
            {
                INDEKS_KATALOGOWY = value;
            }
            else if (tagName == "INDEKS_HANDLOWY")
            {
                INDEKS_HANDLOWY = value;
            }
            else if (tagName == "ID_KATEGORII")
            {
                ID_KATEGORII = value;
            }
            else if (tagName == "NAZWA_KATEGORII")
            {
                NAZWA_KATEGORII = value;
            }
        }

        internal void getTagNameValue(string tagName, XmlNodeList listNode)
        {
            if (tagName == "POLA_DODATKOWE")
            {
                foreach (XmlNode pola in listNode)
                {
                    POLA_DODATKOWE.getTagNameValue(pola.Name, pola.ChildNodes);
                }
            }
        }
    }
}
