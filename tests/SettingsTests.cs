/*
 * Checks how settings are stored and read per importer scope, and how filter visibility follows
 * the general settings. It also checks how payment and definition mappings are saved and read
 * back, and what the import parameters take from settings. Finally it covers the settings pages'
 * fixed information and shows that each import entry point stops at the licence check. Values go
 * in through Host.Ustaw and come out through UstawieniaEnova.GetInstance, or through parameters
 * built after them.
 */
using System;
using System.Linq;
using PriveTec.ImporterOptima;
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Importery.BSOPT;
using PriveTec.ImporterOptima.Importery.BSOPT._config;
using PriveTec.ImporterOptima.Importery.ComarchTXT;
using PriveTec.ImporterOptima.Importery.ComarchTXT._config;
using PriveTec.ImporterOptima.Importery.Ewa;
using PriveTec.ImportWFMag._dodatek._config;
using Soneta.Business;
using Soneta.Core;
using Soneta.Kasa;
using Xunit;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ValueSetForOneImporterIsReadBackForThatImporterOnly()
        {
            var session = new Login().CreateSession(false, true);
            // Three values go into the BSOPT scope only.
            Host.Ustaw(session, FiltryImporteraOptima.BSOPT, configImpOptimaV.nazwaOpisSprzedazGENERAL, "sprzedaż BSOPT");
            Host.Ustaw(session, FiltryImporteraOptima.BSOPT, configImpOptimaV.nazwadefDokS_General, "SPE");
            Host.Ustaw(session, FiltryImporteraOptima.BSOPT, configImpOptimaV.nazwacDataOperacji, (int)DataOperacjiEnum.DataBiezaca);

            var bsopt = UstawieniaEnova.GetInstance(session, FiltryImporteraOptima.BSOPT, true);
            Assert.Equal(("sprzedaż BSOPT", "SPE", DataOperacjiEnum.DataBiezaca), (bsopt.OpisSprzedazGENERAL, bsopt.SDefinicjaGeneral.Symbol, bsopt.DOEcbDataOperacji));

            var optima = UstawieniaEnova.GetInstance(session, FiltryImporteraOptima.StandardOptima, true);
            // The untouched StandardOptima scope gives the defaults sprzedaż, SPT and
            // DataOperacji.
            Assert.Equal(("sprzedaż", "SPT", DataOperacjiEnum.DataOperacji), (optima.OpisSprzedazGENERAL, optima.SDefinicjaGeneral.Symbol, optima.DOEcbDataOperacji));
            // A name never written comes back as the default passed in, here 7.
            Assert.Equal(7, configImpOptima.GetValue(session, "BrakTakiejNazwy", 7, FiltryImporteraOptima.BSOPT));
        }

        [Fact]
        public void FiltersAreVisibleAsTheGeneralSettingsSay()
        {
            var login = new Login();
            // Visibility is read through a context of the config session, where the values below
            // are also written.
            var cx = login.ConfigSession.GetEmptyContext();
            var filtry = new (Func<Context, bool> IsVisible, string Nazwa)[]
            {
                (FileImportOptima.IsVisible, configImpOptimaV.nazwaCzyWidocznyImportOptima),
                (FileImportBSOPT.IsVisible, configImpOptimaV.nazwaCzyWidocznyImportBsopt),
                (ImporterComarchTxt.IsVisible, configImpOptimaV.nazwaCzyWidocznyImportComarchTXT),
                (ImporterEwaTxt.IsVisible, configImpOptimaV.nazwaCzyWidocznyImportEwaTXT),
                (FileImportOptimaZakup.IsVisible, configImpOptimaV.nazwaCzyWidocznyImportOptimaZakup),
            };
            // The general scope is loaded before the first check, and out of the box only the
            // Optima XML import is visible.
            UstawieniaEnova.GetInstance(login.ConfigSession, FiltryImporteraOptima.GeneralSetting, true);
            Assert.Equal(new[] { true, false, false, false, false }, filtry.Select(f => f.IsVisible(cx)));

            foreach (var f in filtry)
                Host.Ustaw(login.ConfigSession, FiltryImporteraOptima.GeneralSetting, f.Nazwa, !f.IsVisible(cx));
            UstawieniaEnova.GetInstance(login.ConfigSession, FiltryImporteraOptima.GeneralSetting, true);
            Assert.Equal(new[] { false, true, true, true, true }, filtry.Select(f => f.IsVisible(cx)));
            // A context without a session gives false for the Optima filter.
            Assert.False(FileImportOptima.IsVisible(Context.Empty));

            // The purchase import also counts as visible when only its own scope says so.
            var drugi = new Login();
            // A fresh Login has nothing written in the general scope, only the OptimaZakup scope
            // flag.
            Host.Ustaw(drugi.ConfigSession, FiltryImporteraOptima.OptimaZakup, configImpOptimaV.nazwaCzyWidocznyImportOptimaZakup, true);
            Assert.True(FileImportOptimaZakup.IsVisible(drugi.ConfigSession.GetEmptyContext()));
        }

        [Fact]
        public void MappingsSavedOnCommitAreReadBackBySettings()
        {
            var session = new Login().CreateSession(false, true);
            var cx = session.GetEmptyContext();
            var kasa = KasaModule.GetInstance(session);
            var przelew = kasa.SposobyZaplaty.Single(z => z.Nazwa == "przelew");
            var bank = kasa.EwidencjeSP.WgSymbolu["BANK"];
            var platnosc = new MapowaniePlatnosci(session, FiltryImporteraOptima.BSOPT) { Nazwa = "Przelew 14 dni", SposobZaplaty = przelew, EwidencjaSP = bank };
            var definicja = new MapowanieDefinicjeOptima(session, FiltryImporteraOptima.BSOPT) { Typ = TypDokumentu.ZakupEwidencja, DefinicjaNazwa = "Faktura" };
            // Both BSOPT mapping lists are put into the context: payment mappings and definition
            // mappings.
            cx.Set(new ArrayListOPTIMABSOPT { platnosc });
            cx.Set(new ArrayListDefMapOPTIMABSOPT { definicja });

            // Committing on the payment mapping returns null and saves both lists, as the reads
            // below show.
            Assert.Null(platnosc.OnCommitting(cx));

            var u = UstawieniaEnova.GetInstance(session, FiltryImporteraOptima.BSOPT, true);
            var p = Assert.Single(u.MapowaniePlat);
            Assert.Equal(("Przelew 14 dni", przelew, bank), (p.Nazwa, p.SposobZaplaty, p.EwidencjaSP));
            var d = Assert.Single(u.MapowanieDefinicjeDok);
            Assert.Equal((TypDokumentu.ZakupEwidencja, "Faktura", true), (d.Typ, d.DefinicjaNazwa, d.Uzywaj));
            // Nothing saved under BSOPT shows in the DbfOptima scope.
            Assert.Empty(UstawieniaEnova.GetInstance(session, FiltryImporteraOptima.DbfOptima, true).MapowaniePlat);

            // The Comarch TXT and Ewa TXT payment mappings are kept apart.
            foreach (var filtr in new[] { FiltryImporteraOptima.ComarchTxtOptima, FiltryImporteraOptima.EwaTxtOptima })
                MapowaniePlatnosci2.ZapiszGrupyConfig(new System.Collections.Generic.List<MapowaniePlatnosci> { new MapowaniePlatnosci(session, filtr) { Nazwa = filtr.ToString(), SposobZaplaty = przelew } }, session, filtr);
            // The Ewa save, made after the Comarch one, leaves the Comarch scope with its single
            // entry.
            Assert.Equal("ComarchTxtOptima", Assert.Single(UstawieniaEnova.GetInstance(session, FiltryImporteraOptima.ComarchTxtOptima, true).MapowaniePlat).Nazwa);
        }

        [Fact]
        public void ImportParametersTakeTheSettingsAndReloadOnTypeChange()
        {
            var session = new Login().CreateSession(false, true);
            // The DBF scope gets sales switched on, a sales PL definition and a purchase
            // description, with advanced definitions off.
            Host.Ustaw(session, FiltryImporteraOptima.DbfOptima, configImpOptimaV.nazwaImportujSprzedaz, true);
            Host.Ustaw(session, FiltryImporteraOptima.DbfOptima, configImpOptimaV.nazwadefDokS_PL, "SPE");
            Host.Ustaw(session, FiltryImporteraOptima.DbfOptima, configImpOptimaV.nazwaOpisZakupZaawansowanePL, "zakup DBF");
            Host.Ustaw(session, FiltryImporteraOptima.DbfOptima, configImpOptimaV.nazwaBoolZaawansDef, false);

            var p = new ImportOptimaParamsDBF(session.GetEmptyContext());
            Assert.Equal((true, false, false), (p.ImportSprzedaz, p.ImportZakup, p.BoolZaawansDef));
            // Purchase definitions that were not written, PL and advance alike, come out as ZR.
            Assert.Equal(("SPE", "ZR", "zakup DBF", "ZR"), (p.SprzedazDefinicjaPL.Symbol, p.ZakupDefinicjaPL.Symbol, p.OpisZakupPL, p.ZakupDefinicjaPL_Zaliczkowa.Symbol));
            Assert.Equal((true, false, true), (p.WidocznoscZaawansowane(), p.WidocznoscGeneral(), p.WidocznoscZaawansowaneKor()));
            // The definitions offered for sales PL are FV and FVK, and the purchase export
            // correction list offers FZ.
            Assert.Equal(new[] { "FV", "FVK" }, p.GetListSprzedazDefinicjaPL().Rows.Cast<DefinicjaDokumentu>().Select(d => d.Symbol));
            Assert.Equal(new[] { "FZ" }, p.GetListZakupDefinicjaEKSPORT_K().Rows.Cast<DefinicjaDokumentu>().Select(d => d.Symbol));

            p.OpisZakupPL = "zmieniony";
            p.ImportSprzedaz = false;
            // Setting Typ reloads from the settings, so the changed description and sales flag go
            // back to the stored values.
            p.Typ = TypDokumentu.FZ;
            Assert.Equal(("zakup DBF", true), (p.OpisZakupPL, p.ImportSprzedaz));
        }

        [Fact]
        public void SettingsPagesShowTheirImporterAndVersion()
        {
            var cx = new Login().ConfigSession.GetEmptyContext();
            var bsopt = new configImpOptimaBSOPT(cx);
            var comarch = new configImpComarchTxt(cx);
            var wfmag = new configImpWFMag(cx);

            // Each settings page reports its own importer scope.
            Assert.Equal((FiltryImporteraOptima.BSOPT, FiltryImporteraOptima.ComarchTxtOptima, FiltryImporteraOptima.ImportWFMag), (bsopt.FiltrOptima, comarch.FiltrOptima, wfmag.FiltrOptima));
            Assert.StartsWith("Wersja: 1.0.0", bsopt.info2.Wersja);
            Assert.Equal(("Aktualizacja: 2023-12-28 00:00", "Copyright © PriveTec"), (comarch.info3.Aktualizacja, comarch.info3.Copyright));
            // WersjaDzien is read statically from InfoCompilation3.
            Assert.Equal(("Menedżer dodatku", "20231228"), (wfmag.info3.Opis, InfoCompilation3.WersjaDzien));
        }

        [Fact]
        public void EveryImportRefusesWithoutLicenceBeforeReadingAnything()
        {
            var session = new Login().CreateSession(false, true);
            var cx = session.GetEmptyContext();
            // No Params are set on the filter, and every call below passes nulls for its inputs;
            // the licence message comes first regardless.
            var f = new FileImportOptima { Session = session };
            var importy = new Func<object>[]
            {
                () => f.ImportWithParams(new ImportOptimaParams(cx), null),
                () => f.ImportWithParamsDBF(cx, new ImportOptimaParamsDBF(cx), null, null, null),
                () => f.ImportWithParamsSubiekt(cx, new ImportOptimaParamsSubiekt(cx), null, null, null),
                () => f.ImportWithParamsWFMag(cx, new ImportOptimaParamsWFMag(cx), null, null, null),
                () => f.ImportWithParamsComarchTxt(cx, new ImportOptimaParamsComarchTxt(cx), null, null, null),
                () => f.ImportWithParamsOptimaZakup(cx, new ImportOptimaParamsOptimaZakup(cx), null),
                () => f.ImportWithParamsBSOPT(cx, new ImportOptimaParamsBSOPT(cx), null, null, null),
                () => f.ImportWithParamsEwaTxt(cx, new ImportOptimaParamsEwaTxt(cx), null, null, null),
            };

            // Each message is the common text plus a module suffix; ImportWithParams and
            // ImportWithParamsOptimaZakup add no suffix.
            Assert.Equal(new[] { "", ".DBF", ".Subiekt", ".WFMag", ".ComarchTxt", "", ".BSOPT", ".EwaTxt" }.Select(m => "Brak licencji na moduł PriveTec.ImporterOptima" + m),
                importy.Select(i => Assert.Throws<Exception>(i).Message));
        }
    }
}
