/*
 * Runs the Optima XML import the way ImportWithParams does past its licence check, with settings
 * written to the StandardOptima scope first. It then reads back contractors, documents and stats
 * from fresh sessions. Small helpers build the XML as strings: Rejestr wraps one register for
 * contractor Alfa with a single 23% line by default, and Sprzedaz and Zakup choose the element
 * name. Several tests import twice into one Login to check what a repeat adds. The last theory
 * skips the XML and hands prepared registers and contractors to the list Save for each of five
 * other importers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriveTec.ImporterOptima;
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;
using PriveTec.ImporterOptima.Model;
using PriveTec.ImporterOptima.ImportO;
using Soneta.Business;
using Soneta.Core;
using Soneta.CRM;
using Soneta.EwidencjaVat;
using Soneta.Kasa;
using Soneta.Types;
using Xunit;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.Tests
{
    /// <summary>
    /// The Optima XML import behind its licence check: WczytajXml, ReadXml and Save(stats) as
    /// ImportWithParams runs them, then the session saved.
    /// </summary>
    public class OptimaXmlImportTests
    {
        /// <summary>
        /// Settings are written through ustaw before the parameters are made, so the parameters
        /// built next see them; both sales and purchases are switched on. Passing a Login lets a
        /// second import run against what the first one saved. The session is saved after
        /// Save(stats), as ImportWithParams does, so later sessions of the same Login read the
        /// result.
        /// </summary>
        private static (Login, ImportOptimaImportStat) Importuj(string xml, System.Action<Session> ustaw = null, string encoding = "utf-8", Login login = null)
        {
            login ??= new Login();
            var session = login.CreateSession(false, true);
            ustaw?.Invoke(session);
            var prms = new ImportOptimaParams(session.GetEmptyContext()) { ImportSprzedaz = true, ImportZakup = true };
            var stats = new ImportOptimaImportStat();
            Host.Wczytaj(session, prms, Host.Plik(xml, encoding)).Save(stats);
            session.Save();
            return (login, stats);
        }

        [Fact]
        public void ImportsContractorsAndOneDocumentPerRegister()
        {
            var (login, stats) = Importuj(Host.Dane("optima.xml"));

            var alfa = CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci.WgKodu["ALFA"];
            Assert.Equal("Alfa Spółka z o.o.", alfa.Nazwa);
            Assert.Equal("PL5250000001", alfa.EuVAT);
            Assert.Equal(Wojewodztwa.mazowieckie, alfa.Adres.Wojewodztwo);
            Assert.Equal(RodzajPodmiotu.Krajowy, alfa.RodzajPodmiotu);

            var dok = Host.Dokumenty(login);
            Assert.Equal(2, dok.Length);
            var s = dok.Single(d => d.Typ == TypDokumentu.SprzedażEwidencja);
            Assert.Equal("FS 1/2026", s.NumerDokumentu);
            Assert.Equal("SPT", s.Definicja.Symbol);
            Assert.Same(alfa, s.Podmiot);
            Assert.Equal("sprzedaż", s.Opis);
            Assert.Equal("2026-11-05", s.DataDokumentu.ToString());
            Assert.Equal("2026-11-04", s.DataOperacji.ToString());
            Assert.Equal(new[] { (23m, 100m, 23m, RodzajVAT.Towary), (8m, 50m, 4m, RodzajVAT.Usługi) },
                s.Elementy.Select(e => (e.Stawka, e.Netto, e.VAT, e.Rodzaj)));
            // The single payment is the gross sum of both lines: 100 + 23 + 50 + 4 = 177.
            var platnosc = Assert.Single(s.Platnosci);
            Assert.Equal((177m, "PLN", KierunekPlatnosci.Przychód, "2026-11-19"), (platnosc.Kwota, platnosc.Waluta, platnosc.Kierunek, platnosc.Termin.ToString()));

            var z = dok.Single(d => d.Typ == TypDokumentu.ZakupEwidencja);
            Assert.Equal(("FZ 7/2026", "ZR", "2026-11-01"), (z.NumerDokumentu, z.Definicja.Symbol, z.DataOperacji.ToString()));
            // No PLATNOSCI: one expense for the gross total.
            Assert.Equal((246m, KierunekPlatnosci.Rozchód), (z.Platnosci.Single().Kwota, z.Platnosci.Single().Kierunek));

            // The expected text is written with \r\n and turned into the platform's newline. Only
            // the first two lines of the message box text are compared.
            Assert.Equal("Zaimportowano Podmiotów: 1.\r\nZaimportowano Dokumentow: 2.".Replace("\r\n", System.Environment.NewLine),
                stats.GetMessageBoxInformation().Text.Split(System.Environment.NewLine).Take(2).Aggregate((a, b) => a + System.Environment.NewLine + b));
        }

        /// <summary>
        /// One taxed line with net 100 and VAT 23. It is the default content of every register
        /// built below.
        /// </summary>
        private const string Poz23 = "<POZYCJA><STAWKA_VAT>23</STAWKA_VAT><STATUS_VAT>opodatkowana</STATUS_VAT><NETTO>100</NETTO><VAT>23</VAT></POZYCJA>";

        private static string Xml(params string[] rejestry) => "<?xml version=\"1.0\" encoding=\"utf-8\"?><ROOT>" + string.Concat(rejestry) + "</ROOT>";

        /// <summary>
        /// pola is inserted after NIP and before POZYCJE, so tests add KOREKTA, EKSPORT, PLATNOSCI
        /// and similar fields there. TYP is always Faktura, and tests that need another type swap
        /// it with Replace.
        /// </summary>
        private static string Rejestr(string element, string numer, string pola = "", string pozycje = Poz23)
            => $"<{element}><NUMER>{numer}</NUMER><TYP>Faktura</TYP><DATA_WYSTAWIENIA>2026-11-05</DATA_WYSTAWIENIA><NAZWA1>Alfa</NAZWA1><NIP>5250000001</NIP>{pola}<POZYCJE>{pozycje}</POZYCJE></{element}>";

        private static string Sprzedaz(string numer, string pola = "", string pozycje = Poz23) => Rejestr("REJESTR_SPRZEDAZY_VAT", numer, pola, pozycje);
        private static string Zakup(string numer, string pola = "", string pozycje = Poz23) => Rejestr("REJESTR_ZAKUPU_VAT", numer, pola, pozycje);

        private static void Ustaw<T>(Session s, string nazwa, T wartosc) => Host.Ustaw(s, FiltryImporteraOptima.StandardOptima, nazwa, wartosc);

        [Fact]
        public void Windows1250FileKeepsItsPolishLetters()
        {
            // The declaration names windows-1250 and the bytes are encoded with it, which needs
            // the code page provider that Host registers.
            var xml = "<?xml version=\"1.0\" encoding=\"windows-1250\"?><ROOT><KONTRAHENT><AKRONIM>ZOLW</AKRONIM><ADRESY><ADRES><NAZWA1>Żółw Łódź</NAZWA1><NIP>1112223344</NIP></ADRES></ADRESY></KONTRAHENT></ROOT>";
            var (login, _) = Importuj(xml, encoding: "windows-1250");

            Assert.Equal("Żółw Łódź", CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci.WgKodu["ZOLW"].Nazwa);
        }

        [Fact]
        public void UnreadableFileEndsTheImportWithItsError()
        {
            var session = new Login().CreateSession(false, true);
            var prms = new ImportOptimaParams(session.GetEmptyContext()) { ImportSprzedaz = true };

            // A truncated file fails already in Host.Wczytaj while it is being read, before any
            // Save, with a plain Exception.
            var blad = Assert.Throws<Exception>(() => Host.Wczytaj(session, prms, Host.Plik("<ROOT><REJESTR_SPRZEDAZY_VAT>")));
            Assert.StartsWith("Nie można wczytać pliku XML", blad.Message);
        }

        private static string Kontrahent(string akronim, string nip)
            => $"<KONTRAHENT><AKRONIM>{akronim}</AKRONIM><ADRESY><ADRES><NAZWA1>{akronim} SA</NAZWA1><NIP>{nip}</NIP></ADRES></ADRESY></KONTRAHENT>";

        [Fact]
        public void ContractorsWithoutNipTakeTheirFileCodesUnderNipCodes()
        {
            void Kody(Session s)
            {
                // As the result below shows, a contractor without a NIP keeps its file code and
                // one with a NIP is stored under the NIP, while lookup goes by code.
                Ustaw(s, configImpOptimaV.nazwaTworzeniaKoduKontrahenta, (int)MetodaTworzeniaKoduKontrahenta.PlikNIP);
                Ustaw(s, configImpOptimaV.nazwaIdentyfikacjaKontrahenta, (int)MetodyIdentyfikacjiKontrahent.Kod);
            }
            var xml = Xml(Kontrahent("BEZ1", ""), Kontrahent("BEZ2", ""), Kontrahent("ZNIP", "5250000001"));
            var (login, _) = Importuj(xml, Kody);
            // The second import of the same file into the same Login adds no contractor; all three
            // count as duplicates.
            var (_, stats) = Importuj(xml, Kody, login: login);

            // !INCYDENTALNY is already in the list ahead of the imported ones. BEZ1 and BEZ2 keep
            // their file codes, and ZNIP is stored as 5250000001.
            Assert.Equal(new[] { "!INCYDENTALNY", "BEZ1", "BEZ2", "5250000001" }, CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci.Select(k => k.Kod));
            Assert.Equal((0, 3), (stats.Pracownicy, stats.DuplicatesP));
        }

        [Fact]
        public void BlockedContractorGivesWayToItsReplacement()
        {
            var login = new Login();
            using (var s = login.CreateSession(false, true))
            {
                var kontrahenci = CRMModule.GetInstance(s).Kontrahenci;
                var nowy = new Kontrahent { Kod = "NOWY", EuVAT = "1110000011" };
                kontrahenci.AddRow(nowy);
                // STARY carries the file contractor's NIP but is blocked and names NOWY as its
                // replacement. Both are saved in a session of their own before the import.
                kontrahenci.AddRow(new Kontrahent { Kod = "STARY", EuVAT = "5250000001", Blokada = true, Zamiennik = nowy });
                s.Save();
            }
            var (_, stats) = Importuj(Xml(Kontrahent("ALFA", "5250000001"), Sprzedaz("FS 1", "<PODMIOT>ALFA</PODMIOT>")), s =>
            {
                // Identification by NIP finds STARY, and with the blocked and linked options on,
                // the document is redirected to NOWY.
                Ustaw(s, configImpOptimaV.nazwaIdentyfikacjaKontrahenta, (int)MetodyIdentyfikacjiKontrahent.Nip);
                Ustaw(s, configImpOptimaV.nazwaZablokowaniKontrahenci, true);
                Ustaw(s, configImpOptimaV.nazwaPowiazaniKontrahenci, true);
            }, login: login);

            Assert.Equal("NOWY", Host.Dokumenty(login).Single().Podmiot.Kod);
            // No contractor is added; the file's ALFA counts as one duplicate.
            Assert.Equal((0, 1), (stats.Pracownicy, stats.DuplicatesP));
        }

        [Fact]
        public void ImportingTheSameFileAgainAddsNothing()
        {
            var (login, _) = Importuj(Host.Dane("optima.xml"));
            var (_, stats) = Importuj(Host.Dane("optima.xml"), login: login);

            // The tuple is (Pracownicy, Documents, Duplicates, DuplicatesP). Nothing is new, while
            // both registers and the one contractor count as duplicates.
            Assert.Equal((0, 0, 2, 1), (stats.Pracownicy, stats.Documents, stats.Duplicates, stats.DuplicatesP));
            Assert.Equal(2, Host.Dokumenty(login).Length);
            Assert.Equal(2, CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci.Count());
        }

        [Theory]
        [InlineData(MapowanieDokumentow.Definiowane, "FS 1", "FZ 1")]
        [InlineData(MapowanieDokumentow.PominWyjatki, "FS 2", "FZ 2")]
        public void DefinedDocumentTypesFilterTheImport(MapowanieDokumentow tryb, string sprzedaz, string zakup)
        {
            // Four registers of different types: FS 1 is a sales Faktura, FS 2 a sales Paragon, FZ
            // 1 a purchase Rachunek and FZ 2 a purchase Faktura.
            var xml = Xml(Sprzedaz("FS 1"), Sprzedaz("FS 2").Replace("Faktura", "Paragon"), Zakup("FZ 1").Replace("Faktura", "Rachunek"), Zakup("FZ 2"));
            var (login, _) = Importuj(xml, s =>
            {
                Ustaw(s, configImpOptimaV.nazwacbTylkoDefiniowaneOptima, (int)tryb);
                // Sales Faktura and purchase Rachunek are mapped in use, purchase Faktura is
                // mapped with Uzywaj off, and sales Paragon has no mapping.
                MapowanieDefinicjeOptima2.ZapiszGrupyConfig(new List<MapowanieDefinicjeOptima>
                {
                    new MapowanieDefinicjeOptima(s, FiltryImporteraOptima.StandardOptima) { Typ = TypDokumentu.SprzedażEwidencja, DefinicjaNazwa = "Faktura" },
                    new MapowanieDefinicjeOptima(s, FiltryImporteraOptima.StandardOptima) { Typ = TypDokumentu.ZakupEwidencja, DefinicjaNazwa = "Rachunek" },
                    new MapowanieDefinicjeOptima(s, FiltryImporteraOptima.StandardOptima) { Typ = TypDokumentu.ZakupEwidencja, DefinicjaNazwa = "Faktura", Uzywaj = false },
                }, s, FiltryImporteraOptima.StandardOptima);
            });

            // With Definiowane only FS 1 and FZ 1 come through, the types mapped in use. With
            // PominWyjatki those two are left out and FS 2 and FZ 2 come through, so the unmapped
            // Paragon and the purchase Faktura mapped with Uzywaj off are imported.
            Assert.Equal(new[] { sprzedaz, zakup }, Host.Dokumenty(login).Select(d => d.NumerDokumentu));
        }

        [Fact]
        public void CorrectionsAdvancesAndExportScenariosTakeTheirOwnDefinitions()
        {
            // Each register carries the flag that picks its definition: KOREKTA as Tak or 1,
            // ZALICZKOWA, or EKSPORT as eksport, OSS or wewnątrzunijna. FS K also has EKSPORT nie,
            // and it still ends up as a correction.
            var xml = Xml(
                Sprzedaz("FS K", "<KOREKTA>Tak</KOREKTA><KOREKTA_NUMER>FS 0</KOREKTA_NUMER><EKSPORT>nie</EKSPORT>"),
                Sprzedaz("FS Z", "<ZALICZKOWA>Tak</ZALICZKOWA>"),
                Sprzedaz("FS E", "<EKSPORT>eksport</EKSPORT><OPIS>Eksport do USA</OPIS>"),
                Sprzedaz("FS O", "<EKSPORT>OSS</EKSPORT>"),
                Sprzedaz("FS W", "<EKSPORT>wewnątrzunijna</EKSPORT>"),
                Zakup("FZ K", "<KOREKTA>1</KOREKTA>"));
            var (login, _) = Importuj(xml, s =>
            {
                // Separate corrections give corrections their own definitions, and overwriting the
                // description from the file makes FS E take its OPIS. No advance definition is set
                // here, so FS Z takes SPZAL.
                Ustaw(s, configImpOptimaV.nazwaBoolOsobneKorekty, true);
                Ustaw(s, configImpOptimaV.nazwaOpisNadpiszPlik, true);
                Ustaw(s, configImpOptimaV.nazwadefDokS_PL_K, "SPK");
                Ustaw(s, configImpOptimaV.nazwadefDokZ_PL_K, "ZRK");
                Ustaw(s, configImpOptimaV.nazwadefDokS_EKSPORT, "SPE");
                Ustaw(s, configImpOptimaV.nazwadefDokS_MOSS, "SPO");
                Ustaw(s, configImpOptimaV.nazwadefDokS_INNE, "SPI");
                Ustaw(s, configImpOptimaV.nazwacDataWplywu, (int)DataOperacjiEnum.DataBiezaca);
            });

            // Descriptions follow the case: korekta sprzedaż, zaliczka sprzedaż and korekta zakup.
            // Only FS K carries a correction number, since FZ K has no KOREKTA_NUMER in its file.
            Assert.Equal(new[]
            {
                ("FS K", "SPK", "korekta sprzedaż", "FS 0"), ("FS Z", "SPZAL", "zaliczka sprzedaż", null), ("FS E", "SPE", "Eksport do USA", null),
                ("FS O", "SPO", "sprzedaż", null), ("FS W", "SPI", "sprzedaż", null), ("FZ K", "ZRK", "korekta zakup", null),
            }, Host.Dokumenty(login).Select(d => (d.NumerDokumentu, d.Definicja.Symbol, d.Opis, d.KorektaNumer)));
            // DataBiezaca for the receipt date gives today's date on every document.
            Assert.All(Host.Dokumenty(login), d => Assert.Equal(Date.Today.ToString(), d.DataWplywu.ToString()));
        }

        [Fact]
        public void WithoutAdvancedDefinitionsEveryDocumentIsGeneral()
        {
            var (login, _) = Importuj(Xml(Sprzedaz("FS E", "<EKSPORT>eksport</EKSPORT>"), Sprzedaz("FS K", "<KOREKTA>Tak</KOREKTA>")), s =>
            {
                Ustaw(s, configImpOptimaV.nazwaBoolZaawansDef, false);
                Ustaw(s, configImpOptimaV.nazwadefDokS_General, "SPI");
            });

            // With advanced definitions off, the export and the correction both take the general
            // sales definition SPI and the plain description.
            Assert.Equal(new[] { ("SPI", "sprzedaż"), ("SPI", "sprzedaż") }, Host.Dokumenty(login).Select(d => (d.Definicja.Symbol, d.Opis)));
        }

        [Fact]
        public void RegisterWithoutDefinitionIsAnErrorAndTheOthersImport()
        {
            // NIEMA names no existing definition, so FS E cannot be given one.
            var (login, stats) = Importuj(Xml(Sprzedaz("FS E", "<EKSPORT>eksport</EKSPORT>"), Sprzedaz("FS 2")),
                s => Ustaw(s, configImpOptimaV.nazwadefDokS_EKSPORT, "NIEMA"));

            // The failure counts as one error and does not stop FS 2 from importing.
            Assert.Equal((1, 1), (stats.Errors, stats.Documents));
            Assert.Equal("FS 2", Host.Dokumenty(login).Single().NumerDokumentu);
        }

        [Fact]
        public void SettingsShapeVatLinesObligationAndPayments()
        {
            // The Guid is filled inside the settings callback, once the session exists, and
            // compared after the import.
            Guid povat = Guid.Empty;
            // FS 1 has two identical 23% lines and one exempt line without VAT, while FZ 1 brings
            // its own payment in EUR by cash.
            var xml = Xml(
                Sprzedaz("FS 1", "<FORMA_PLATNOSCI>Przelew 14</FORMA_PLATNOSCI>", Poz23 + Poz23 + "<POZYCJA><STAWKA_VAT>0</STAWKA_VAT><STATUS_VAT>zwolniona</STATUS_VAT><NETTO>10</NETTO></POZYCJA>"),
                Zakup("FZ 1", "<PLATNOSCI><PLATNOSC><KWOTA_PLAT>5,50</KWOTA_PLAT><WALUTA_PLAT>EUR</WALUTA_PLAT><FORMA_PLATNOSCI_PLAT>gotówka</FORMA_PLATNOSCI_PLAT><TERMIN_PLAT>2026-12-01</TERMIN_PLAT><KIERUNEK>rozchód</KIERUNEK></PLATNOSC></PLATNOSCI>"));
            var (login, _) = Importuj(xml, s =>
            {
                var kasa = KasaModule.GetInstance(s);
                povat = EwidencjaVatModule.GetInstance(s).DefinicjePOVAT.Single().Guid;
                // Merging lines of the same rate turns the two 23% lines into one line of 200 net
                // and 46 VAT.
                Ustaw(s, configImpOptimaV.nazwacbZbijajPozycjeStawkiVat, true);
                Ustaw(s, configImpOptimaV.nazwacbCzyUzywacEwidencji, true);
                // A fixed POVAT definition is chosen, and the Guid of the one existing definition
                // is stored as a string.
                Ustaw(s, configImpOptimaV.nazwacDefinicjaPOV, (int)DefinicjaPOV.WartoscStala);
                Ustaw(s, configImpOptimaV.nazwadefDefinicjaPOVAT_conf, povat.ToString());
                // The mapping is stored as "przelew 14" while the file says "Przelew 14"; the
                // payment below shows they still match.
                MapowaniePlatnosci2.ZapiszGrupyConfig(new List<MapowaniePlatnosci>
                {
                    new MapowaniePlatnosci(s, FiltryImporteraOptima.StandardOptima) { Nazwa = "przelew 14", SposobZaplaty = kasa.SposobyZaplaty.Single(z => z.Nazwa == "przelew"), EwidencjaSP = kasa.EwidencjeSP.WgSymbolu["BANK"] }
                }, s, FiltryImporteraOptima.StandardOptima);
            });

            var dok = Host.Dokumenty(login);
            var s = dok.Single(d => d.Typ == TypDokumentu.SprzedażEwidencja);
            Assert.Equal(new[] { (StatusVAT.Opodatkowana, 23m, 200m, 46m), (StatusVAT.Zwolniona, 0m, 10m, 0m) }, s.Elementy.Select(e => (e.Status, e.Stawka, e.Netto, e.VAT)));
            Assert.Equal(povat, s.DefinicjaPOVAT.Guid);
            var ps = s.Platnosci.Single();
            // 256 = 200 + 46 + 10, and the payment takes the mapped method and register.
            Assert.Equal((256m, KierunekPlatnosci.Przychód, "przelew", "BANK"), (ps.Kwota, ps.Kierunek, ps.SposobZaplaty.Nazwa, ps.EwidencjaSP.Symbol));

            var z = dok.Single(d => d.Typ == TypDokumentu.ZakupEwidencja);
            // Only the sales document gets the fixed POVAT definition.
            Assert.Null(z.DefinicjaPOVAT);
            var pz = z.Platnosci.Single();
            // The payment comes from the file's PLATNOSCI, with 5,50 read as 5.5 EUR. gotówka has
            // no mapping, so no method is set and the register is KASA.
            Assert.Equal((5.5m, "EUR", "2026-12-01", null, "KASA"), (pz.Kwota, pz.Waluta, pz.Termin.ToString(), pz.SposobZaplaty, pz.EwidencjaSP.Symbol));
        }

        /// <summary>
        /// Five parameter types, each paired with the filter whose settings scope the test writes
        /// to.
        /// </summary>
        public static TheoryData<Func<Context, ImportOptimaParams>, FiltryImporteraOptima> ParametryList => new()
        {
            { cx => new ImportOptimaParamsBSOPT(cx), FiltryImporteraOptima.BSOPT },
            { cx => new ImportOptimaParamsComarchTxt(cx), FiltryImporteraOptima.ComarchTxtOptima },
            { cx => new ImportOptimaParamsWFMag(cx), FiltryImporteraOptima.WFMagOptima },
            { cx => new ImportOptimaParamsDBF(cx), FiltryImporteraOptima.DbfOptima },
            { cx => new ImportOptimaParamsSubiekt(cx), FiltryImporteraOptima.SubiektOptima },
        };

        /// <summary>
        /// The list path as the ImportWithParams* entry points run it past their licence check.
        /// </summary>
        [Theory]
        [MemberData(nameof(ParametryList))]
        public void ListPathWritesDocumentsWithPreparedContractors(Func<Context, ImportOptimaParams> parametry, FiltryImporteraOptima filtr)
        {
            var login = new Login();
            var kontrahent = new KontrahentXML { AKRONIM = "KAPPA", ADRESY = new List<AdresXML> { new AdresXML { NAZWA1 = "Kappa", NIP = "4440000044" } } };
            using (var ses = login.CreateSession(false, true))
            {
                // The advanced sales description is written to each filter's own scope, so the
                // document's description shows that the parameters read that scope.
                Host.Ustaw(ses, filtr, configImpOptimaV.nazwaOpisSprzedazZaawansowanePL, "sprzedaż " + filtr);
                // The contractor is saved before the import and its stored Guid kept on the
                // KontrahentXML, so the import gets a contractor that already exists.
                kontrahent.GuidEnova = kontrahent.Save(UstawieniaEnova.GetInstance(ses, filtr, true), ses, new ImportOptimaImportStat(), new Log("test")).Guid;
                ses.Save();
            }
            // PODMIOT names the stored code while NAZWA1 differs, and the document still goes to
            // KAPPA. DATA_WYSTAWIENIA is formatted by DateTime.ToString under pl-PL.
            var rejestr = new RejestrIO(new RejestrSprzedazyVatXML
            {
                NUMER = "L 1", PODMIOT = "KAPPA", NAZWA1 = "inna nazwa", DATA_WYSTAWIENIA = new DateTime(2026, 11, 3).ToString(),
                POZYCJE = new List<PozycjeXML> { new PozycjeXML { STAWKA_VAT = "8", STATUS_VAT = "opodatkowana", NETTO = "10.00", VAT = "0.80" } }
            });
            var session = login.CreateSession(false, true);
            var filter = new FileImportOptima { Session = session, Params = parametry(session.GetEmptyContext()) };
            var stats = new ImportOptimaImportStat();

            new ImportOptimaXmlDocument(filter).Save(stats, new List<RejestrIO> { rejestr }, new List<KontrahentXML> { kontrahent });

            var dok = Host.Dokumenty(login).Single();
            Assert.Equal(("L 1", "KAPPA", "sprzedaż " + filtr, "2026-11-03"), (dok.NumerDokumentu, dok.Podmiot.Kod, dok.Opis, dok.DataDokumentu.ToString()));
            // Pracownicy stays 0 because the prepared contractor is not counted as new.
            Assert.Equal((1, 0), (stats.Documents, stats.Pracownicy));
        }
    }
}
