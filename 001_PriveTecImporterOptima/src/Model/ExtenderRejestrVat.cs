/*
 * Holds one VAT register entry read from an XML file. It keeps the fields common to sale and
 * purchase registers plus its line, payment and JPK code lists. GetTagNameValueDP fills the plain
 * fields, and GetTagNameValue fills the three lists. Both match a tag to a property by name
 * through reflection, so a property is filled only if it is named exactly like its tag. Values
 * stay unconverted strings until saving turns them into amounts, dates and flags, as SaveDokEwi
 * does.
 */
using Soneta.Core;
using System.Collections.Generic;
using System.Xml;

namespace PriveTec.ImporterOptima.Model
{
    /// <summary>
    /// Fields shared by both register kinds, kept as the raw strings of the file.
    /// </summary>
    public class ExtenderRejestrVat
    {
        /// <summary>
        /// Valued as the host's register types, so it compares as int with RejestrIO.TypDok.
        /// </summary>
        public enum TypDokument
        {
            /// <summary>
            /// Changing either member's value would break its match with the host type, since the
            /// casts are what tie the two together.
            /// </summary>
            Sprzedaz = (int)TypDokumentu.SprzedażEwidencja,
            Zakup = (int)TypDokumentu.ZakupEwidencja
        }

        public string MODUL { get; set; }
        public string TYP { get; set; }
        public string REJESTR { get; set; }
        public string NUMER { get; set; }
        public string DATA_WYSTAWIENIA { get; set; }
        public string DATA_KURSU { get; set; }
        public string DATA_KURSU_2 { get; set; }
        public string DEKLARACJA_VAT7 { get; set; }
        public string DEKLARACJA_VATUE { get; set; }
        public string KOREKTA { get; set; }
        public string KOREKTA_NUMER { get; set; }
        public string ZALICZKOWA { get; set; }
        public string WEWNETRZNA { get; set; }
        public string FISKALNA { get; set; }
        public string DETALICZNA { get; set; }
        public string EKSPORT { get; set; }
        public string FINALNY { get; set; }
        public string ROLNIK { get; set; }
        public string DODATKOWE { get; set; }
        public string KATEGORIA { get; set; }
        public string OPIS { get; set; }
        public string ID_ZRODLA { get; set; }
        public string IDENTYFIKATOR_KSIEGOWY { get; set; }
        public string TYP_PODMIOTU { get; set; }
        public string PODMIOT { get; set; }
        public string PODMIOT_ID { get; set; }
        public string NAZWA1 { get; set; }
        public string NAZWA2 { get; set; }
        public string NAZWA3 { get; set; }
        public string NAZWA_PELNA { get; set; }
        public string NAZWA_SKROCONA { get; set; }
        public string NIP_KRAJ { get; set; }
        public string NIP { get; set; }
        public string KRAJ { get; set; }
        public string WOJEWODZTWO { get; set; }
        public string POWIAT { get; set; }
        public string GMINA { get; set; }
        public string ULICA { get; set; }
        public string NR_DOMU { get; set; }
        public string NR_LOKALU { get; set; }
        public string MIASTO { get; set; }
        public string KOD_POCZTOWY { get; set; }
        public string POCZTA { get; set; }
        public string WALUTA { get; set; }
        public string KURS_WALUTY { get; set; }
        public string KURS_WALUTY_2 { get; set; }
        public string NOTOWANIE_WALUTY_ILE { get; set; }
        public string NOTOWANIE_WALUTY_ILE_2 { get; set; }
        public string NOTOWANIE_WALUTY_ZA_ILE { get; set; }
        public string NOTOWANIE_WALUTY_ZA_ILE_2 { get; set; }
        public string KURS_DO_KSIEGOWANIA { get; set; }
        public string FORMA_PLATNOSCI { get; set; }
        public string TERMIN { get; set; }
        public string IDENTYFIKATOR_PLATNOSCI { get; set; }
        public string KWOTA_PLAT { get; set; }
        public string KWOTA_PLAT_PLN { get; set; }
        public string KIERUNEK_PLAT { get; set; }
        public string RAZEM_NETTO { get; set; }
        public string RAZEM_VAT { get; set; }
        public string RAZEM_BRUTTO { get; set; }

        /// <summary>
        /// The lists start empty rather than null, so GetTagNameValue can add to them at once and
        /// an entry without such an element still iterates as empty.
        /// </summary>
        public List<PozycjeXML> POZYCJE { get; set; } = new List<PozycjeXML>();
        public List<PlatnosciXML> PLATNOSCI { get; set; } = new List<PlatnosciXML>();
        public List<string> KODY_JPK { get; set; } = new List<string>();

        /// <summary>
        /// A plain tag is stored in the field of the same name; any other tag is ignored.
        /// </summary>
        internal void GetTagNameValueDP(string tagName, string value)
        {
            // GetProperty here is an exact, case-sensitive lookup. A tag NUMER fills NUMER, while
            // a tag spelled numer finds nothing and is dropped.
            var pole = typeof(ExtenderRejestrVat).GetProperty(tagName);
            // The string check stops the list tags POZYCJE, PLATNOSCI and KODY_JPK from being set
            // with text, which their list properties cannot take; those tags go through
            // GetTagNameValue.
            if (pole != null && pole.PropertyType == typeof(string))
                pole.SetValue(this, value);
        }

        /// <summary>
        /// Each child element of POZYCJE, PLATNOSCI or KODY_JPK becomes one entry of that list.
        /// </summary>
        internal void GetTagNameValue(string tagName, XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes)
            {
                // Whitespace text and comments between children are skipped, so they do not add
                // empty entries.
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                // For any tagName other than the three below no branch matches, and the nodes add
                // nothing.
                if (tagName == "POZYCJE")
                {
                    PozycjeXML pozycja = new PozycjeXML();
                    // Each child of a line element is passed as its name and inner text. A NETTO
                    // child holding 10.00, for example, reaches PozycjeXML.GetTagNameValue as
                    // "NETTO" and "10.00".
                    foreach (XmlNode child in node.ChildNodes)
                        pozycja.GetTagNameValue(child.Name, child.InnerText);
                    POZYCJE.Add(pozycja);
                }
                else if (tagName == "PLATNOSCI")
                {
                    PlatnosciXML platnosc = new PlatnosciXML();
                    foreach (XmlNode child in node.ChildNodes)
                        platnosc.GetTagNameValue(child.Name, child.InnerText);
                    PLATNOSCI.Add(platnosc);
                }
                else if (tagName == "KODY_JPK")
                {
                    // A code element adds only its inner text; any children it has are flattened
                    // into that text.
                    KODY_JPK.Add(node.InnerText);
                }
            }
        }
    }
}
