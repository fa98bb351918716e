using Dokumenty = PriveTec.ImporterOptima.Importery.BSOPT.Model;
using Xml = PriveTec.ImporterOptima.Model;
using System.Collections.Generic;
using System.Globalization;

namespace PriveTec.ImporterOptima.Importery.BSOPT.Tool
{
    class KonwerterBSOPTdoOptima
    {
        /// <summary>
        /// Builds one sales register entry per input invoice, in input order; an invoice without
        /// lines yields an entry with an empty POZYCJE list rather than being skipped.
        /// </summary>
        internal List<Xml.RejestrSprzedazyVatXML> KonwertujDokumentDoRejestrSprzedazy(List<Dokumenty.BSOPTFakturaXML> listaFakturBSOPT)
        {
            List<Xml.RejestrSprzedazyVatXML> listaDokumentuVatSprzedaży = new List<Xml.RejestrSprzedazyVatXML>();


            //iterujemy po zaimportowanych fakturach z pliku bsopt
            //tworzymy nową liste dokumentów na podstawie listy bsopt pobranych wcześniej
            foreach (var faktura in listaFakturBSOPT)
            {
                // Module, type, register, NBP rate source and payment form are fixed here for
                // every entry; only dates, number, buyer and currency come from the file.
                Xml.RejestrSprzedazyVatXML kasy = new Xml.RejestrSprzedazyVatXML();
                kasy.MODUL = "Rejestr Vat";
                kasy.TYP = "Modul Sprzedazy";
                kasy.REJESTR = "SPRZEDAZ";

                kasy.DATA_WYSTAWIENIA = faktura.DataWystawienia;
                kasy.DATA_SPRZEDAZY = faktura.DataSprzedazy;
                kasy.TERMIN = faktura.DataPlatnosci;
                kasy.NUMER = faktura.NumerFaktury;
                kasy.NAZWA1 = faktura.NazwaFirmy;

                // Adres is set only when the file has an Adres element; an invoice without one
                // leaves the address fields empty.
                kasy.ULICA = faktura.Adres?.Ulica;
                kasy.NR_DOMU = faktura.Adres?.NrDomu;
                kasy.NR_LOKALU = faktura.Adres?.NrLokalu;
                kasy.MIASTO = faktura.Adres?.Miasto;
                kasy.KOD_POCZTOWY = faktura.Adres?.KodPocztowy;
                kasy.NIP_KRAJ = faktura.NipPrefiks;
                kasy.NIP = faktura.Nip;

                kasy.WALUTA = faktura.Waluta;
                kasy.KURS_WALUTY = "NBP";

                List<Xml.PozycjeXML> listaPozycji = new List<Xml.PozycjeXML>();

                // iterujemy po pozycjach na fakturze
                foreach (var pozycjaBSOPT in faktura.Pozycje ?? new List<Dokumenty.BSOPTFakturaWierszXML>())
                {
                    Xml.PozycjeXML newpozycja = new Xml.PozycjeXML();
                    // The normalised rate is written back into the source line, so the input list
                    // is modified by this call. A line without a rate is read as an empty one.
                    pozycjaBSOPT.StawkaPodatku = (pozycjaBSOPT.StawkaPodatku ?? "").Trim().ToUpper();

                    switch (pozycjaBSOPT.StawkaPodatku)
                    {
                        // NP and OO carry a 00 rate so the tax computation below gives zero; every
                        // other code, including an empty one, is treated as a taxable percentage.
                        case "NP":
                            newpozycja.STAWKA_VAT = "00";
                            newpozycja.STATUS_VAT = "nie podlega";
                            break;
                        case "OO":
                            newpozycja.STAWKA_VAT = "00";
                            newpozycja.STATUS_VAT = "odwrotne obciążenie";
                            break;
                        default:
                            newpozycja.STAWKA_VAT = pozycjaBSOPT.StawkaPodatku;
                            newpozycja.STATUS_VAT = "opodatkowana";
                            break;
                    }

                    // The line's net sum is its net amount; a line without one takes its unit net.
                    string netto = string.IsNullOrEmpty(pozycjaBSOPT.SumaNetto) ? pozycjaBSOPT.StawkaNetto : pozycjaBSOPT.SumaNetto;
                    newpozycja.NETTO = netto;
                    newpozycja.NETTO_SYS = netto;

                    try
                    {
                        // Commas become dots and both numbers are read and written with the
                        // invariant culture, so the result does not depend on the machine's
                        // culture. Example: "100.00" at rate "23" gives 100 * 0.23 = "23".
                        newpozycja.VAT_SYS = newpozycja.VAT = ((System.Convert.ToDouble(netto.Replace(',', '.'), CultureInfo.InvariantCulture) * (System.Convert.ToDouble(newpozycja.STAWKA_VAT.Replace(',', '.'), CultureInfo.InvariantCulture) / 100))).ToString(CultureInfo.InvariantCulture);
                    }
                    catch (System.Exception)
                    {
                        // An unparseable amount or rate, or a missing one, leaves VAT and VAT_SYS
                        // null instead of failing the invoice.
                        newpozycja.VAT = null;
                        newpozycja.VAT_SYS = null;
                    }

                    listaPozycji.Add(newpozycja);
                }

                kasy.POZYCJE = listaPozycji;
                kasy.FORMA_PLATNOSCI = "przelew";
                listaDokumentuVatSprzedaży.Add(kasy);
            }

            return listaDokumentuVatSprzedaży;
        }
    }
}
