/*
 * Tests a WF-Mag XML import from two sides. XmlManager parses the fixture file into contractors,
 * documents and articles, and KonwerterWFMag turns them into sales and purchase register records
 * and contractor records. ImpWFMagExtenderPage, built over a seeded host session, loads the same
 * file, matches its contractors against the host, edits the mapping grid, keeps the chosen path
 * between pages and saves contractors and documents. WczytanaStrona does that seeding, and it must
 * enable mapping and name the MAP feature before the page reads the file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PriveTec.ImporterOptima;
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImportWFMag._dodatek;
using PriveTec.ImportWFMag._dodatek.MapXML;
using PriveTec.ImportWFMag._dodatek.Tool;
using PriveTec.ImportWFMag._dodatek.Zakładka;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Core;
using Tools = PriveTec.ImportWFMag._dodatek.MapXML.Tools;
using Soneta.CRM;
using Xunit;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.Tests
{
    public class WFMagTests
    {
        [Fact]
        public void FileDocumentsBecomeSalesAndPurchaseRegisters()
        {
            var xml = new XmlDocument();
            // All three reads below parse this one XmlDocument, so contractor codes in the
            // documents resolve against the contractors read from it.
            xml.LoadXml(Host.Dane("wfmag.xml"));
            var manager = new XmlManager();
            var kontrahenci = manager.WczytajKontrahentow(xml);
            var dokumenty = manager.WczytajDokumenty(xml);
            var artykuly = manager.WczytajArtykuly(xml);
            var konwerter = new KonwerterWFMag();

            Assert.Equal("Jan", kontrahenci[0].POLA_DODATKOWE.POLE1.WARTOSC_POLA);
            // The assertions rely on list order: sales index 0 is the invoice and index 1 its
            // correction, and purchases are checked by index the same way.
            var sprzedaz = konwerter.KonwertujDokumentDoRejestrSprzedazy(dokumenty, kontrahenci, artykuly);
            var fv = sprzedaz[0];
            Assert.Equal(("FAKTURA SPRZEDAŻY", "2026-11-05", "2026-11-04", "2026-11", "OMEGA", "Lipowa", "4", "2"),
                (fv.TYP, fv.DATA_WYSTAWIENIA, fv.DATA_SPRZEDAZY, fv.DEKLARACJA_VAT7, fv.PODMIOT, fv.ULICA, fv.NR_DOMU, fv.NR_LOKALU));
            // Rate 00 appears with different statuses across these documents, so the status, not
            // the rate code, tells exempt from reverse-charge or non-taxable positions.
            Assert.Equal(new[] { ("23", "opodatkowana", "100.00", "23", "towary"), ("00", "zwolniona", "50.00", "0", "usługi") },
                fv.POZYCJE.Select(p => (p.STAWKA_VAT, p.STATUS_VAT, p.NETTO, p.VAT, p.RODZAJ_SPRZEDAZY)));
            // The single payment of 173 equals the gross sum of both positions: 100 + 23 + 50 + 0;
            // a sales invoice pays in as przychód.
            Assert.Equal(("173", "2026-11-19", "przychód"), fv.PLATNOSCI.Select(p => (p.KWOTA_PLAT, p.TERMIN_PLAT, p.KIERUNEK)).Single());

            var korekta = sprzedaz[1];
            Assert.Equal(("KOREKTA FAKTURY SPRZEDAŻY", "Tak", "FV 9/2026"), (korekta.TYP, korekta.KOREKTA, korekta.KOREKTA_NUMER));
            Assert.Equal(("00", "odwrotne obciążenie"), korekta.POZYCJE.Select(p => (p.STAWKA_VAT, p.STATUS_VAT)).Single());
            // A contractor without a street gives an empty address.
            Assert.Equal(("TAU", "", "", ""), (korekta.PODMIOT, korekta.ULICA, korekta.NR_DOMU, korekta.NR_LOKALU));
            // The correction's payment goes the other way, as rozchód.
            Assert.Equal(("10", "rozchód"), korekta.PLATNOSCI.Select(p => (p.KWOTA_PLAT, p.KIERUNEK)).Single());

            var zakupy = konwerter.KonwertujDokumentDoRejestrZakupu(dokumenty, kontrahenci, artykuly);
            var fz = zakupy[0];
            // The NIP is asserted as the literal BRAK, not as an empty string.
            Assert.Equal(("FZ 3/2026", "2026-11-01", "SIGMA", "BRAK"), (fz.NUMER, fz.DATA_ZAKUPU, fz.PODMIOT, fz.NIP));
            Assert.Equal(("00", "nie podlega", "80.00", "0"), fz.POZYCJE.Select(p => (p.STAWKA_VAT, p.STATUS_VAT, p.NETTO, p.VAT)).Single());
            Assert.Equal(("80", "rozchód"), fz.PLATNOSCI.Select(p => (p.KWOTA_PLAT, p.KIERUNEK)).Single());

            // A purchase advance: codes read as in sales, OO keeps its amounts, no VAT date, and its
            // positive settlement is paid out.
            var zaliczka = zakupy[1];
            Assert.Equal(("FZZ 1/2026", "Tak", null), (zaliczka.NUMER, zaliczka.ZALICZKOWA, zaliczka.DEKLARACJA_VAT7));
            Assert.Equal(new[] { ("00", "zwolniona", "40.00", "0"), ("00", "odwrotne obciążenie", "60.00", "0") },
                zaliczka.POZYCJE.Select(p => (p.STAWKA_VAT, p.STATUS_VAT, p.NETTO, p.VAT)));
            // Here the payment of 100 matches 40 + 60 net, with no VAT on either position.
            Assert.Equal(("100", "rozchód"), zaliczka.PLATNOSCI.Select(p => (p.KWOTA_PLAT, p.KIERUNEK)).Single());
            // This index is into the raw parsed documents, not into the register lists, and reads
            // a position's first extra field.
            Assert.Equal("P-7", dokumenty[3].POZYCJE_DOKUMENTU.POZYCJA_DOKUMENTU[0].POLA_DODATKOWE.POLE1.WARTOSC_POLA);

            // Contractors take the code the registers name them by.
            Assert.Equal(new[] { "OMEGA", "SIGMA", "TAU" }, konwerter.KonwertujKontrahent(kontrahenci).Select(k => k.AKRONIM));
            // A zero net gives no rate.
            Assert.Equal(("0", "nie podlega"), (Tools.GetPozycjaXml(0, 5).STAWKA_VAT, Tools.GetPozycjaXml(0, 5).STATUS_VAT));
        }

        /// <summary>
        /// OMEGA is in the host under its code, SIGMA under another code with the mapping feature,
        /// TAU nowhere.
        /// </summary>
        private static (Login, ImpWFMagExtenderPage) WczytanaStrona()
        {
            var login = new Login();
            var session = login.CreateSession(false, true);
            var kontrahenci = CRMModule.GetInstance(session).Kontrahenci;
            kontrahenci.AddRow(new Kontrahent { Kod = "OMEGA", Nazwa = "Omega w hoście" });
            var sigma = new Kontrahent { Kod = "SIG-HOST", Nazwa = "Sigma w hoście" };
            kontrahenci.AddRow(sigma);
            // The MAP feature holds the name as the file spells it, which is how Sigma SA is later
            // matched to SIG-HOST.
            sigma.Features["MAP"] = "Sigma SA";
            // Saved so that fresh sessions opened later from the same login, as in the second-step
            // test, find these rows.
            session.Save();
            Host.Ustaw(session, FiltryImporteraOptima.ImportWFMag, configImpOptimaV.nazwacbCzyMapowacKontrahentow, true);
            Host.Ustaw(session, FiltryImporteraOptima.ImportWFMag, configImpOptimaV.nazwaMapowanieKontrahentowCecha, "MAP");

            // A null result from WczytajPlik is what the tests take as a successful read.
            var page = new ImpWFMagExtenderPage(session.GetEmptyContext()) { PlikNS = Host.Plik(Host.Dane("wfmag.xml")) };
            Assert.Null(page.WczytajPlik());
            return (login, page);
        }

        [Fact]
        public void ReadingTheFileMatchesItsContractors()
        {
            var (_, page) = WczytanaStrona();

            // The three file contractors split into one matched by code, one by feature and one
            // unmatched: 1 + 1 + 1 = 3.
            Assert.Equal((3, 1, 1, 1), (page.KontrWszyscy, page.KontrDopasowani, page.KontrMapowani, page.KontrBrakDop));
            // The unmatched contractor keeps a null host contractor and the brak type; the list
            // order is pinned as read.
            Assert.Equal(new[] { ("Omega Sp. z o.o.", "OMEGA", Tools.MapKontrEnum.domyslnie), ("Tau Sp. j.", null, Tools.MapKontrEnum.brak), ("Sigma SA", "SIG-HOST", Tools.MapKontrEnum.mapowany) },
                page.listaMapowanychKontrahentow.Select(m => (m.nazwaPlik, m.KontrahentEnova?.Kod, m.TypMapowania)));
        }

        [Fact]
        public void GridAddsANewRowAndDeletesTheFocusedOne()
        {
            var (_, page) = WczytanaStrona();
            var grid = page.CustomListMapKontr;
            var cx = page.Context;
            // Each call builds a fresh view through OnCreateView, so row counts and instances
            // reflect the grid's current state.
            MapKontrEnovaPlik2[] Wiersze()
            {
                var widok = new CreateViewEventArgs(cx);
                grid.OnCreateView(widok);
                return widok.DataSource.Cast<MapKontrEnovaPlik2>().ToArray();
            }
            // The grid needs its context before any view or action.
            grid.OnInitContext(new ContextEventArgs(cx));
            // The first row is taken before the New action so Delete can target it afterwards.
            var pierwszy = Wiersze()[0];

            var nowy = new ActionEventArgs(cx, ActionEventArgs.Actions.New, null);
            grid.OnAction(nowy);
            Assert.Equal(4, Wiersze().Length);
            // The new row is appended last and becomes the focused data, the same instance the
            // view returns.
            Assert.Same(Wiersze()[3], nowy.FocusedData);

            grid.OnAction(new ActionEventArgs(cx, ActionEventArgs.Actions.Delete, pierwszy));
            // Deleting the captured row drops Omega; the appended row has no file name, hence
            // null.
            Assert.Equal(new[] { "Tau Sp. j.", "Sigma SA", null }, Wiersze().Select(w => w.nazwaPlik));
        }

        [Fact]
        public void StoredPathIsReadByTheNextPage()
        {
            var login = new Login();
            var pierwsza = new ImpWFMagExtenderPage(login.CreateSession(false, true).GetEmptyContext());
            // A fresh page starts with an empty path and offers only XML files in its dialog.
            Assert.Equal("", pierwsza.Plik);
            Assert.Equal("Pliki xml (*.xml)|*.xml", ((FileDialogInfo)pierwsza.GetListPlik()).Filter);

            // Setting the path on one page makes it visible to a page built on another session.
            pierwsza.Plik = System.IO.Path.Combine(System.AppContext.BaseDirectory, "data", "wfmag.xml");
            var druga = new ImpWFMagExtenderPage(login.CreateSession(false, true).GetEmptyContext());

            Assert.Equal(pierwsza.Plik, druga.Plik);
            // Wczyt loads from that stored path, giving the three fixture contractors.
            druga.Wczyt();
            Assert.Equal(3, druga.KontrWszyscy);
        }

        [Fact]
        public void SecondStepSavesContractorsAndItsRegistersBecomeLinkedDocuments()
        {
            var (login, page) = WczytanaStrona();
            // The mapping rows are found in the page context by their collection type.
            var wiersze = ((ArrayListMapKontr)page.Context[typeof(ArrayListMapKontr)]).Cast<MapKontrEnovaPlik2>();
            // Only Omega is flagged; after step two its host MAP feature holds the value asserted
            // below.
            wiersze.Single(w => w.nazwaPlik == "Omega Sp. z o.o.").mapowanie = true;

            // The second step returns a query for the WF-Mag import parameters rather than
            // importing directly.
            var pytanie = (QueryContextInformation)page.ImporterKrok2();

            Assert.Equal(typeof(ImportOptimaParamsWFMag), pytanie.Type);
            var kontrahenci = CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci;
            Assert.Equal("1110000011", kontrahenci.WgKodu["OMEGA"].Features["MAP"]);
            Assert.NotNull(kontrahenci.WgKodu["TAU"]);
            // TAU, unmatched, is created under its own code, while SIGMA is not created because it
            // maps to SIG-HOST.
            Assert.Null(kontrahenci.WgKodu["SIGMA"]);

            // Past ImportWithParamsWFMag's licence check.
            var import = new FileImportOptima { Session = pytanie.Context.Session, Params = new ImportOptimaParamsWFMag(pytanie.Context) };
            var stats = new ImportOptimaImportStat();
            // Registers and contractors come from the page lists filled during the earlier steps.
            new ImportOptimaXmlDocument(import).Save(stats, page.listaRejIO, page.listaKontr);

            var dokumenty = CoreModule.GetInstance(login.CreateSession(true, false)).DokEwidencja;
            // Sales documents get the SPT definition and purchases ZR, and the FZ document is
            // linked to SIG-HOST through the mapping.
            Assert.Equal(new[] { ("FV 10/2026", "OMEGA", "SPT"), ("FVK 1/2026", "TAU", "SPT"), ("FZ 3/2026", "SIG-HOST", "ZR"), ("FZZ 1/2026", "OMEGA", "ZR") },
                dokumenty.Select(d => (d.NumerDokumentu, d.Podmiot.Kod, d.Definicja.Symbol)));
        }
    }
}
