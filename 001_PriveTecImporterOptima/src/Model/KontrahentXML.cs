/*
 * Holds one contractor read from an import XML file as string fields plus a list of addresses, and
 * writes it into the CRM contractor table of a Soneta session. Fields are filled by the two
 * GetTagNameValue overloads, or the RejestrIO constructor builds a single address from a register
 * row. Save calls ZnajdzKontrahenta, which tries NIP, code and name lookups in the order set by
 * UstawieniaEnova. Save then returns the incidental contractor, updates an existing match through
 * CopyTo, or adds a new row. CopyTo and UzupelnijKrajKontrahenta map the first address onto the
 * contractor's Adres, resolving the country through the country table. Only ADRESY[0] is ever
 * read.
 */
using Soneta.Business;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.CRM;
using System.Linq.Expressions;
using System.Xml;
using Soneta.Business.UI;
using Soneta.Core;
using PriveTec.ImporterOptima.ImportO;
using static PriveTec.ImporterOptima._config.model.EnumTools;
using PriveTec.ImporterOptima._config.model;
namespace PriveTec.ImporterOptima.Model
{
    /// <summary>
    /// Instances are mutable and the lookups write back into them: ZnajdzKontrahenta turns a null
    /// AKRONIM into an empty string, and GetKontrahentbyNIP turns a null or empty NIP_KRAJ on the
    /// first address into an empty string.
    /// </summary>
    public class KontrahentXML
    {
        /// <summary>
        /// Set by Save to the Guid of the row it returns, whether that is the incidental
        /// contractor, an existing match or a newly added row.
        /// </summary>
        public Guid GuidEnova { get; set; }

        public int IDKontrTmp { get; set; }
        /// <summary>
        /// Save replaces a null list with an empty one. The getters below read Count directly, so
        /// they expect the list to be set already.
        /// </summary>
        public List<AdresXML> ADRESY { get; set; }

        /// <summary>
        /// Joins NAZWA1, NAZWA2 and NAZWA3 of the first address with single spaces and trims only
        /// the ends. So "ABC", null, "XYZ" give "ABC  XYZ", with two inner spaces kept, and an
        /// empty list gives an empty string. This is the key used by the name lookup.
        /// </summary>
        public String       GetNazwaKontrahenta
        {
            get
            {
                if (ADRESY.Count > 0)
                {
                    string nazwa = string.Format("{0} {1} {2}", ADRESY[0].NAZWA1, ADRESY[0].NAZWA2, ADRESY[0].NAZWA3).Trim();
                    return nazwa;
                }
                return "";

            }
        }

        /// <summary>
        /// Trimmed NIP of the first address with no other formatting; a null NIP gives an empty
        /// string. Save uses its emptiness to choose the FINALNY default.
        /// </summary>
        public String GetNIP
        {
            get
            {
                if (ADRESY.Count > 0)
                {
                    string nip = string.Format("{0}", ADRESY[0].NIP).Trim();
                    return nip;
                }
                return "";

            }
        }
        /// <summary>
        /// NIP of the first address with spaces, dots and dashes removed and the upper-cased
        /// NIP_KRAJ prefixed, as FormatujNIP does with KodKraju set to true.
        /// </summary>
        public String GetNIPKraj
        {
            get
            {
                if (ADRESY.Count > 0)
                {
                    string nipK = FormatujNIP(ADRESY[0].NIP, ADRESY[0].NIP_KRAJ, true);
                    return nipK;
                }
                return "";

            }
        }

