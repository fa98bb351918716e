/*
 * Checks the Ewa TXT converter on its own, then the Ewa filter's file step followed by the save
 * its entry point runs past the licence check, and finally the parameters of the Optima purchase
 * import. Registers are compared by the string fields the converter writes. Line amounts use a
 * decimal point, while payment amounts use a comma.
 */
using System.Linq;
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Importery.Ewa;
using PriveTec.ImporterOptima.Importery.Ewa.Model;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.CRM;
using Xunit;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.Tests
{
    public class EwaAndOptimaZakupTests
    {
        [Fact]
        public void EwaFileGivesItsRegisters()
        {
            var ewa = EwaModel.ImportEwaList(Host.Dane("ewa.txt"));
            var konwerter = new KonwerterEwaTxt();

            var s = konwerter.KonwertujDoRejestrSprzedazy(ewa).Single();
            Assert.Equal(("EW/1/2026", "DELTA", "Krótka", "9", "8880000004"), (s.NUMER, s.PODMIOT, s.ULICA, s.NR_DOMU, s.NIP));
            // The exempt group is kept; the all-zero groups give no line; the payment is the lines' gross sum.
            Assert.Equal(new[] { ("23", "opodatkowana", "200.00", "46.00"), ("8", "opodatkowana", "100.00", "8.00"), ("zw", "zwolniona", "30.00", "0.00") },
                s.POZYCJE.Select(p => (p.STAWKA_VAT, p.STATUS_VAT, p.NETTO, p.VAT)));
            var ps = s.PLATNOSCI.Single();
            // The payment amount is 200 + 46 + 100 + 8 + 30 = 384, written with a comma, and the
            // due date is written as yyyy-MM-dd.
            Assert.Equal(("384,00", "2026-11-26", "przychód"), (ps.KWOTA_PLAT, ps.TERMIN_PLAT, ps.KIERUNEK));

            // Only all-zero groups: the placeholder line, and the payment from it.
            var z = konwerter.KonwertujDoRejestrZakupu(ewa).Single();
            Assert.Equal(("EZ/5/2026", "13.11.2026 00:00:00"), (z.NUMER, z.DATA_WYSTAWIENIA));
            // The placeholder line has net 1.00 and VAT 0.0 with status nie podlega, which is why
            // the purchase payment below is 1,00.
            Assert.Equal(("0", "nie podlega", "1.00", "0.0"), z.POZYCJE.Select(p => (p.STAWKA_VAT, p.STATUS_VAT, p.NETTO, p.VAT)).Single());
            Assert.Equal(("1,00", "rozchód"), (z.PLATNOSCI.Single().KWOTA_PLAT, z.PLATNOSCI.Single().KIERUNEK));

            // A street of two words keeps both.
            Assert.Equal(new[] { ("DELTA", "Delta Sp. j.", "Krótka", "9", "Gdańsk"), ("EPSI", "Epsilon SA", "Plac Wolności", "1", "Łódź") },
                konwerter.KonwertujKontrahent(ewa).Select(k => (k.AKRONIM, k.GetNazwaKontrahenta, k.ADRESY[0].ULICA, k.ADRESY[0].NR_DOMU, k.GetMiejscowosc)));
        }

        [Fact]
        public void EwaFilterSavesContractorsAndItsRegistersBecomeDocuments()
        {
            var login = new Login();
            var pytanie = Host.KrokPliku(new ImporterEwaTxt { Login = login }, "ewa.txt");

            Assert.Equal(typeof(ImportOptimaParamsEwaTxt), pytanie.Type);
            var kontrahenci = CRMModule.GetInstance(login.CreateSession(true, false)).Kontrahenci;
            // Both contractors exist before any register is saved, so the file step wrote them.
            Assert.All(new[] { "DELTA", "EPSI" }, kod => Assert.NotNull(kontrahenci.WgKodu[kod]));

            // Past ImportWithParamsEwaTxt's licence check.
            var ewa = EwaModel.ImportEwaList(Host.Dane("ewa.txt"));
            var konwerter = new KonwerterEwaTxt();
            var rejestry = konwerter.KonwertujDoRejestrSprzedazy(ewa).Select(r => new RejestrIO(r)).Concat(konwerter.KonwertujDoRejestrZakupu(ewa).Select(r => new RejestrIO(r)));
            var stats = Host.ZaLicencja(login, new ImportOptimaParamsEwaTxt(pytanie.Context), rejestry, konwerter.KonwertujKontrahent(ewa));

            // Each document's gross sum matches its register's payment: 384 for the sale and 1 for
            // the placeholder purchase.
            Assert.Equal(new[] { ("EW/1/2026", "DELTA", 384m), ("EZ/5/2026", "EPSI", 1m) },
                Host.Dokumenty(login).Select(d => (d.NumerDokumentu, d.Podmiot.Kod, d.Elementy.Sum(e => e.Netto + e.VAT))));
            // Pracownicy stays 0 because both contractors were already stored by the file step.
            Assert.Equal((2, 0), (stats.Documents, stats.Pracownicy));
        }

        [Fact]
        public void OptimaZakupParametersTakeTheCompanyNipAndTheStoredSupplier()
        {
            var session = new Login().CreateSession(false, true);
            var dostawca = new Kontrahent { Kod = "DOST" };
            CRMModule.GetInstance(session).Kontrahenci.AddRow(dostawca);
            // The supplier code goes into the OptimaZakup scope before the parameters are built,
            // and the parameters resolve it to the stored row.
            Host.Ustaw(session, FiltryImporteraOptima.OptimaZakup, configImpOptimaV.nazwaDefaultKontrahentZakupowyKod, "DOST");

            var p = new ImportOptimaParamsOptimaZakup(session.GetEmptyContext());

            // SzukanyNIP is filled even though no setting for it was written, and ImportZakup
            // comes out true without being set.
            Assert.Equal(("1234563218", dostawca, true), (p.SzukanyNIP, p.KontrahentZakupowy, p.ImportZakup));
            Assert.Contains(dostawca, p.GetListKontrahentZakupowy());
        }
    }
}
