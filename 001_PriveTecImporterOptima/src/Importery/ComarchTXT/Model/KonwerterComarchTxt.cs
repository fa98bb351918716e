/*
 * Maps parsed Comarch records onto the Optima import model: contractors, sales VAT register
 * entries and purchase VAT register entries. Each method walks the list once and copies fields
 * mostly as text. The register methods pick records by GRUPA, while contractors are taken from
 * every record. Dates are converted by ParseToDateTimeOptima with the yy/MM/dd pattern, and tax
 * rows are read by column position through GetComarchProperty. The two register methods share one
 * mapping and differ only in the register names, the purchase date field and the payment
 * direction.
 */
using PriveTec.ImporterOptima.Importery.ComarchTXT.Model;
using PriveTec.ImporterOptima.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriveTec.ImporterOptima.Importery.ComarchTXT.Model
{
    public class KonwerterComarchTxt
    {
        /// <summary>
        /// Builds one contractor per distinct K_NAZWA1. The duplicate check compares against
        /// NAZWA_SKROCONA, which is never set here, so the match depends on how KontrahentXML fills
        /// that value. The address's last word is the house number and the words before it the
        /// street, less a first word such as "ul." when there are three or more.
        /// </summary>
        public List<KontrahentXML> KonwertujKontrahent(List<ComarchModel> comarchList)
        {
            // A record whose name already matched is skipped, so the first record with a given
            // name supplies that contractor's data.
            var returnList = new List<KontrahentXML>();
            foreach (ComarchModel comarch in comarchList) 
            {
                if (returnList.Where(k => k.NAZWA_SKROCONA == comarch.K_NAZWA1).FirstOrDefault() == null)
                {
                    KontrahentXML kontrahent = new KontrahentXML()
                    {
                        ID_ZRODLA = comarch.KON,
                        AKRONIM = comarch.KON,
                        ADRESY = new List<AdresXML>()
                    };
                    // Example: "ul. Polna 5" gives street Polna and number 5, "Polna 5" gives
                    // Polna and 5, and "Polna" gives Polna with no number. Any three words are cut
                    // the same way whether or not the first is a prefix, so "Nowa Wola 7" gives
                    // street Wola.
                    var adres = comarch.K_ADRES1.Split(' ');
                    // Each contractor gets one current address. Its name joins K_NAZWA1 and
                    // K_NAZWA2 with a space, so an empty K_NAZWA2 leaves a trailing space, and the
                    // city is also used as POCZTA.
                    kontrahent.ADRESY.Add(new AdresXML()
                    {
                        STATUS = "aktualny",
                        NAZWA1 = comarch.K_NAZWA1 + " " + comarch.K_NAZWA2,
                        ULICA = string.Join(" ", adres.Skip(adres.Length > 2 ? 1 : 0).SkipLast(adres.Length > 1 ? 1 : 0)),
                        NR_DOMU = adres.Length > 1 ? adres.Last() : null,
                        MIASTO = comarch.K_MIASTO,
                        KOD_POCZTOWY = comarch.K_KODP,
                        POCZTA = comarch.K_MIASTO,
                        NIP = comarch.NIP
                    });
                    returnList.Add(kontrahent);
                }
            }            

            return returnList;
        }

        /// <summary>
        /// Makes one sales register entry per record whose GRUPA is exactly "SPRZEDAŻ", with the
        /// Polish letter and case-sensitive. K_ADRES1 is split as for the contractor: the last word
        /// is the house number, and a first word such as "ul." is dropped from the street.
        /// </summary>
        public List<RejestrSprzedazyVatXML> KonwertujDoRejestrSprzedazy(List<ComarchModel> comarchList)
        {
            var returnList = new List<RejestrSprzedazyVatXML>();

            foreach (ComarchModel comarch in comarchList.Where(c => c.GRUPA == "SPRZEDAŻ")) 
            {
                // K_ADRES1 is null when a line has fewer than 16 fields, and Split then throws;
                // KON.Length below likewise needs at least 13 fields.
                var adres = comarch.K_ADRES1.Split(' ');
                // The issue date and the sale date both come from DATA_TR. These dates use the
                // default ToString, while the payment date below is written as yyyy-MM-dd.
                // KOREKTA_NUMER is set only when KOREKTA is "1", and TYP_PODMIOTU stays null when
                // KON is empty.
                RejestrSprzedazyVatXML sprzedaz = new RejestrSprzedazyVatXML()
                {
                    MODUL = "Rejestr Vat",
                    TYP = "Modul Sprzedazy",
                    REJESTR = "SPRZEDAZ",

                    DATA_WYSTAWIENIA = comarch.DATA_TR.ParseToDateTimeOptima("yy/MM/dd").ToString(),

                    DATA_SPRZEDAZY = comarch.DATA_TR.ParseToDateTimeOptima("yy/MM/dd").ToString(),
                    TERMIN = comarch.TERMIN.ParseToDateTimeOptima("yy/MM/dd").ToString(),
                    NUMER = comarch.DOKUMENT,
                    KOREKTA = comarch.KOREKTA == "1" ? "Tak" : "Nie",
                    KOREKTA_NUMER = comarch.KOREKTA == "1" ? comarch.KOREKTA_DO : null,
                    FISKALNA = comarch.KASA == "1" ? "Tak" : "Nie",
                    TYP_PODMIOTU = comarch.KON.Length > 0 ? "kontrahent" : null,
                    PODMIOT = comarch.KON,
                    NAZWA1 = comarch.K_NAZWA1 + " " + comarch.K_NAZWA2,
                    ULICA = string.Join(" ", adres.Skip(adres.Length > 2 ? 1 : 0).SkipLast(adres.Length > 1 ? 1 : 0)),
                    NR_DOMU = adres.Length > 1 ? adres.Last() : null,
                    MIASTO = comarch.K_MIASTO,
                    KOD_POCZTOWY = comarch.K_KODP,
                    POCZTA = comarch.K_MIASTO,
                    NIP = comarch.NIP,
                    OPIS = comarch.OPIS,
                    FORMA_PLATNOSCI = comarch.PLATNOSC,
                    POZYCJE = new List<PozycjeXML>(),
                    PLATNOSCI = new List<PlatnosciXML>()
                };

                #region Lista produktów sprzedaży
                // i takes the values 61, 65, … 121, so the loop reads the flag, rate, net and VAT
                // of groups 1 to 16 (positions 61 to 124), and groups 17 and 18 are not read. All
                // 16 rows are added even when their columns are empty.
                for(int i = 61; i <= 122; i = i+4)
                {
                    var statusvat = comarch.GetComarchProperty(i);
                    var vat = comarch.GetComarchProperty(i+1);
                    var netto = comarch.GetComarchProperty(i+2);
                    var kwota = comarch.GetComarchProperty(i+3);

                    // The status follows the flag: "1" gives zwolniona, "2" gives opodatkowana and
                    // "4" gives nie podlega. Flag "0" decides by the rate, so rate "0" gives
                    // zwolniona and "23" gives opodatkowana. Any other flag, including an empty
                    // one, leaves STATUS_VAT null.
                    PozycjeXML pozycja = new PozycjeXML()
                    {
                        STAWKA_VAT = vat,
                        NETTO = netto,
                        NETTO_SYS = netto,

                        VAT = kwota,
                        VAT_SYS = kwota,
                        STATUS_VAT = statusvat == "1" ? "zwolniona" : statusvat == "2" ? "opodatkowana" : statusvat == "4" ? "nie podlega" : statusvat == "0" ? (vat == "0" ? "zwolniona" : "opodatkowana") : null 
                    };

                    sprzedaz.POZYCJE.Add(pozycja);
                }
                #endregion

                // A single payment for the full BRUTTO amount, due on TERMIN read as yy/MM/dd.
                sprzedaz.PLATNOSCI.Add(new PlatnosciXML() 
                { 
                    TERMIN_PLAT = comarch.TERMIN.ParseToDateTimeOptima("yy/MM/dd").ToString("yyyy-MM-dd"),
                    FORMA_PLATNOSCI_PLAT = comarch.PLATNOSC,
                    KWOTA_PLAT = comarch.BRUTTO,
                    KWOTA_PLN_PLAT = comarch.BRUTTO,
                    KIERUNEK = "przychód"
                });

                returnList.Add(sprzedaz);
            }

            // The list is empty when no record has GRUPA SPRZEDAŻ; records of other groups are
            // left out without any report.
            return returnList;
        }

        /// <summary>
        /// Same mapping as the sales register but for GRUPA "ZAKUP", into the purchase register,
        /// and the payment direction is rozchód.
        /// </summary>
        public List<RejestrZakupuVatXML> KonwertujDoRejestrZakupu(List<ComarchModel> comarchList)
        {
            var returnList = new List<RejestrZakupuVatXML>();

            foreach (ComarchModel comarch in comarchList.Where(c => c.GRUPA == "ZAKUP"))
            {
                var adres = comarch.K_ADRES1.Split(' ');
                // DATA_ZAKUPU takes DATA_TR, just as DATA_SPRZEDAZY does for sales.
                RejestrZakupuVatXML zakup = new RejestrZakupuVatXML()
                {
                    MODUL = "Rejestr Vat",
                    TYP = "Modul Zakupu",
                    REJESTR = "ZAKUP",

                    DATA_WYSTAWIENIA = comarch.DATA_TR.ParseToDateTimeOptima("yy/MM/dd").ToString(),

                    DATA_ZAKUPU = comarch.DATA_TR.ParseToDateTimeOptima("yy/MM/dd").ToString(),
                    TERMIN = comarch.TERMIN.ParseToDateTimeOptima("yy/MM/dd").ToString(),
                    NUMER = comarch.DOKUMENT,
                    KOREKTA = comarch.KOREKTA == "1" ? "Tak" : "Nie",
                    KOREKTA_NUMER = comarch.KOREKTA == "1" ? comarch.KOREKTA_DO : null,
                    FISKALNA = comarch.KASA == "1" ? "Tak" : "Nie",
                    TYP_PODMIOTU = comarch.KON.Length > 0 ? "kontrahent" : null,
                    PODMIOT = comarch.KON,
                    NAZWA1 = comarch.K_NAZWA1 + " " + comarch.K_NAZWA2,
                    ULICA = string.Join(" ", adres.Skip(adres.Length > 2 ? 1 : 0).SkipLast(adres.Length > 1 ? 1 : 0)),
                    NR_DOMU = adres.Length > 1 ? adres.Last() : null,
                    MIASTO = comarch.K_MIASTO,
                    KOD_POCZTOWY = comarch.K_KODP,
                    POCZTA = comarch.K_MIASTO,
                    NIP = comarch.NIP,
                    OPIS = comarch.OPIS,
                    FORMA_PLATNOSCI = comarch.PLATNOSC,
                    POZYCJE = new List<PozycjeXML>(),
                    PLATNOSCI = new List<PlatnosciXML>()
                };

                #region Lista produktów sprzedaży
                // Reads the same 16 groups at positions 61 to 124 as the sales loop does.
                for (int i = 61; i <= 122; i = i + 4)
                {
                    var statusvat = comarch.GetComarchProperty(i);
                    var vat = comarch.GetComarchProperty(i + 1);
                    var netto = comarch.GetComarchProperty(i + 2);
                    var kwota = comarch.GetComarchProperty(i + 3);

                    PozycjeXML pozycja = new PozycjeXML()
                    {
                        STAWKA_VAT = vat,
                        NETTO = netto,
                        NETTO_SYS = netto,

                        VAT = kwota,
                        VAT_SYS = kwota,
                        STATUS_VAT = statusvat == "1" ? "zwolniona" : statusvat == "2" ? "opodatkowana" : statusvat == "4" ? "nie podlega" : statusvat == "0" ? (vat == "0" ? "zwolniona" : "opodatkowana") : null
                    };

                    zakup.POZYCJE.Add(pozycja);
                }
                #endregion

                // As for sales, this is one payment for the full BRUTTO; only the direction
                // differs.
                zakup.PLATNOSCI.Add(new PlatnosciXML()
                {
                    TERMIN_PLAT = comarch.TERMIN.ParseToDateTimeOptima("yy/MM/dd").ToString("yyyy-MM-dd"),
                    FORMA_PLATNOSCI_PLAT = comarch.PLATNOSC,
                    KWOTA_PLAT = comarch.BRUTTO,
                    KWOTA_PLN_PLAT = comarch.BRUTTO,
                    KIERUNEK = "rozchód"
                });

                returnList.Add(zakup);
            }

            // The list is empty when no record has GRUPA exactly "ZAKUP".
            return returnList;
        }
    }
}
