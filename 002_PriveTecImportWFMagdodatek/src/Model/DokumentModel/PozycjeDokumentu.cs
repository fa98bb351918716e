/*
 * Collects document lines. Each POZYCJA_DOKUMENTU element becomes a new PozycjaDokumentu filled
 * from its children and appended, so element order is kept and duplicate elements become separate
 * entries. Other tag names add nothing.
 */
using System.Xml;
using System.Collections.Generic;

namespace PriveTec.ImportWFMag._dodatek.Model.DokumentModel
{
    public class PozycjeDokumentu
    {
        public List<PozycjaDokumentu> POZYCJA_DOKUMENTU { get; set; } = new List<PozycjaDokumentu>();

        internal void getTagNameValue(string tagName, XmlNodeList nodeList)
        {
            if (tagName == "POZYCJA_DOKUMENTU")
            {
                PozycjaDokumentu poz = new PozycjaDokumentu();
                foreach (XmlNode l in nodeList)
                {
                    // WARTOSCI_POZYCJI and POLA_DODATKOWE are sent down as node lists; every other
                    // child goes through the string overload as inner text.
                    if (l.Name == "WARTOSCI_POZYCJI" || l.Name == "POLA_DODATKOWE")
                    {
                        poz.getTagNameValue(l.Name, l.ChildNodes);
                    }
                    else
                    {
                        poz.getTagNameValue(l.Name, l.InnerText);
                    }
                }
                // The line is appended even if none of its children matched a known tag.
                POZYCJA_DOKUMENTU.Add(poz);
            }
        }
    }
}
