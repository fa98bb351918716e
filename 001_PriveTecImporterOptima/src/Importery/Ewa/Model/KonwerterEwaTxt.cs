/*
 * Turns parsed EwaModel records into the XML models used by the Optima import: contractors, plus
 * one sales or purchase VAT register entry per record, chosen by its Rodzaj. Each register entry
 * reads rate groups by property index as colon-separated code, net and VAT strings. It keeps the
 * groups that are not zero, falls back to a single placeholder line when none remain, and adds one
 * transfer payment for the gross total. The three methods share no state and can be called in any
 * order.
 */
using PriveTec.ImporterOptima.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriveTec.ImporterOptima.Importery.Ewa.Model
{
    public class KonwerterEwaTxt
    {
        /// <summary>
        /// Both ID_ZRODLA and AKRONIM come from KodKontrahenta, and each contractor gets one
        /// current address built from the record that first produced it.
        /// </summary>
        public List<KontrahentXML> KonwertujKontrahent(List<EwaModel> ewaList)
        {
            List<KontrahentXML> listIO = new List<KontrahentXML>();

            foreach (var ewa in ewaList)
            {
                // A record is skipped when a contractor already in the list has NAZWA_SKROCONA
                // equal to its Kontrahent. The comparison is exact and case-sensitive, and the
                // list is searched linearly for every record.
                if (listIO.Where(k => k.NAZWA_SKROCONA == ewa.Kontrahent).FirstOrDefault() == null)
                {
                    KontrahentXML xml = new KontrahentXML
                    {
                        ID_ZRODLA = ewa.KodKontrahenta,
                        AKRONIM = ewa.KodKontrahenta,
                        ADRESY = new List<AdresXML>(),
                    };

                    // The street field is split on single spaces; the last word is the house number
                    // and the words before it the street. A single word is the street alone.
                    var ulica = ewa.AdresUlica.Split(' ');
                    // Example: "ul. Polna 12A" gives ULICA "ul. Polna" and NR_DOMU "12A". A double
                    // space leaves an empty word, so "Polna  12" gives ULICA "Polna " with a
                    // trailing space.
                    xml.ADRESY.Add(new AdresXML
                    {
                        STATUS = "aktualny",
                        NAZWA1 = ewa.Kontrahent,
                        ULICA = string.Join(" ", ulica.SkipLast(ulica.Length > 1 ? 1 : 0)),
                        NR_DOMU = ulica.Length > 1 ? ulica.Last() : null,
                        MIASTO = ewa.AdresMiasto,
                        KOD_POCZTOWY = ewa.AdresKodPocztowy,
                        POCZTA = ewa.AdresMiasto,
                        NIP = ewa.Nip
                    });

                    listIO.Add(xml);
                }
            }

            return listIO;
        }
        /// <summary>
        /// Only records whose Rodzaj is exactly "Sprzedaż" are converted; every other record is
        /// ignored here.
        /// </summary>
        public List<RejestrSprzedazyVatXML> KonwertujDoRejestrSprzedazy(List<EwaModel> ewaList)
        {
            List<RejestrSprzedazyVatXML> rejSprzedazyVat = new List<RejestrSprzedazyVatXML>();

            // A code in listaNp becomes rate "0" with status "nie podlega", and a code in listaZw
            // gets status "zwolniona". Otherwise the percent sign is stripped: "23%" gives "23"
            // with "opodatkowana", "0%P" gives "0P" with "zwolniona", and an empty code gives an
            // empty rate with a null status.
            var listaNp = new string[] { "np", "0np", "npU" };
            var listaZw = new string[] { "zw", "0%P" };

            foreach (var ewa in ewaList.Where(c => c.Rodzaj == "Sprzedaż"))
            {
                var ulica = ewa.AdresUlica.Split(' ');

                // The issue and sale dates are both taken from DataWystawienia in dd-MM-yyyy form
                // and written with the default DateTime.ToString, so their text follows the
                // current culture. TYP_PODMIOTU is "kontrahent" only when the name is not empty.
                RejestrSprzedazyVatXML sprzedazyVat = new RejestrSprzedazyVatXML
                {
                    MODUL = "Rejestr Vat",
                    TYP = "Modul Sprzedazy",
                    REJESTR = "SPRZEDAZ",
                    DATA_WYSTAWIENIA = Tools.ParseToDateTimeOptima(ewa.DataWystawienia, "dd-MM-yyyy").ToString(),
                    DATA_SPRZEDAZY = Tools.ParseToDateTimeOptima(ewa.DataWystawienia, "dd-MM-yyyy").ToString(),
                    TERMIN = Tools.ParseToDateTimeOptima(ewa.TerminZaplaty, "dd-MM-yyyy").ToString(),
                    NUMER = ewa.NrFaktury,
                    KOREKTA = "Nie",
                    KOREKTA_NUMER = null,
                    FISKALNA = "Nie",
                    TYP_PODMIOTU = ewa.Kontrahent.Length > 0 ? "kontrahent" : null,
                    PODMIOT = ewa.KodKontrahenta,
                    NAZWA1 = ewa.Kontrahent,
                    ULICA = string.Join(" ", ulica.SkipLast(ulica.Length > 1 ? 1 : 0)),
                    NR_DOMU = ulica.Length > 1 ? ulica.Last() : null,
                    MIASTO = ewa.AdresMiasto,
                    KOD_POCZTOWY = ewa.AdresKodPocztowy,
                    POCZTA = ewa.AdresMiasto,
                    NIP = ewa.Nip,
                    OPIS = "",
                    FORMA_PLATNOSCI = "przelew",
                    POZYCJE = new List<PozycjeXML>(),
                    PLATNOSCI = new List<PlatnosciXML>()
                };

                // Reads property indices 17 through 30, which is fourteen rate groups. Every
                // string read must have at least three colon-separated parts, or the indexing
                // below throws IndexOutOfRangeException.
                for (int i = 17; i <= 30; i++)
                {
                    var stawkaString = ewa.GetEwaProperty(i);
                    var stawkaAr = stawkaString.Split(':');
                    var stawkaKod = stawkaAr[0];
                    var netto = stawkaAr[1];
                    var vat = stawkaAr[2];

                    // A rate line is kept when its net or VAT is not zero, so an all-zero group
                    // gives none. The dot is turned into a comma, so the parse expects a culture
                    // whose decimal separator is a comma.
                    if (decimal.Parse(netto.Replace('.', ',')) != 0 || decimal.Parse(vat.Replace('.', ',')) != 0)
                    {
                        // NETTO and VAT keep the source text unchanged, dot included; only the
                        // zero test and the totals parse it.
                        PozycjeXML pozycja = new PozycjeXML
                        {
                            STAWKA_VAT = listaNp.Contains(stawkaKod) ? "0" : stawkaKod.Replace("%", string.Empty),
                            NETTO = netto,
                            NETTO_SYS = netto,
                            VAT = vat,
                            VAT_SYS = vat,
                            STATUS_VAT = listaZw.Contains(stawkaKod) ? "zwolniona" : listaNp.Contains(stawkaKod) ? "nie podlega" : stawkaKod.Length > 0 ? "opodatkowana" : null,
                        };

                        sprzedazyVat.POZYCJE.Add(pozycja);
                    }
                }

                // The placeholder line gives every entry at least one item. With net 1.00 and VAT
                // 0.0, the payment for such an entry totals 1.00.
                if (sprzedazyVat.POZYCJE.Count == 0)
                {
                    PozycjeXML pozycja = new PozycjeXML()
                    {
                        STAWKA_VAT = "0",
                        NETTO = "1.00",
                        NETTO_SYS = "1.00",
                        VAT = "0.0",
                        VAT_SYS = "0.0",
                        STATUS_VAT = "nie podlega"
                    };
                    sprzedazyVat.POZYCJE.Add(pozycja);
                }


                // The payment is the gross sum of all line items.
                decimal vatPlatnosci = sprzedazyVat.POZYCJE.Sum(p => decimal.Parse(p.VAT.Replace('.', ',')));
                // Example: lines with "100.00"/"23.00" and "50.00"/"4.00" sum to 150.00 net and
                // 27.00 VAT, giving 177.00. decimal.ToString uses the current culture, so a comma
                // culture prints "177,00".
                decimal nettoPlatnosci = sprzedazyVat.POZYCJE.Sum(p => decimal.Parse(p.NETTO.Replace('.', ',')));

                // The payment date uses the fixed yyyy-MM-dd pattern, unlike the document dates,
                // and KIERUNEK "przychód" marks incoming money for sales.
                sprzedazyVat.PLATNOSCI.Add(new PlatnosciXML
                {
                    TERMIN_PLAT = Tools.ParseToDateTimeOptima(ewa.TerminZaplaty, "dd-MM-yyyy").ToString("yyyy-MM-dd"),
                    FORMA_PLATNOSCI_PLAT = "przelew",
                    KWOTA_PLAT = (nettoPlatnosci + vatPlatnosci).ToString(),
                    KWOTA_PLN_PLAT = (nettoPlatnosci + vatPlatnosci).ToString(),
                    KIERUNEK = "przychód"
                });

                rejSprzedazyVat.Add(sprzedazyVat);
            }

            return rejSprzedazyVat;
        }
        /// <summary>
        /// Mirrors the sales conversion for records whose Rodzaj is exactly "Zakup". DATA_ZAKUPU
        /// takes the issue date, and the payment direction is "rozchód".
        /// </summary>
        public List<RejestrZakupuVatXML> KonwertujDoRejestrZakupu(List<EwaModel> ewaModel)
        {
            List<RejestrZakupuVatXML> rejZakupuVat = new List<RejestrZakupuVatXML>();

            var listaNp = new string[] { "np", "0np", "npU" };
            var listaZw = new string[] { "zw", "0%P" };

            foreach (var ewa in ewaModel.Where(c => c.Rodzaj == "Zakup"))
            {
                var ulica = ewa.AdresUlica.Split(' ');

                RejestrZakupuVatXML zakupuVat = new RejestrZakupuVatXML
                {
                    MODUL = "Rejestr Vat",
                    TYP = "Modul Zakupu",
                    REJESTR = "ZAKUP",
                    DATA_WYSTAWIENIA = Tools.ParseToDateTimeOptima(ewa.DataWystawienia, "dd-MM-yyyy").ToString(),
                    DATA_ZAKUPU = Tools.ParseToDateTimeOptima(ewa.DataWystawienia, "dd-MM-yyyy").ToString(),
                    TERMIN = Tools.ParseToDateTimeOptima(ewa.TerminZaplaty, "dd-MM-yyyy").ToString(),
                    NUMER = ewa.NrFaktury,
                    KOREKTA = "Nie",
                    KOREKTA_NUMER = null,
                    FISKALNA = "Nie",
                    TYP_PODMIOTU = ewa.Kontrahent.Length > 0 ? "kontrahent" : null,
                    PODMIOT = ewa.KodKontrahenta,
                    NAZWA1 = ewa.Kontrahent,
                    ULICA = string.Join(" ", ulica.SkipLast(ulica.Length > 1 ? 1 : 0)),
                    NR_DOMU = ulica.Length > 1 ? ulica.Last() : null,
                    MIASTO = ewa.AdresMiasto,
                    KOD_POCZTOWY = ewa.AdresKodPocztowy,
                    POCZTA = ewa.AdresMiasto,
                    NIP = ewa.Nip,
                    OPIS = "",
                    FORMA_PLATNOSCI = "przelew",
                    POZYCJE = new List<PozycjeXML>(),
                    PLATNOSCI = new List<PlatnosciXML>()
                };

                // Reads property indices 17 through 31, which is fifteen groups, one more than the
                // sales loop. The same three-part rule and zero test apply.
                for (int i = 17; i <= 31; i++)
                {
                    var stawkaString = ewa.GetEwaProperty(i);
                    var stawkaAr = stawkaString.Split(':');
                    var stawkaKod = stawkaAr[0];
                    var netto = stawkaAr[1];
                    var vat = stawkaAr[2];

                    if (decimal.Parse(netto.Replace('.', ',')) != 0 || decimal.Parse(vat.Replace('.', ',')) != 0)
                    {
                        PozycjeXML pozycja = new PozycjeXML
                        {
                            STAWKA_VAT = listaNp.Contains(stawkaKod) ? "0" : stawkaKod.Replace("%", string.Empty),
                            NETTO = netto,
                            NETTO_SYS = netto,
                            VAT = vat,
                            VAT_SYS = vat,
                            STATUS_VAT = listaZw.Contains(stawkaKod) ? "zwolniona" : listaNp.Contains(stawkaKod) ? "nie podlega" : stawkaKod.Length > 0 ? "opodatkowana" : null,
                        };

                        zakupuVat.POZYCJE.Add(pozycja);
                    }
                }

                // The same placeholder line as for sales, so a purchase entry with no non-zero
                // group still carries one item and a payment of 1.00.
                if (zakupuVat.POZYCJE.Count == 0)
                {
                    PozycjeXML pozycja = new PozycjeXML()
                    {
                        STAWKA_VAT = "0",
                        NETTO = "1.00",
                        NETTO_SYS = "1.00",
                        VAT = "0.0",
                        VAT_SYS = "0.0",
                        STATUS_VAT = "nie podlega"
                    };
                    zakupuVat.POZYCJE.Add(pozycja);
                }


                // As in sales, the payment is the gross sum of all line items.
                decimal vatPlatnosci = zakupuVat.POZYCJE.Sum(p => decimal.Parse(p.VAT.Replace('.', ',')));
                decimal nettoPlatnosci = zakupuVat.POZYCJE.Sum(p => decimal.Parse(p.NETTO.Replace('.', ',')));

                // KIERUNEK "rozchód" marks outgoing money for purchases. The amount is printed
                // with the current culture, as in sales.
                zakupuVat.PLATNOSCI.Add(new PlatnosciXML
                {
                    TERMIN_PLAT = Tools.ParseToDateTimeOptima(ewa.TerminZaplaty, "dd-MM-yyyy").ToString("yyyy-MM-dd"),
                    FORMA_PLATNOSCI_PLAT = "przelew",
                    KWOTA_PLAT = (nettoPlatnosci + vatPlatnosci).ToString(),
                    KWOTA_PLN_PLAT = (nettoPlatnosci + vatPlatnosci).ToString(),
                    KIERUNEK = "rozchód"
                });

                rejZakupuVat.Add(zakupuVat);
            }

            return rejZakupuVat;
        }

    }
}