        /// <summary>
        /// Trimmed postal code of the first address, or an empty string when there is no address.
        /// </summary>
        public String GetKodPocztowy
        {
            get
            {
                if (ADRESY.Count > 0)
                {
                    string kodPocztowy = string.Format("{0}", ADRESY[0].KOD_POCZTOWY).Trim();
                    return kodPocztowy;
                }
                return "";

            }
        }
        /// <summary>
        /// Trimmed MIASTO of the first address, or an empty string when there is no address.
        /// </summary>
        public String GetMiejscowosc
        {
            get
            {
                if (ADRESY.Count > 0)
                {
                    string miejscowosc = string.Format("{0}", ADRESY[0].MIASTO).Trim();
                    return miejscowosc;
                }
                return "";

            }
        }
        /// <summary>
        /// Most of these hold the raw text of the XML tag with the same name, set by
        /// GetTagNameValue. GRUPY, NAZWA_PELNA and NAZWA_SKROCONA are not set there, and flags such
        /// as FINALNY stay text until Save parses them.
        /// </summary>
        public String       AKRONIM { get; set; }
        public String       ALGORYTM { get; set; }
        public String       ATRYBUTY { get; set; }
        public String       BLOKADA_DOKUMENTOW { get; set; }
        public String       CENY { get; set; }
        public String       CHRONIONY { get; set; }
        public String       EKSPORT { get; set; }
        public String       FINALNY { get; set; }
        public String       FORMA_PLATNOSCI { get; set; }
        public String       FORMA_PLATNOSCI_ID { get; set; }
        public GrupaXML     GRUPY { get; set; }
        public String       ID_ZRODLA { get; set; }
        public String       INDYWIDUALNY_TERMIN { get; set; }
        public String       INFORMACJE { get; set; }
        public String       JEST_LIMIT_KREDYTU { get; set; }
        public String       KAUCJE_PLATNOSCI { get; set; }
        public String       KAUCJE_TERMIN { get; set; }
        public String       KNT_RACHUNKI { get; set; }
        public String       KOD_TRANSAKCJI { get; set; }
        public String       KOMORNIK { get; set; }
        public String       KONTODOST { get; set; }
        public String       KONTOODB { get; set; }
        public String       KRAJ_ISO { get; set; }
        public String       LIMIT_KREDYTU {get; set; }
        public String       LIMIT_PRZETERMINOWANY { get; set; }
        public String       LIMIT_PRZETERMINOWANY_WARTOSC { get; set; }
        public String       MAX_ZWLOKA{ get; set; }
        public String       MEDIALNY { get; set; }
        public String       METODA_KASOWA { get; set; }
        public String       METODA_KASOWA_SPR { get; set; }
        public String       NIEAKTYWNY { get; set; }
        public String       NIE_NALICZAJ_ODSETEK { get; set; }
        public String       NIE_PODLEGA_ROZLICZENIU { get; set; }
        public String       ODBIORCY { get; set; }
        public String       OPIEKUN { get; set; }
        public String       OPIS { get; set; }
        public String       PLATNIK_VAT { get; set; }
        public String       POWIAZANY_UOV { get; set; }
        public String       PRZEDSTAWICIELE { get; set; }
        public String       RODZAJ { get; set; }
        public String       ROLNIK { get; set; }
        public String       TERMIN { get; set; }
        public String       UPUST { get; set; }
        public String       WALUTA { get; set; }
        public String       ZEZWOLENIE { get; set; }
        public String       NAZWA_PELNA { get; set; }
        public String       NAZWA_SKROCONA { get; set; }

       
        /// <summary>
        /// Gives "[AKRONIM]" and, when there is a first address, appends its NAZWA1 and NIP, so
        /// "[K1] Firma 123". Unlike the getters, it copes with a null list.
        /// </summary>
        public override string ToString()
        {
            string val = "[" + AKRONIM +"]";
            if (ADRESY != null)
            {
                if(ADRESY.Count >0)
                    val = val + " " + ADRESY[0].NAZWA1  + " " +  ADRESY[0].NIP;
            }

            return val;
        }

        /// <summary>
        /// Leaves every property unset, ADRESY included.
        /// </summary>
        public KontrahentXML()
        {
            
        }
        /// <summary>
        /// Builds a contractor whose AKRONIM comes from PODMIOT, with exactly one address copied
        /// field by field from the register row. Address fields not copied here, such as GMINA or
        /// TELEFON1, stay null, and CopyTo writes them as empty strings.
        /// </summary>
        public KontrahentXML(RejestrIO rej)
        {
            AKRONIM = rej.PODMIOT;
            ADRESY = new List<AdresXML>();
            AdresXML adres = new AdresXML();
            adres.NIP = rej.NIP;
            adres.NIP_KRAJ = rej.NIP_KRAJ;
            adres.NAZWA1 = rej.NAZWA1;
            adres.NAZWA2 = rej.NAZWA2;
            adres.NAZWA3 = rej.NAZWA3;
            adres.KRAJ = rej.KRAJ;
            adres.POCZTA = rej.POCZTA;
            adres.MIASTO = rej.MIASTO;
            adres.KOD_POCZTOWY = rej.KOD_POCZTOWY;
            adres.ULICA = rej.ULICA;
            adres.NR_DOMU = rej.NR_DOMU;
            adres.NR_LOKALU = rej.NR_LOKALU;
            ADRESY.Add(adres);
        }

        /// <summary>
        /// Handles only the ADRESY tag; any other tagName is ignored. Each child node of listNode
        /// becomes one AdresXML, filled from its own child elements by element name and inner text.
        /// The list is assigned even when an exception stops the loop, so ADRESY then holds the
        /// addresses completed before it. A repeated ADRESY tag replaces the earlier list.
        /// </summary>
        internal void GetTagNameValue(string tagName, XmlNodeList listNode)
        {
            if(tagName == "ADRESY")
            {
                List<AdresXML> ls = new List<AdresXML>();
                try
                {
                    foreach (XmlNode ichildNode in listNode)
                    {
                        AdresXML adres = new AdresXML();
                        foreach (XmlNode ichildNodeAdresy in ichildNode.ChildNodes)
                        {
                            adres.GetTagNameValue(ichildNodeAdresy.Name, ichildNodeAdresy.InnerText);
                        }
                        ls.Add(adres);
                    }
                }
                catch (Exception)
                {

                }
                ADRESY = (ls);
            }
            
        }

