/*
 * Each test drives a filter's file step through Host, then repeats by hand what the matching
 * ImportWithParams* entry point does after its licence check. That work is to parse the data,
 * convert it to sales and purchase registers, and save them with Host.ZaLicencja. The saved
 * DokEwidencji and contractors are read back from a new read-only session of the same Login. The
 * Comarch test reads the same data file twice: once inside the file step and once directly through
 * ComarchModel.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Importery.BSOPT;
using PriveTec.ImporterOptima.Importery.BSOPT.Import;
using PriveTec.ImporterOptima.Importery.BSOPT.Tool;
using PriveTec.ImporterOptima.Importery.ComarchTXT;
using PriveTec.ImporterOptima.Importery.ComarchTXT.Model;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Core;
using Soneta.CRM;
using Xunit;

namespace PriveTec.Tests
{
    /// <summary>
    /// The Comarch TXT and BSOPT XML filters' file steps, then what their ImportWithParams* entry
    /// points do past the licence check.
    /// </summary>
    public class ComarchTxtAndBsoptTests
    {
        [Fact]
        public void ComarchFilterSavesContractorsAndItsRecordsBecomeDocuments()
        {
            var login = new Login();
            // The file step already writes the contractors, since they are checked below before
            // any register is saved. Its answer is the parameters query that the next step would
            // fill.
            var pytanie = Host.KrokPliku(new ImporterComarchTxt { Login = login }, "comarch.txt");

            Assert.Equal(typeof(ImportOptimaParamsComarchTxt), pytanie.Type);
            var kontrahenci = CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci;
            // A quoted name keeps its comma; the last word of the address is the house number.
            Assert.Equal(new[] { ("GAMMA", "Gamma, Poznań SA", "Polna", "3"), ("ZETA", "Zeta Sp. z o.o.", "Leśna", "12") },
                new[] { "GAMMA", "ZETA" }.Select(kod => kontrahenci.WgKodu[kod]).Select(k => (k.Kod, k.Nazwa, k.Adres.Ulica, k.Adres.NrDomu)));

            // Past ImportWithParamsComarchTxt's licence check.
            var comarch = ComarchModel.ImportComarchList(Host.Dane("comarch.txt"));
            var konwerter = new KonwerterComarchTxt();
            // The purchase conversion is called twice: here to check the single register's raw
            // string fields, and again below when building the list that is saved.
            var zakup = konwerter.KonwertujDoRejestrZakupu(comarch).Single();
            Assert.Equal(("ZAKUP", "Modul Zakupu", "20.03.2024 00:00:00"), (zakup.REJESTR, zakup.TYP, zakup.TERMIN));
            // Sales registers go first in the concatenation, so the saved documents come back as
            // the FS and then the FZ.
            var rejestry = konwerter.KonwertujDoRejestrSprzedazy(comarch).Select(r => new RejestrIO(r)).Concat(konwerter.KonwertujDoRejestrZakupu(comarch).Select(r => new RejestrIO(r)));
            var stats = Host.ZaLicencja(login, new ImportOptimaParamsComarchTxt(pytanie.Context), rejestry, konwerter.KonwertujKontrahent(comarch));

            var dok = Host.Dokumenty(login);
            // The payment falls due on TERMIN read as yy/MM/dd, as the issue date is.
            Assert.Equal(new[]
            {
                ("FS 21/2024", "GAMMA", TypDokumentu.SprzedażEwidencja, "2024-03-04", "2024-03-18", 173m, KierunekPlatnosci.Przychód),
                ("FZ 7/2024", "ZETA", TypDokumentu.ZakupEwidencja, "2024-03-06", "2024-03-20", 216m, KierunekPlatnosci.Rozchód)
            }, dok.Select(d => (d.NumerDokumentu, d.Podmiot.Kod, d.Typ, d.DataDokumentu.ToString(), d.Platnosci.Single().Termin.ToString(), d.Platnosci.Single().Kwota, d.Platnosci.Single().Kierunek)));
            // Lines come back document by document. The first two belong to the FS, giving its
            // payment 100 + 23 + 50 = 173. The third belongs to the FZ, giving 200 + 16 = 216.
            Assert.Equal(new[] { (StatusVAT.Opodatkowana, 23m, 100m, 23m), (StatusVAT.Zwolniona, 0m, 50m, 0m), (StatusVAT.Opodatkowana, 8m, 200m, 16m) },
                dok.SelectMany(d => d.Elementy).Select(e => (e.Status, e.Stawka, e.Netto, e.VAT)));
            Assert.Equal((2, 0), (stats.Documents, stats.Errors));
        }

        [Fact]
        public void BsoptInvoicesBecomeSalesDocumentsWithTheirLines()
        {
            var login = new Login();
            var filtr = new FileImportBSOPT { Login = login };
            var pytanie = Host.KrokPliku(filtr, "bsopt.xml");

            Assert.Equal(typeof(ImportOptimaParamsBSOPT), pytanie.Type);

            // Past ImportWithParamsBSOPT's licence check, from the document the file step read, on
            // a machine whose culture has a decimal point.
            var plik = new ImportBSOPTXmlDocument(filtr);
            // ReadXml takes the XML that the file step left in filtr.DokXML, so this only works
            // after KrokPliku has run on the same filter.
            plik.ReadXml(filtr.DokXML);
            var kultura = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            var rejestry = new KonwerterBSOPTdoOptima().KonwertujDokumentDoRejestrSprzedazy(plik.CtnFaktury).Select(r => new RejestrIO(r)).ToList();
            // The previous culture is put back before the save, so the documents are written under
            // the pl-PL culture that Host sets.
            CultureInfo.CurrentCulture = kultura;
            // No contractor list is passed, only the registers.
            var stats = Host.ZaLicencja(login, new ImportOptimaParamsBSOPT(pytanie.Context), rejestry, new List<KontrahentXML>());

            var dokumenty = Host.Dokumenty(login);
            var d = dokumenty[0];
            Assert.Equal(("BS/1/2026", TypDokumentu.SprzedażEwidencja, "Lambda Sp. z o.o.", "2026-11-05"), (d.NumerDokumentu, d.Typ, d.Podmiot.Nazwa, d.DataDokumentu.ToString()));
            // The payment is the gross sum of both lines: 100 + 23 + 40 = 163.
            Assert.Equal(new[] { (StatusVAT.Opodatkowana, 23m, 100m, 23m), (StatusVAT.NiePodlega, 0m, 40m, 0m) }, d.Elementy.Select(e => (e.Status, e.Stawka, e.Netto, e.VAT)));
            var p = d.Platnosci.Single();
            Assert.Equal((163m, "2026-11-19", KierunekPlatnosci.Przychód, "PLN"), (p.Kwota, p.Termin.ToString(), p.Kierunek, p.Waluta));
            // No address; a line's net is its sum; a line without a rate; the line of no invoice is left out.
            var d2 = dokumenty[1];
            Assert.Equal(("BS/2/2026", "Mi SA", ""), (d2.NumerDokumentu, d2.Podmiot.Nazwa, ((Kontrahent)d2.Podmiot).Adres.Ulica));
            // 34.5 is 23% of the 150 net; the second line has net 20 at rate 0 and stays taxed.
            Assert.Equal(new[] { (StatusVAT.Opodatkowana, 23m, 150m, 34.5m), (StatusVAT.Opodatkowana, 0m, 20m, 0m) }, d2.Elementy.Select(e => (e.Status, e.Stawka, e.Netto, e.VAT)));
            Assert.Equal((2, 0), (stats.Documents, stats.Errors));

            // A fresh filter's reader that is given truncated XML throws instead of returning a
            // parameters query.
            var blad = Assert.Throws<System.Exception>(() => ((QueryContextInformation)new FileImportBSOPT { Login = login }.CreateReader10()).Answer(Host.Plik("<Dokumenty><Faktura>")));
            Assert.StartsWith("Nie można wczytać pliku XML", blad.Message);
        }
    }
}
