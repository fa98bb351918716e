/*
 * Holds one invoice header as raw strings, with an optional address and the list of its lines.
 * ReadXml fills it by calling one of two GetTagNameValue overloads per child element. Elements
 * named Adres go to the node overload; all others go to the string overload. Pozycje is attached
 * later from the separate line elements.
 */
using System.Collections.Generic;
using System.Xml;

namespace PriveTec.ImporterOptima.Importery.BSOPT.Model
{
    public class BSOPTFakturaXML
    {

        // Header
        public string DataWystawienia { get; set; }
        /// <summary>
        /// Key used to match FakturaWiersz lines to this header, compared as exact text.
        /// </summary>
        public string NumerFaktury { get; set; }
        public string Waluta { get; set; }
        public string NazwaFirmy { get; set; }
        public BSOPTAdresXML Adres { get; set; }
        public string NipPrefiks { get; set; }
        public string Nip { get; set; }
        public string SumaNetto { get; set; }
        public string DataSprzedazy { get; set; }
        public string TerminPlatnosci { get; set; }
        public string DataPlatnosci { get; set; }
        public string RodzajFaktury { get; set; }

        // Wiersze
        public List<BSOPTFakturaWierszXML> Pozycje { get; set; }

        /// <summary>
        /// Only a name of Adres has an effect here. Any other name leaves the header unchanged.
        /// </summary>
        internal void GetTagNameValue(string name, XmlNode node)
        {
            if (name == "Adres")
            {
                // A new address is built even when the element is empty, so Adres is non-null with
                // all parts null.
                BSOPTAdresXML adres = new BSOPTAdresXML();
                try
                {
                    foreach (XmlNode item in node.ChildNodes)
                    {
                        // Each child's InnerText is used, so any markup nested inside an address
                        // part is flattened to its text.
                        adres.GetTagNameValue(item.Name, item.InnerText);
                    }
                }
                catch (System.Exception) { }
                // Setting Adres replaces any earlier value, so a second Adres element in one
                // invoice wins.
                this.Adres = adres;
            }
        }

        /// <summary>
        /// The name must match exactly; unknown tags are ignored, and a repeated tag overwrites the
        /// earlier value.
        /// </summary>
        internal void GetTagNameValue(string name, string value)
        {
            if (name == "DataWystawienia")
                DataWystawienia = value;
            else if (name == "NumerFaktury")
                NumerFaktury = value;
            else if (name == "Waluta")
                Waluta = value;
            else if (name == "NazwaFirmy")
                NazwaFirmy = value;
            else if (name == "NipPrefiks")
                NipPrefiks = value;
            else if (name == "Nip")
                Nip = value;
            else if (name == "SumaNetto")
                SumaNetto = value;
            else if (name == "DataSprzedazy")
                DataSprzedazy = value;
            else if (name == "TerminPlatnosci")
                TerminPlatnosci = value;
            else if (name == "DataPlatnosci")
                DataPlatnosci = value;
            else if (name == "RodzajFaktury")
                RodzajFaktury = value;
        }

    }
}
