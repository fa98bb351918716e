/*
 * Collects STAWKA elements. Each one becomes a Stawka filled from its children's inner text and is
 * appended in document order; other tags add nothing.
 */
using System.Xml;
using System.Collections.Generic;

namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class Vat
    {
        public List<Stawka> STAWKA { get; set; } = new List<Stawka>();

        internal void getTagNameValue(string tagName, XmlNodeList nodeList)
        {
            if (tagName == "STAWKA")
            {
                Stawka stawka = new Stawka();
                foreach (XmlNode l in nodeList)
                {
                    stawka.getNameTagValue(l.Name, l.InnerText);
                }
                STAWKA.Add(stawka);
            }
        }
    }
}