        /// <summary>
        /// Assigns value to the property whose name equals tagName exactly, with case-sensitive
        /// comparison. Unknown tags are dropped silently, and a repeated tag overwrites the earlier
        /// value.
        /// </summary>
        internal void GetTagNameValue(string tagName, string value)
        {
            if (tagName == "AKRONIM")
            {
                AKRONIM = value;
            }
            else if (tagName == "ALGORYTM")
            {
                ALGORYTM = value;
            }
            else if (tagName == "ATRYBUTY")
            {
                ATRYBUTY = value;
            }
            else if (tagName == "BLOKADA_DOKUMENTOW")
            {
                BLOKADA_DOKUMENTOW = value;
            }
            else if (tagName == "CENY")
            {
                CENY = value;
            }
            else if (tagName == "CHRONIONY")
            {
                CHRONIONY = value;
            }
            else if (tagName == "EKSPORT")
            {
                EKSPORT = value;
            }
            else if (tagName == "FINALNY")
            {
                FINALNY = value;
                if (String.IsNullOrEmpty(FINALNY))
                {
                }
            }
            else if (tagName == "FORMA_PLATNOSCI")
            {
                FORMA_PLATNOSCI = value;
            }
            else if (tagName == "FORMA_PLATNOSCI_ID")
            {
                FORMA_PLATNOSCI_ID = value;
            }
            else if (tagName == "ID_ZRODLA")
            {
                ID_ZRODLA = value;
            }
            else if (tagName == "INDYWIDUALNY_TERMIN")
            {
                INDYWIDUALNY_TERMIN = value;
            }
            else if (tagName == "INFORMACJE")
            {
                INFORMACJE = value;
            }
            else if (tagName == "JEST_LIMIT_KREDYTU")
            {
                JEST_LIMIT_KREDYTU = value;
            }
            else if (tagName == "KAUCJE_PLATNOSCI")
            {
                KAUCJE_PLATNOSCI = value;
            }
            else if (tagName == "KAUCJE_TERMIN")
            {
                KAUCJE_TERMIN = value;
            }
            else if (tagName == "KNT_RACHUNKI")
            {
                KNT_RACHUNKI = value;
            }
            else if (tagName == "KOD_TRANSAKCJI")
            {
                KOD_TRANSAKCJI = value;
            }
            else if (tagName == "KOMORNIK")
            {
                KOMORNIK = value;
            }
            else if (tagName == "KONTODOST")
            {
                KONTODOST = value;
            }
            else if (tagName == "KONTOODB")
            {
                KONTOODB = value;
            }
            else if (tagName == "KRAJ_ISO")
            {
                KRAJ_ISO = value;
            }
            else if (tagName == "LIMIT_KREDYTU")
            {
                LIMIT_KREDYTU = value;
            }
            else if (tagName == "LIMIT_PRZETERMINOWANY")
            {
                LIMIT_PRZETERMINOWANY = value;
            }
            else if (tagName == "LIMIT_PRZETERMINOWANY_WARTOSC")
            {
                LIMIT_PRZETERMINOWANY_WARTOSC = value;
            }
            else if (tagName == "MAX_ZWLOKA")
            {
                MAX_ZWLOKA = value;
            }
            else if (tagName == "MEDIALNY")
            {
                MEDIALNY = value;
            }
            else if (tagName == "METODA_KASOWA")
            {
                METODA_KASOWA = value;
            }
            else if (tagName == "METODA_KASOWA_SPR")
            {
                METODA_KASOWA_SPR = value;
            }
            else if (tagName == "NIEAKTYWNY")
            {
                NIEAKTYWNY = value;
            }
            else if (tagName == "NIE_NALICZAJ_ODSETEK")
            {
                NIE_NALICZAJ_ODSETEK = value;
            }
            else if (tagName == "NIE_PODLEGA_ROZLICZENIU")
            {
                NIE_PODLEGA_ROZLICZENIU = value;
            }
            else if (tagName == "ODBIORCY")
            {
                ODBIORCY = value;
            }
            else if (tagName == "OPIEKUN")
            {
                OPIEKUN = value;
            }
            else if (tagName == "OPIS")
            {
                OPIS = value;
            }
            else if (tagName == "PLATNIK_VAT")
            {
                PLATNIK_VAT = value;
            }
            else if (tagName == "POWIAZANY_UOV")
            {
                POWIAZANY_UOV = value;
            }
            else if (tagName == "PRZEDSTAWICIELE")
            {
                PRZEDSTAWICIELE = value;
            }
            else if (tagName == "RODZAJ")
            {
                RODZAJ = value;
            }
            else if (tagName == "ROLNIK")
            {
                ROLNIK = value;
            }
            else if (tagName == "TERMIN")
            {
                TERMIN = value;
            }
            else if (tagName == "UPUST")
            {
                UPUST = value;
            }
            else if (tagName == "WALUTA")
            {
                WALUTA = value;
            }
            else if (tagName == "ZEZWOLENIE")
            {
                ZEZWOLENIE = value;
            }
        }

        /// <summary>
        /// Copies the first address onto the existing contractor through CopyTo, which also resets
        /// its country and subject kinds. Any exception is caught and logged as name, code and
        /// message, so a failed update does not stop Save from returning the match.
        /// </summary>
        public void AktualizujKontrahenta(UstawieniaEnova ustEnova, Kontrahent kontrDoAktualizacji, Log importLog)
        {
            try
            {
                if (ADRESY.Count > 0)
                {
                    AdresXML adres = ADRESY[0];
                    CopyTo(kontrDoAktualizacji, kontrDoAktualizacji.Adres, adres);

                }
            }
            catch (Exception e)
            {
                importLog.WriteLine(kontrDoAktualizacji.Nazwa + "[" + kontrDoAktualizacji.Kod + "] - " + e.Message);
            }
        }


