/*
 * Turns a loaded XmlDocument into lists of contractors, documents, employees and articles. Each
 * reader finds its record elements by tag name under the root and creates one model object per
 * element. It feeds that object every direct child, using the node-list overload for children with
 * nested structure and the name and inner text overload for the rest. The model objects decide
 * which names they keep, so unknown children are dropped silently. The readers share no state and
 * can be called in any order on the same document.
 */
using System.Collections.Generic;
using System.Xml;
using PriveTec.ImportWFMag._dodatek.Model;

namespace PriveTec.ImportWFMag._dodatek.Tool
{
    public class XmlManager
    {
        public List<KontrahentWfMagXML> WczytajKontrahentow(XmlDocument xml)
        {
            // DocumentElement is null for a document with no root element, so the next line would
            // throw in that case; the same holds in every reader here.
            XmlElement root = xml.DocumentElement;
            // GetElementsByTagName searches all descendants of the root, not only its direct
            // children, so KONTRAHENT elements nested anywhere are read in document order. No
            // match gives an empty list.
            XmlNodeList nodeList = root.GetElementsByTagName("KONTRAHENT");

            List<KontrahentWfMagXML> list = new List<KontrahentWfMagXML>();

            foreach (XmlNode kontrahent in nodeList)
            {
                KontrahentWfMagXML obj = new KontrahentWfMagXML();

                // ChildNodes also contains text and comment nodes; their names, such as #text,
                // fall into the string overload and match no field.
                foreach (XmlNode property in kontrahent.ChildNodes)
                {
                    if (property.Name == "POLA_DODATKOWE")
                    {

                        obj.getTagNameValue(property.Name, property.ChildNodes);
                    }
                    else
                    {
                        obj.getTagNameValue(property.Name, property.InnerText);

                    }
                }
                list.Add(obj);
            }

            return list;
        }

        public List<DokumentWfMagXML> WczytajDokumenty(XmlDocument xml)
        {
            XmlElement root = xml.DocumentElement;
            XmlNodeList nodeListMain = root.GetElementsByTagName("DOKUMENT");

            List<DokumentWfMagXML> list = new List<DokumentWfMagXML>();
            foreach (XmlNode dokument in nodeListMain)
            {
                DokumentWfMagXML obj = new DokumentWfMagXML();
                // Only the four section names are sent as node lists; every other child, including
                // POZYCJE_KOSZTOWE, goes in with its inner text.
                foreach (XmlNode property in dokument.ChildNodes)
                {
                    if (property.Name == "NAGLOWEK_DOKUMENTU")
                    {
                        obj.getTagNameValue(property.Name, property.ChildNodes);
                    }
                    else if (property.Name == "POZYCJE_DOKUMENTU")
                    {
                        obj.getTagNameValue(property.Name, property.ChildNodes);
                    }
                    else if (property.Name == "ROZLICZENIA")
                    {
                        obj.getTagNameValue(property.Name, property.ChildNodes);
                    }
                    else if (property.Name == "VAT")
                    {
                        obj.getTagNameValue(property.Name, property.ChildNodes);
                    }

                    else
                    {
                        obj.getTagNameValue(property.Name, property.InnerText);
                    }
                }
                list.Add(obj);
            }

            return list;
        }

        public List<PracownikWfMagXML> WczytajPracownikow(XmlDocument xml)
        {
            XmlElement root = xml.DocumentElement;
            XmlNodeList nodeListMain = root.GetElementsByTagName("PRACOWNIK");

            List<PracownikWfMagXML> list = new List<PracownikWfMagXML>();

            foreach (XmlNode pracownik in nodeListMain)
            {
                PracownikWfMagXML obj = new PracownikWfMagXML();

                foreach (XmlNode info in pracownik.ChildNodes)
                {
                    // Employee records have no nested parts, so every child is passed in as a name
                    // and text pair.
                    obj.getTagNameValue(info.Name, info.InnerText);
                }
                list.Add(obj);
            }

            return list;
        }

        public List<ArtykulWfMagXML> WczytajArtykuly(XmlDocument xml)
        {
            XmlElement root = xml.DocumentElement;
            XmlNodeList nodeList = root.GetElementsByTagName("ARTYKUL");

            List<ArtykulWfMagXML> list = new List<ArtykulWfMagXML>();

            foreach (XmlNode artykul in nodeList)
            {
                ArtykulWfMagXML obj = new ArtykulWfMagXML();
                foreach (XmlNode info in artykul.ChildNodes)
                {
                    if (info.Name == "POLA_DODATKOWE")
                    {
                        obj.getTagNameValue(info.Name, info.ChildNodes);
                    }
                    else
                    {
                        obj.getTagNameValue(info.Name, info.InnerText);
                    }

                }
                list.Add(obj);
            }

            return list;
        }
    }
}
