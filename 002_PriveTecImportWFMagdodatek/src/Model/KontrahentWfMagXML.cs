/*
 * Holds one contractor record read from XML and derives display values from it. XmlManager fills
 * the string fields through the string overload and POLA_DODATKOWE through the node-list overload.
 * The getters turn the stored flags into Polish words and split the combined street field
 * ULICA_LOKAL into street, house number and unit, with the street and number getters both relying
 * on getLokal. Each getter recomputes its result from the current fields and changes nothing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace PriveTec.ImportWFMag._dodatek.Model
{
    public class KontrahentWfMagXML
    {
        public string ID_KONTRAHENTA { get; set; }
        public string KOD_KONTRAHENTA { get; set; }
        public string NAZWA { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string RODZAJ_EWIDENCJI { get; set; }
        public string VAT_CZYNNY { get; set; }
        public string KOD_POCZTOWY { get; set; }
        public string MIEJSCOWOSC { get; set; }
        /// <summary>
        /// Defaults to an empty string, unlike the other fields, because the address getters call
        /// Contains, Length and Split on it even when the XML had no ULICA_LOKAL tag.
        /// </summary>
        public string ULICA_LOKAL { get; set; } = "";
        public string NAZWA_PELNA { get; set; }
        public string ADRES { get; set; }
        public string SYMBOL_KRAJU_KONTRAHENTA { get; set; }
        public string NAZWA_KLASYFIKACJI { get; set; }
        public string NAZWA_GRUPY { get; set; }
        public string ODBIORCA { get; set; }
        public string DOSTAWCA { get; set; }
        public string ID_KLASYFIKCAJI { get; set; }
        public string ID_GRUPY { get; set; }
        public string CZY_KONTRAHENT_UE { get; set; }
        public string RAKS_KOD_KONTRAHENTA { get; set; }
        public string ID_KONTRAHENTA_JST { get; set; }

        public PolaDodatkowe POLA_DODATKOWE { get; set; } = new PolaDodatkowe();

        internal void getTagNameValue(string tagName, string value)
        {
            if (tagName == "ID_KONTRAHENTA")
            {
                ID_KONTRAHENTA = value;
            }
            else if (tagName == "KOD_KONTRAHENTA")
            {
                KOD_KONTRAHENTA = value;
            }
            else if (tagName == "NAZWA")
            {
                NAZWA = value;
            }
            else if (tagName == "NIP")
            {
                NIP = value;
            }
            else if (tagName == "PESEL")
            {
                PESEL = value;
            }
            else if (tagName == "RODZAJ_EWIDENCJI")
            {
                RODZAJ_EWIDENCJI = value;
            }
            else if (tagName == "VAT_CZYNNY")
            {
                VAT_CZYNNY = value;
            }
            else if (tagName == "KOD_POCZTOWY")
            {
                KOD_POCZTOWY = value;
            }
            else if (tagName == "MIEJSCOWOSC")
            {
                MIEJSCOWOSC = value;
            }
            else if (tagName == "ULICA_LOKAL")
            {
                ULICA_LOKAL = value;
            }
            else if (tagName == "NAZWA_PELNA")
            {
                NAZWA_PELNA = value;
            }
            else if (tagName == "ADRES")
            {
                ADRES = value;
            }
            else if (tagName == "SYMBOL_KRAJU_KONTRAHENTA")
            {
                SYMBOL_KRAJU_KONTRAHENTA = value;
            }
            else if (tagName == "NAZWA_KLASYFIKACJI")
            {
                NAZWA_KLASYFIKACJI = value;
            }
            else if (tagName == "NAZWA_GRUPY")
            {
                NAZWA_GRUPY = value;
            }
            else if (tagName == "ODBIORCA")
            {
                ODBIORCA = value;
            }
            else if (tagName == "DOSTAWCA")
            {
                DOSTAWCA = value;
            }
            else if (tagName == "ID_KLASYFIKCAJI")
            {
                ID_KLASYFIKCAJI = value;
            }
            else if (tagName == "ID_GRUPY")
            {
                ID_GRUPY = value;
            }
            else if (tagName == "CZY_KONTRAHENT_UE")
            {
                CZY_KONTRAHENT_UE = value;
            }
            else if (tagName == "RAKS_KOD_KONTRAHENTA")
            {
                RAKS_KOD_KONTRAHENTA = value;
            }
            else if (tagName == "ID_KONTRAHENTA_JST")
            {
                ID_KONTRAHENTA_JST = value;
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

        /// <summary>
        /// Builds the contractor kind from two flags, where only the exact text 1 counts as set.
        /// ODBIORCA 1 and DOSTAWCA 1 give odbiorca dostawca, one set flag gives a single word, and
        /// neither gives an empty string.
        /// </summary>
        public string getRodzaj()
        {
            string pom = "";
            if (ODBIORCA == "1")
            {
                if (pom.Length > 0)
                    pom += " ";
                pom += "odbiorca";
            }

            if (DOSTAWCA == "1")
            {
                if (pom.Length > 0)
                    pom += " ";
                pom += "dostawca";
            }

            return pom;
        }

        /// <summary>
        /// Maps VAT_CZYNNY text 1 to tak and 0 to nie; any other value, including a missing one,
        /// yields an empty string.
        /// </summary>
        public string getPlatnik()
        {
            string pom = "";
            if (VAT_CZYNNY == "1")
            {
                pom = "tak";
            }
            else if (VAT_CZYNNY == "0")
            {
                pom = "nie";
            }
            return pom;
        }

        /// <summary>
        /// Returns the text after the last slash, or an empty string when there is no slash. For
        /// Polna 5/3 the split gives Polna 5 and 3, so the result is 3. For Polna 5/ the last piece
        /// is empty, so the result is empty.
        /// </summary>
        public string getLokal()
        {
            if (ULICA_LOKAL.Contains("/"))
            {
                string[] data = ULICA_LOKAL.Split('/');
                return data[data.Length - 1];
            }

            return "";
        }

        /// <summary>
        /// Returns every space-separated word except the last, taken from the part before the first
        /// slash. For Polna 12/4, getLokal gives 4, removing that tail leaves Polna 12/, cutting at
        /// the slash leaves Polna 12, and dropping the last word gives Polna. A one-word value such
        /// as Polna yields an empty string, because the loop stops before the last element.
        /// </summary>
        public string getUlica()
        {
            if (ULICA_LOKAL.Length > 0)
            {
                string ulica = "";
                string pom = "";
                if (getLokal().Length > 0)
                {
                    // Drops the unit from the end but leaves the trailing slash, which the next
                    // step cuts off together with anything after the first slash.
                    pom = ULICA_LOKAL.Remove(ULICA_LOKAL.Length - getLokal().Length);
                    if (pom.Contains("/"))
                        pom = pom.Remove(pom.IndexOf('/'));
                }
                else
                {
                    pom = ULICA_LOKAL;
                }
                string[] podzial = pom.Split(' ');
                for (int i = 0; i < podzial.Length - 1; i++)
                {
                    ulica += podzial[i];
                    ulica += " ";
                }
                ulica = ulica.Trim();

                return ulica;
            }

            return "";
        }

        /// <summary>
        /// Returns the last space-separated word before the first slash, so both Polna 12/4 and
        /// Polna 12 give 12. A one-word value returns that word. A value ending in a space makes
        /// Split yield an empty last piece, so the result is empty.
        /// </summary>
        public string getNrDomu()
        {
            if (ULICA_LOKAL.Length > 0)
            {
                string pom = "";
                if (getLokal().Length > 0)
                {
                    pom = ULICA_LOKAL.Remove(ULICA_LOKAL.Length - getLokal().Length);
                    if (pom.Contains("/"))
                        pom = pom.Remove(pom.IndexOf('/'));
                }
                else
                {
                    pom = ULICA_LOKAL;
                    // Unlike getUlica, this branch also cuts at the slash. Here the last word is
                    // the result, and the trailing slash in Polna 12/ must not stay attached to
                    // 12.
                    if (pom.Contains("/"))
                        pom = pom.Remove(pom.IndexOf('/'));
                }

                string[] podzial = pom.Split(' ');

                return podzial[podzial.Length - 1];
            }

            return "";
        }
    }
}