        /// <summary>
        /// A contractor without addresses is given an empty list and its fields an empty address.
        /// Returns the incidental contractor as is, returns an existing match after counting it as
        /// a duplicate, or adds a new row.
        /// </summary>
        public Row Save(UstawieniaEnova ustEnova, Session session, ImportOptimaImportStat stats, Log importLog)
        {
            CRMModule cm = CRMModule.GetInstance(session);
            if (ADRESY == null) ADRESY = new List<AdresXML>();
            var adres = ADRESY.Count > 0 ? ADRESY[0] : new AdresXML();
            // Same join as GetNazwaKontrahenta, but on the address chosen above, so an empty list
            // gives an empty name.
            string nazwa = string.Format("{0} {1} {2}", adres.NAZWA1, adres.NAZWA2, adres.NAZWA3).Trim();

            // ZnajdzKontrahenta returns null when the list is empty, so a contractor without
            // addresses always ends up as a new row. The call may also turn a null AKRONIM into an
            // empty string before the log line below uses it.
            Kontrahent k = ZnajdzKontrahenta(ustEnova, session, stats, this);
            // Reference comparison with the module's incidental contractor, which the lookup
            // returns when Tools.CzyMaBycIncydentalny accepts the name and NIP. That row is
            // neither updated nor counted.
            if (k == cm.Kontrahenci.Incydentalny)
            {
                GuidEnova = k.Guid;             
                return k;
            }
            else if (k != null)
            {
                // A match is only found when the list has an entry, so ADRESY[0] exists for the
                // log line.
                stats.DuplicatesP++;
                importLog.WriteLine("Duplikat => [{0}]: {1} NIP: {2}", AKRONIM, nazwa, ADRESY[0].NIP);
                GuidEnova = k.Guid;


                // With AktualizujKontrahentow off, the matched contractor is returned unchanged.
                if (ustEnova.AktualizujKontrahentow)
                {
                    AktualizujKontrahenta(ustEnova, k, importLog);
                }
                return k;
            }
            else
            {
                // k is added to the table before any field is set; CopyTo later reaches the
                // session through k.Session.
                k = new Kontrahent();
                cm.Kontrahenci.AddRow(k);

                // When FINALNY was not given it is derived and written back: no NIP gives "true"
                // and any NIP gives "false". So GetNIP "" leads to StatusPodmiotu.Finalny below.
                if (String.IsNullOrEmpty(FINALNY))
                {
                    if (String.IsNullOrEmpty(GetNIP))
                    {
                        FINALNY = "true";
                    }
                    else
                    {
                        FINALNY = "false";
                    }
                }
                // Any text that Tools.ParseToBool reads as true gives Finalny; anything else gives
                // PodmiotGospodarczy.
                if (Tools.ParseToBool(FINALNY))
                {
                    k.StatusPodmiotu = StatusPodmiotu.Finalny;
                }
                else
                {
                    k.StatusPodmiotu = StatusPodmiotu.PodmiotGospodarczy;
                }


                // CopyTo also sets the country and, from it, both subject kinds of the new row.
                if (ADRESY.Count > 0)
                {
                    AdresXML adr = ADRESY[0];
                    CopyTo(k, k.Adres, adr);
                }
                // DomyslnyEnova leaves Kod as the new row has it. Plik and PlikCiete both take the
                // first 20 characters of AKRONIM, so a 25-character AKRONIM keeps its first 20.
                // With an empty AKRONIM both leave Kod untouched.
                if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.DomyslnyEnova)
                {

                }
                else if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.Plik)
                {
                    if (!string.IsNullOrEmpty(AKRONIM))
                    {
                        k.Kod = Soneta.Core.Tools.Left(AKRONIM, 20);
                    }
                    else
                    {
                    }
                }
                else if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.PlikCiete)
                {
                    if (!string.IsNullOrEmpty(AKRONIM))
                    {
                        k.Kod = Soneta.Core.Tools.Left(AKRONIM, 20);
                    }
                    else
                    {
                    }
                }
                else if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.PlikNIP)
                {
                    // A missing NIP gives the code from the file, as under PlikCiete.
                    if (!string.IsNullOrEmpty(adres.NIP))
                    {
                        // NIP with spaces, dots and dashes removed and the country prefixed, so
                        // NIP "123-456" with NIP_KRAJ "pl" gives the code "PL123456".
                        k.Kod = FormatujNIP( adres.NIP,  adres.NIP_KRAJ, true) ;
                    }
                    else if (!string.IsNullOrEmpty(AKRONIM))
                    {
                        k.Kod = Soneta.Core.Tools.Left(AKRONIM, 20);
                    }
                }


                // EuVAT is set only for a non-empty NIP that does not contain "BRAK" in any letter
                // case; otherwise it is not touched.
                if (!String.IsNullOrEmpty(adres.NIP))
                {
                    if (!adres.NIP.ToUpper().Contains("BRAK"))
                    {
                        // By default EuVAT carries the country prefix. With StandardNIPKontrahenci
                        // set and NIP_KRAJ exactly "PL", the prefix is stripped instead, so "PL
                        // 526-00" gives "52600". The comparison is case-sensitive, so "pl" keeps
                        // the prefix.
                        string nipK = FormatujNIP(adres.NIP, adres.NIP_KRAJ, true);
                        if (ustEnova.StandardNIPKontrahenci)
                        {
                            if (adres.NIP_KRAJ == "PL")
                            {
                                nipK = FormatujNIP(adres.NIP, adres.NIP_KRAJ, false);
                            }
                        }
                        k.EuVAT = string.Format("{0}", nipK);
                    }
                }
                // Nazwa takes the joined name even when it is empty.
                k.Nazwa = nazwa;

                GuidEnova = k.Guid;
                // A new row increments stats.Pracownicy, while a match increments DuplicatesP
                // instead.
                stats.Pracownicy++;
                return k;
            }
        }

        /// <summary>
        /// Writes the XML address onto adres. Null text fields become empty strings, while ULICA,
        /// NR_DOMU and NR_LOKALU are written only when non-empty, so an update keeps the existing
        /// street and numbers. kontrahent is needed for the country step, which also changes its
        /// subject kinds.
        /// </summary>
        private void CopyTo(Kontrahent kontrahent, Adres adres, AdresXML adresik)
        {
            adres.Faks = adresik.FAX != null ? adresik.FAX: "";
            adres.Gmina = adresik.GMINA != null ? adresik.GMINA : "";
            adres.KodPocztowyS = adresik.KOD_POCZTOWY != null ? adresik.KOD_POCZTOWY : "";
            UzupelnijKrajKontrahenta(kontrahent, adresik.KRAJ);
            // Miejscowosc keeps at most the first 26 characters of MIASTO.
            adres.Miejscowosc = adresik.MIASTO != null ? Soneta.Core.Tools.Left(adresik.MIASTO, 26) : "";
            adres.Poczta = adresik.POCZTA != null ? adresik.POCZTA : "";
            adres.Powiat = adresik.POWIAT != null ? adresik.POWIAT : "";
            adres.Telefon = adresik.TELEFON1 != null ? adresik.TELEFON1 : "";
           
            if (!string.IsNullOrEmpty( adresik.ULICA))
            {
                adres.Ulica = adresik.ULICA;
            }

            // A house number of 10 or more characters is skipped, leaving the previous NrDomu in
            // place.
            if (!String.IsNullOrEmpty(adresik.NR_DOMU)) if (adresik.NR_DOMU.Length < 10) adres.NrDomu = adresik.NR_DOMU;
            if (!String.IsNullOrEmpty(adresik.NR_LOKALU)) adres.NrLokalu = adresik.NR_LOKALU;
            
            // A missing WOJEWODZTWO gives nieokreślone; otherwise Tools.ParseToWojewodztwa maps
            // the text.
            adres.Wojewodztwo = adresik.WOJEWODZTWO != null ? Tools.ParseToWojewodztwa(adresik.WOJEWODZTWO) : Wojewodztwa.nieokreślone;
        }

        /// <summary>
        /// Resolves KRAJ in the country table. An empty string first tries "Polska"; if that fails,
        /// or for any other text, it tries WgNazwa, then WgKodu2, then WgKodu3 with KRAJ. Returns
        /// null when none of them matches.
        /// </summary>
        private static KrajTbl GetKrajWgNazwa(Kontrahent kontrahent, string KRAJ)
        {
            KrajTbl k = null;
            if(KRAJ == "")
            {
                k = CoreModule.GetInstance(kontrahent.Session).KrajeTbl.WgNazwa["Polska"]; ;
            }
            if (k == null)
            {
                k = CoreModule.GetInstance(kontrahent.Session).KrajeTbl.WgNazwa[KRAJ];
            }
            if (k == null)
            {
                k = CoreModule.GetInstance(kontrahent.Session).KrajeTbl.WgKodu2[KRAJ];
            }
            if (k == null)
            {
                k = CoreModule.GetInstance(kontrahent.Session).KrajeTbl.WgKodu3[KRAJ];
            }
            return k;
        }
        /// <summary>
        /// Sets Kraj, KodKraju and the sales and purchase subject kinds from KRAJ, inside a
        /// transaction opened with Session.Logout(true) and committed at the end. A null KRAJ
        /// counts as empty, which resolves to Polska. When the table lookup fails,
        /// TranslateNazwaKraju rewrites the text and the lookup is retried once.
        /// </summary>
        public static void UzupelnijKrajKontrahenta(Kontrahent kontrahent, string KRAJ)
        {
            using (ITransaction tr = kontrahent.Session.Logout(true))
            {
                if (KRAJ == null)                         KRAJ = "";

                var k = GetKrajWgNazwa(kontrahent, KRAJ);
                if (k == null)
                {
                    // The translated text replaces KRAJ, so it is what lands in Kraj when the
                    // retry also fails.
                    KRAJ = TranslateNazwaKraju(kontrahent.Session, KRAJ);
                    k = GetKrajWgNazwa(kontrahent, KRAJ);
                }
                if (k != null)
                {
                    kontrahent.Adres.Kraj = k.Nazwa;
                    kontrahent.Adres.KodKraju = k.Kod2;
                }
                else
                {
                    // Without a match, the raw or translated text is stored as the country name,
                    // while KodKraju and both subject kinds keep their previous values.
                    kontrahent.Adres.Kraj = KRAJ != null ? KRAJ : "";
                }
                // CzyPolska is checked before UE. A Polish row gives Krajowy, any other UE row
                // gives NieokreślonyUE, and every other row gives Zagraniczny, for both sales and
                // purchase.
                if (k != null)
                {
                    if (k.CzyPolska)
                    {
                        kontrahent.RodzajPodmiotu = RodzajPodmiotu.Krajowy;
                        kontrahent.RodzajPodmiotuZakup = RodzajPodmiotu.Krajowy;
                    }
                    else if (k.UE)
                    {
                        kontrahent.RodzajPodmiotu = RodzajPodmiotu.NieokreślonyUE; ;
                        kontrahent.RodzajPodmiotuZakup = RodzajPodmiotu.NieokreślonyUE;
                    }
                    else
                    {
                        kontrahent.RodzajPodmiotu = RodzajPodmiotu.Zagraniczny;
                        kontrahent.RodzajPodmiotuZakup = RodzajPodmiotu.Zagraniczny;
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Maps free text to a country name found inside it. It first does a substring match on
        /// nine fixed names, then on each name in the country table, then on the English name
        /// listed in dict for that row's Kod2. Both sides are lowercased, so matching ignores case.
        /// If nothing matches, the original value comes back unchanged.
        /// </summary>
        private static string TranslateNazwaKraju(Session session, string value)
        {
            string val = value.ToLower();
              string[] nazwy = new string[]{ "Holandia", "Niemcy","Belgia","Wielka Brytania","Łotwa","Litwa", "Rumunia", "Słowenia" , "Słowacja" };
              Dictionary<string, string> dict = new Dictionary<string, string>()            {                            {"BE","Belgium" },                              {"DE","Germany" },                              {"GB","Great Britain" },                              {"RO","Romania" },                              {"LV","Latvia" },                              {"LT","Lithuania" },                              {"NL","Netherlands" },
                {"SK", "Slovakia" },
                                {"SI","Slovenia" },                            };
            // Because the fixed names are checked first, they win over any table name that also
            // occurs in the text. The fixed name itself is returned, and GetKrajWgNazwa then looks
            // it up by name.
            foreach (var row in nazwy)            {                if (val.Contains(row.ToLower())) return row;            }             var kraje = CoreModule.GetInstance(session).KrajeTbl;
            foreach (KrajTbl row in kraje)
            {
                if (val.Contains(row.Nazwa.ToLower())) return row.Nazwa;

                string val2 = ""; 
                // Only rows whose Kod2 is a key of dict get the English check. So "Germany GmbH"
                // returns the Nazwa of the row with Kod2 "DE", unless an earlier check has already
                // matched.
                bool exist = dict.TryGetValue(row.Kod2, out val2);
                if (exist)
                {
                    if (!string.IsNullOrEmpty(val2))
                    {
                        if (val.Contains(val2.ToLower())) return row.Nazwa;                        }
                }
            }
            return value;
        }
        /// <summary>
        /// Returns null when the contractor has no address. Otherwise, with MapowanieKontr false,
        /// IdentyfikacjaKontrahenta sets which of the NIP, code and name lookups run and in which
        /// order. Each later lookup runs only after the earlier ones gave null, so NipNazwaKod
        /// tries NIP, then name, then code. With MapowanieKontr true, only the feature lookup runs.
        /// Any other method value leaves null, so Save adds a new row.
        /// </summary>
        public static Kontrahent ZnajdzKontrahenta(UstawieniaEnova ustEnova, Session session, ImportOptimaImportStat stats, KontrahentXML kontrahentXml, bool MapowanieKontr = false)
        {
            // Writes back an empty string for a null AKRONIM, so later reads of AKRONIM get a
            // string rather than null.
            if (String.IsNullOrEmpty(kontrahentXml.AKRONIM))
            {
                kontrahentXml.AKRONIM = "";
            }
            CRMModule cm = CRMModule.GetInstance(session);
            Kontrahent k = null;
            string nazwa = "";
            if (kontrahentXml.ADRESY.Count > 0)
            {
               
                nazwa = kontrahentXml.GetNazwaKontrahenta;


                // The incidental check runs before any lookup and ignores both
                // IdentyfikacjaKontrahenta and MapowanieKontr.
                if (Tools.CzyMaBycIncydentalny(nazwa, kontrahentXml.GetNIP)) { 
                     return cm.Kontrahenci.Incydentalny;
                }


                    if (!MapowanieKontr)
                {
                    if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.Kod)
                    {
                        k = GetKontrahentbyKod(ustEnova, cm, kontrahentXml);
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.Nip)
                    {
                        k = GetKontrahentbyNIP(ustEnova,cm, kontrahentXml);
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.NipNazwa)
                    {
                        k = GetKontrahentbyNIP(ustEnova, cm, kontrahentXml);
                        if (k == null)
                        {
                            k = GetKontrahentbyNazwa(ustEnova, cm, kontrahentXml);
                        }
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.NipNazwaKod)
                    {
                        k = GetKontrahentbyNIP(ustEnova, cm, kontrahentXml);
                        if (k == null)
                        {
                            k = GetKontrahentbyNazwa(ustEnova, cm, kontrahentXml);
                        }
                        if (k == null)
                        {
                            k = GetKontrahentbyKod(ustEnova, cm, kontrahentXml);
                        }
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.NipKodNazwa)
                    {
                        k = GetKontrahentbyNIP(ustEnova, cm, kontrahentXml);
                        if (k == null)
                        {
                            k = GetKontrahentbyKod(ustEnova, cm, kontrahentXml);
                        }
                        if (k == null)
                        {
                            k = GetKontrahentbyNazwa(ustEnova, cm, kontrahentXml);
                        }
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.KodNipNazwa)
                    {
                        k = GetKontrahentbyKod(ustEnova, cm, kontrahentXml);
                        if (k == null)
                        {
                            k = GetKontrahentbyNIP(ustEnova, cm, kontrahentXml);
                        }
                        if (k == null)
                        {
                            k = GetKontrahentbyNazwa(ustEnova, cm, kontrahentXml);
                        }
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.KodNip)
                    {
                        k = GetKontrahentbyKod(ustEnova, cm, kontrahentXml);
                        if (k == null)
                        {
                            k = GetKontrahentbyNIP(ustEnova, cm, kontrahentXml);
                        }
                    }
                    else if (ustEnova.IdentyfikacjaKontrahenta == MetodyIdentyfikacjiKontrahent.NipKod)
                    {
                        k = GetKontrahentbyNIP(ustEnova, cm, kontrahentXml);
                        if (k == null)
                        {
                            k = GetKontrahentbyKod(ustEnova, cm, kontrahentXml);
                        }
                    }
                }
                else
                {
                    k = GetKontrahentbyFeautres(ustEnova, cm, kontrahentXml);
                }
            }

            return k;
        }

        /// <summary>
        /// Removes spaces and dots, and unless kreski is set also hyphens and en dashes. It then
        /// adds or strips the upper-cased country prefix according to KodKraju. So "12-34" with
        /// "pl" and KodKraju true gives "PL1234" when kreski is false and "PL12-34" when it is
        /// true.
        /// </summary>
        public static String FormatujNIP(String NIP, String  NIPKRAJ, bool KodKraju , bool kreski = false)
        {
            string nipW = (NIP ?? "").Replace(" ", "").Replace(".", "");
            if (!kreski)
            {
                nipW = nipW.Replace("-", "").Replace("–","");
            }
            // The country is applied only when both the country and the cleaned number are
            // non-empty. Otherwise only the cleaned number is returned. A null NIP counts as empty.
            if (!string.IsNullOrEmpty(NIPKRAJ) && !String.IsNullOrEmpty(nipW))
            {
                NIPKRAJ = NIPKRAJ.ToUpper();

                if (KodKraju)
                {
                    // The prefix test and the concatenation use the cleaned number, so NIP "12 34"
                    // with country "de" gives "DE1234".
                    if (!nipW.StartsWith(NIPKRAJ))
                    {
                        nipW = NIPKRAJ + nipW;
                    }
                }
                else
                {
                    // This also uses the cleaned number, so "PL 123" with country "PL" gives "123".
                    if (nipW.StartsWith(NIPKRAJ))
                    {
                        var n = NIPKRAJ.Replace(" ", "").Length;
                        nipW = nipW.Substring(n);
                    }
                }
            }
            return nipW;
        }

        /// <summary>
        /// Returns null for an empty NIP or one containing "BRAK" in any case. Otherwise it tries
        /// several spellings of the number in a fixed order, each first in WgNIP and then in
        /// WgEuVAT, and stops at the first match.
        /// </summary>
        static Kontrahent GetKontrahentbyNIP(UstawieniaEnova ustEnova, CRMModule cm, KontrahentXML KS)
        {
            Kontrahent k = null;
            if (string.IsNullOrEmpty(KS.ADRESY[0].NIP) || KS.ADRESY[0].NIP.ToUpper().Contains("BRAK")) return k;
            else
            {
                if (string.IsNullOrEmpty(KS.ADRESY[0].NIP_KRAJ))
                {
                    KS.ADRESY[0].NIP_KRAJ = "";
                }

                // For NIP "PL 12-3" with NIP_KRAJ "PL", the keys tried are "PL 12-3", "PLPL 12-3",
                // "123", "12-3", "PL12-3" and then "PL123".
                string nipBezKraju = FormatujNIP(KS.ADRESY[0].NIP, KS.ADRESY[0].NIP_KRAJ, false);
                string nipBezKrajuK = FormatujNIP(KS.ADRESY[0].NIP, KS.ADRESY[0].NIP_KRAJ, false, true);
                string nipKrajK = FormatujNIP(KS.ADRESY[0].NIP, KS.ADRESY[0].NIP_KRAJ, true);
                string nipKrajKtest = FormatujNIP(KS.ADRESY[0].NIP, KS.ADRESY[0].NIP_KRAJ, true, true);

                // Each index lookup goes through GetKontrahentSubTable, so the blocked-row and
                // Zamiennik settings apply to every spelling.
                k = GetKontrahentSubTable(ustEnova,  cm.Kontrahenci.WgNIP[KS.ADRESY[0].NIP]);
                if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgEuVAT[KS.ADRESY[0].NIP_KRAJ + KS.ADRESY[0].NIP]);

                if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgNIP[nipBezKraju]);
                if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgEuVAT[nipBezKraju]);


                if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgNIP[nipBezKrajuK]);
                if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgEuVAT[nipBezKrajuK]);

                if (!string.IsNullOrEmpty(nipKrajKtest))
                {
                    if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgNIP[nipKrajKtest]);
                    if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgEuVAT[nipKrajKtest]);
                }
                if (!String.IsNullOrEmpty(nipKrajK))
                {
                    if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgNIP[nipKrajK]);
                    if (k == null) k = GetKontrahentSubTable(ustEnova, cm.Kontrahenci.WgEuVAT[nipKrajK]);
                }

                // A match on the incidental contractor is discarded. So is any match when the
                // cleaned NIP is empty, for example a NIP made only of spaces and dots.
                if( k == cm.Kontrahenci.Incydentalny || String.IsNullOrEmpty(nipKrajK))
                {
                    return null;
                }
                else
                    return k;
            }
        }
       
        /// <summary>
        /// Returns the first row in the subtable, skipping blocked rows only when
        /// ZablokowaniKontrahenci is set. If nothing is found and PowiazaniKontrahenci is set, it
        /// takes the first blocked row that has a Zamiennik, and returns that Zamiennik.
        /// </summary>
        private static Kontrahent GetKontrahentSubTable(UstawieniaEnova ustEnova, SubTable stKontrahenci)
        {
            Kontrahent kontrahent = null;
            foreach (Kontrahent KS in stKontrahenci)
            {
                if (ustEnova.ZablokowaniKontrahenci)
                {
                    if (KS.Blokada)
                    {
                        continue;
                    }
                }
                kontrahent = KS;
                break;
            }
           
            // The second pass runs only when the first found nothing, for example when every row
            // was blocked and skipped. The Zamiennik it returns is not checked for Blokada itself.
            if (kontrahent == null && ustEnova.PowiazaniKontrahenci)
            {
                foreach (Kontrahent KS in stKontrahenci)
                {
                    if (KS.Blokada == true)
                    {
                        Kontrahent kontrZam = GetKontrahentZamiennik(KS);
                        if (kontrZam != null)
                        {
                            kontrahent = kontrZam;
                            break;
                        }
                    }
                }
            }
            return kontrahent;
        }

        /// <summary>
        /// Gives the Zamiennik of kontr, or null when kontr or its Zamiennik is null.
        /// </summary>
        private static Kontrahent GetKontrahentZamiennik(Kontrahent kontr)
        {
            if (kontr == null)
                return null;
            else if (kontr.Zamiennik != null)
                return kontr.Zamiennik;
            else
                return null;
        }
        /// <summary>
        /// Exact lookup in WgNazwy, with the joined name from GetNazwaKontrahenta as key and its
        /// inner spaces kept as they are. Returns the first row, skipping blocked ones only under
        /// ZablokowaniKontrahenci. Unlike GetKontrahentSubTable, it has no Zamiennik fallback.
        /// </summary>
        private static Kontrahent GetKontrahentbyNazwa(UstawieniaEnova ustEnova, CRMModule crm, KontrahentXML KS)
        {
            string nazwa = KS.GetNazwaKontrahenta;

            SubTable stKontrahenci = crm.Kontrahenci.WgNazwy[nazwa];
            foreach (Kontrahent k in stKontrahenci)
            {
                if (ustEnova.ZablokowaniKontrahenci)
                {
                    if (k.Blokada)
                    {
                        continue;
                    }
                }
                return k;
            }
            return null;
        }

        /// <summary>
        /// Looks up WgKodu with the key Save writes under the same code rule. Plik and PlikCiete
        /// use the first 20 characters of AKRONIM. PlikNIP uses the prefixed NIP, or the cut
        /// AKRONIM when there is no NIP. Under DomyslnyEnova or any other rule it returns null, so
        /// the code step never matches.
        /// </summary>
        private static Kontrahent GetKontrahentbyKod(UstawieniaEnova ustEnova, CRMModule cm, KontrahentXML KS)
        {
            string kod = Soneta.Core.Tools.Left(KS.AKRONIM, 20);
            Kontrahent k = null;
            if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.Plik)
            {
                if (k == null)
                {
                    if (!string.IsNullOrEmpty(KS.AKRONIM))
                    {
                        // Save stores the first 20 characters of AKRONIM, so the lookup uses them too.
                        k = cm.Kontrahenci.WgKodu[kod];
                    }
                }
            }
            else if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.PlikNIP)
            {
                if (k == null)
                {
                    if (!string.IsNullOrEmpty(KS.ADRESY[0].NIP))
                    {
                        k = cm.Kontrahenci.WgKodu[KontrahentXML.FormatujNIP(KS.ADRESY[0].NIP, KS.ADRESY[0].NIP_KRAJ, true)];
                    }
                    else if (!string.IsNullOrEmpty(kod))
                    {
                        k = cm.Kontrahenci.WgKodu[kod];
                    }
                }
            }
            else if (ustEnova.TworzeniaKoduKontrahenta == MetodaTworzeniaKoduKontrahenta.PlikCiete)
            {
                if (k == null)
                {
                    if (!string.IsNullOrEmpty(kod))
                    {
                        k = cm.Kontrahenci.WgKodu[kod];
                    }
                }
            }
            return k;
        }

        /// <summary>
        /// Used when MapowanieKontr is set. Finds the first contractor whose feature named by
        /// CechaMapowanieKontrahentow equals the NIP of the first address, and failing that one
        /// whose feature equals the joined name. Blokada and Zamiennik settings are not applied
        /// here.
        /// </summary>
        private static Kontrahent GetKontrahentbyFeautres(UstawieniaEnova ustEnova, CRMModule cm, KontrahentXML KS)
        {
            Kontrahent k = null;
            View v = cm.Kontrahenci.CreateView();
            // The NIP is compared as it stands, without FormatujNIP, so "PL 123" only matches a
            // feature holding exactly that text.
            v.Condition = new FieldCondition.Equal("Features." + ustEnova.CechaMapowanieKontrahentow, KS.ADRESY[0].NIP);
            k = v.OfType<Kontrahent>().FirstOrDefault();
            if (k == null)
            {
                string nazwa = KS.GetNazwaKontrahenta;
                v = cm.Kontrahenci.CreateView();
                v.Condition = new FieldCondition.Equal("Features." + ustEnova.CechaMapowanieKontrahentow, nazwa);
                k = v.OfType<Kontrahent>().FirstOrDefault();
            }
            return k;
        }
    }
}
