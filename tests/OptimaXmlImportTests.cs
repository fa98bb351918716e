using System.Linq;
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima.ImportO;
using Soneta.Business;
using Soneta.Core;
using Soneta.CRM;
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
        private static (Login, ImportOptimaImportStat) Importuj(string xml, System.Action<Session> ustaw = null, string encoding = "utf-8")
        {
            var login = new Login();
            var session = login.CreateSession(false, true);
            ustaw?.Invoke(session);
            var prms = new ImportOptimaParams(session.GetEmptyContext()) { ImportSprzedaz = true, ImportZakup = true };
            var stats = new ImportOptimaImportStat();
            Host.Wczytaj(session, prms, Host.Plik(xml, encoding)).Save(stats);
            session.Save();
            return (login, stats);
        }

        private static DokEwidencji[] Dokumenty(Login login) => CoreModule.GetInstance(login.CreateSession(true, false)).DokEwidencja.ToArray();

        [Fact]
        public void ImportsContractorsAndOneDocumentPerRegister()
        {
            var (login, stats) = Importuj(Host.Dane("optima.xml"));

            var alfa = CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci.WgKodu["ALFA"];
            Assert.Equal("Alfa Spółka z o.o.", alfa.Nazwa);
            Assert.Equal("PL525-000-00-01", alfa.EuVAT);
            Assert.Equal(Wojewodztwa.mazowieckie, alfa.Adres.Wojewodztwo);
            Assert.Equal(RodzajPodmiotu.Krajowy, alfa.RodzajPodmiotu);

            var dok = Dokumenty(login);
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
            var platnosc = Assert.Single(s.Platnosci);
            Assert.Equal((177m, "PLN", KierunekPlatnosci.Przychód, "2026-11-19"), (platnosc.Kwota, platnosc.Waluta, platnosc.Kierunek, platnosc.Termin.ToString()));

            var z = dok.Single(d => d.Typ == TypDokumentu.ZakupEwidencja);
            Assert.Equal(("FZ 7/2026", "ZR", "2026-11-01"), (z.NumerDokumentu, z.Definicja.Symbol, z.DataOperacji.ToString()));
            // No PLATNOSCI: one expense for the gross total.
            Assert.Equal((246m, KierunekPlatnosci.Rozchód), (z.Platnosci.Single().Kwota, z.Platnosci.Single().Kierunek));

            Assert.Equal("Zaimportowano Podmiotów: 1.\r\nZaimportowano Dokumentow: 2.".Replace("\r\n", System.Environment.NewLine),
                stats.GetMessageBoxInformation().Text.Split(System.Environment.NewLine).Take(2).Aggregate((a, b) => a + System.Environment.NewLine + b));
        }
    }
}
