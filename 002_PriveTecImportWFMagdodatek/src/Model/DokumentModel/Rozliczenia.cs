/*
 * Each ROZLICZENIE element becomes a new Rozliczenie filled from its children's inner text and is
 * appended in document order; other tag names are ignored.
 */
using System.Xml;
using System.Collections.Generic;

namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class Rozliczenia
    {
        public List<Rozliczenie> ROZLICZENIE { get; set; } = new List<Rozliczenie>();

        internal void getTagNameValue(string tagName, XmlNodeList nodeList)
        {
            if (tagName == "ROZLICZENIE")
            {
                Rozliczenie rozl = new Rozliczenie();
                foreach (XmlNode l in nodeList)
                {
                    rozl.getNameTagValue(l.Name, l.InnerText);
                }
                ROZLICZENIE.Add(rozl);
            }
        }
    }
}
