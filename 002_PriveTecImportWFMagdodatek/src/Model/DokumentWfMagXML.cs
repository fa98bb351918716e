/*
 * Holds one DOKUMENT element as a header, three nested sections and a single text field, filled by
 * XmlManager one child element at a time. Section elements arrive through the node-list overload,
 * which walks their children and passes each on to the matching section object. The string
 * overload keeps only POZYCJE_KOSZTOWE.
 */
using PriveTec.ImportWFMag._dodatek.Model.DokumentModel;
using System.Xml;

namespace PriveTec.ImportWFMag._dodatek.Model
{
    public class DokumentWfMagXML
    {
        public NaglowekDokumentu NAGLOWEK_DOKUMENTU { get; set; } = new NaglowekDokumentu();
        public PozycjeDokumentu POZYCJE_DOKUMENTU { get; set; } = new PozycjeDokumentu();
        public Rozliczenia ROZLICZENIA { get; set; } = new Rozliczenia();
        public Vat VAT { get; set; } = new Vat();
        /// <summary>
        /// Stored as the element's whole inner text, so any nested structure under POZYCJE_KOSZTOWE
        /// is flattened into one string.
        /// </summary>
        public string POZYCJE_KOSZTOWE { get; set; }
        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "POZYCJE_KOSZTOWE")
            {
                POZYCJE_KOSZTOWE = value;
            }
        }

        internal void getTagNameValue(string tagName, XmlNodeList nodeList)
        {
            if (tagName == "NAGLOWEK_DOKUMENTU")
            {
                foreach (XmlNode naglowek in nodeList)
                {
                    // These three header children contain nested elements and must go in as node
                    // lists; sent through the string overload, they would match no header field.
                    if (naglowek.Name == "POLA_DODATKOWE" || naglowek.Name == "DATY" || naglowek.Name == "WARTOSCI_NAGLOWKA")
                    {
                        NAGLOWEK_DOKUMENTU.getTagNameValue(naglowek.Name, naglowek.ChildNodes);
                    }
                    else
                    {
                        NAGLOWEK_DOKUMENTU.getTagNameValue(naglowek.Name, naglowek.InnerText);
                    }
                }
            }
            else if (tagName == "POZYCJE_DOKUMENTU")
            {
                foreach (XmlNode pozycje in nodeList)
                {
                    POZYCJE_DOKUMENTU.getTagNameValue(pozycje.Name, pozycje.ChildNodes);
                }
            }
            else if (tagName == "ROZLICZENIA")
            {
                foreach (XmlNode rozliczenia in nodeList)
                {
                    ROZLICZENIA.getTagNameValue(rozliczenia.Name, rozliczenia.ChildNodes);
                }
            }
            else if (tagName == "VAT")
            {
                foreach (XmlNode vat in nodeList)
                {
                    VAT.getTagNameValue(vat.Name, vat.ChildNodes);
                }
            }
        }
    }
}
