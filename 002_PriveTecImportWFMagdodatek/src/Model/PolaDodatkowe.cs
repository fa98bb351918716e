/*
 * Stores up to ten named extra fields, each a Pole holding a name and a value as text. Owners call
 * the parser once for every child of their POLA_DODATKOWE element, passing that child's own
 * children. The parser looks for POLE1 to POLE10 among them and feeds each one's children into the
 * matching Pole, so the POLEn elements sit two levels below POLA_DODATKOWE.
 */
using System.Xml;

namespace PriveTec.ImportWFMag._dodatek.Model
{
    public class PolaDodatkowe
    {
        /// <summary>
        /// All ten slots are created up front and their Pole values default to empty strings, so
        /// callers can read any slot's name and value even when the XML never mentioned it.
        /// </summary>
        public Pole POLE1 { get; set; } = new Pole();
        public Pole POLE2 { get; set; } = new Pole();
        public Pole POLE3 { get; set; } = new Pole();
        public Pole POLE4 { get; set; } = new Pole();
        public Pole POLE5 { get; set; } = new Pole();
        public Pole POLE6 { get; set; } = new Pole();
        public Pole POLE7 { get; set; } = new Pole();
        public Pole POLE8 { get; set; } = new Pole();
        public Pole POLE9 { get; set; } = new Pole();
        public Pole POLE10 { get; set; } = new Pole();

        /// <summary>
        /// Only the names of the nodes in the list decide which slot is filled. A POLEn that
        /// appears more than once overwrites the earlier values field by field. Elements with any
        /// other name, including text nodes, are skipped.
        /// </summary>
        internal void getTagNameValue(string tagName, XmlNodeList listNode)
        {
            foreach (XmlNode wartoscPolDodatkowych in listNode)
            {

                if (wartoscPolDodatkowych.Name == "POLE1")
                {
                    // Each child of a POLEn element is passed on as its name and inner text; Pole
                    // keeps only NAZWA_POLA and WARTOSC_POLA.
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE1.getTagNameValue(pole.Name, pole.InnerText);
                    }
                }
                if (wartoscPolDodatkowych.Name == "POLE2")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE2.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE3")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE3.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE4")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE4.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE5")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE5.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE6")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE6.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE7")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE7.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE8")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE8.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE9")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE9.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
                if (wartoscPolDodatkowych.Name == "POLE10")
                {
                    foreach (XmlNode pole in wartoscPolDodatkowych.ChildNodes)
                    {
                        POLE10.getTagNameValue(pole.Name, pole.InnerText);
                    }

                }
            }
        }
    }

    /// <summary>
    /// One extra field as a name and value pair. Tags other than NAZWA_POLA and WARTOSC_POLA are
    /// ignored, and a repeated tag keeps its last text.
    /// </summary>
    public class Pole
    {
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "NAZWA_POLA")
            {
                NAZWA_POLA = value;
            }
            else if (tagName == "WARTOSC_POLA")
            {
                WARTOSC_POLA = value;
            }
        }

        public string NAZWA_POLA { get; set; } = "";
        public string WARTOSC_POLA { get; set; } = "";
    }
}
