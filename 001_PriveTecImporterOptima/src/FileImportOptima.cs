/*
 * Imports accounting register data into the business session through ImportOptimaXmlDocument, with
 * one entry point per source format. The file path runs CreateReader10, which asks for a stream.
 * ImportFromNamedStream then opens a session and asks for ImportOptimaParams, and ImportWithParams
 * parses the XML, saves it and commits. The list-based entry points skip parsing: they keep the
 * already-read registers whose type matches the sales or purchase flags and pass them, with the
 * contractors, to Save. ImportWithParamsOptimaZakup parses a file and turns the matching sales
 * entries into purchase entries before saving. Each entry point checks a licence and sets Params
 * before building the document object.
 */
using Soneta.Business.ImpExp;
using Soneta.Business;
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Tools;
using System.Xml;
using System.Xml.Serialization;
using Soneta.Types;
using System.IO;
using Soneta.CRM;
using Soneta.Core;
using Soneta.Kasa;
using PriveTec.ImporterOptima.ImportO;

namespace PriveTec.ImporterOptima
{
    /// <summary>
    /// An import filter whose work is split across chained context queries, with the session,
    /// parameters and parsed XML kept on the instance between steps.
    /// </summary>
    public class FileImportOptima : ImportFilter, ISessionable
    {
        /// <summary>
        /// Detail log, created anew by CreateReader10 on each file import.
        /// </summary>
        Log log;

        /// <summary>
        /// Filled from the calling context because of [Context]. ImportFromNamedStream replaces it
        /// with a newly created session. ImportWithParams, ImportWithParamsOptimaZakup and the
        /// settings lookups of the list-based entry points use whatever session is here at that
        /// moment.
        /// </summary>
        [Context]
        public Session Session { get; set; }
        /// <summary>
        /// Set by every entry point before the document object is built. Each entry point's params
        /// type is assignable to ImportOptimaParams, so this one property serves all formats.
        /// </summary>
        public ImportO.ImportOptimaParams Params { get; set; }
        /// <summary>
        /// Holds whatever WczytajXml returned in the file-based paths, null included.
        /// </summary>
        public XmlDocument DokXML { get; set; }

        /// <summary>
        /// Entry point of the file filter: it starts a new log and returns a query that first asks
        /// for a named stream, then continues in ImportFromNamedStream.
        /// </summary>
        public override object CreateReader10()
        {
            log = new Log("Szczegóły Import Optima Pridarex");
            return QueryContextInformation.Create<NamedStream>(ImportFromNamedStream);
        }

        /// <summary>
        /// Second step of the chain: it opens a new session and returns a further query for
        /// ImportOptimaParams. The lambda captures the stream, so the answer reaches
        /// ImportWithParams together with that same stream.
        /// </summary>
        private object ImportFromNamedStream(NamedStream namedStream)
        {
            byte[] bytes = namedStream.GetData();

            // The new session replaces the injected one, so the Session.Save in ImportWithParams
            // commits this session rather than the caller's.
            Session = Login.CreateSession(false, true, "Szczegóły Import Optima Pridarex");

            // The params query runs in a copy of an empty context bound to the new session, not in
            // the caller's context.
            var context = Context.Empty.Clone(Session);
            string caption = "Import Optima Pridarex";

            var obj = QueryContextInformation.Create<ImportOptimaParams>(p => ImportWithParams(p, namedStream));
            obj.Context = context;
            obj.Caption = caption;

            return obj;
        }

        /// <summary>
        /// Final step of the file path: it parses the stream, lets the document object save what it
        /// read, commits the session and returns the summary built from stats.
        /// </summary>
        public object ImportWithParams(ImportOptimaParams prms, NamedStream namedStream)
        {
            Params = prms;

            // The licence is checked before any parsing or saving, against the context carried by
            // the params.
            _licence.LicenceAddons.CheckLicence(Params.Context);

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);

            // An exception from reading or parsing ends the import with its message, before Save.
            try
            {
                DokXML = dokIO.WczytajXml(namedStream);
                // If WczytajXml returns null, ReadXml is skipped, but Save and the session commit
                // still run.
                if (DokXML != null)
                {
                    dokIO.ReadXml(DokXML);
                }
            }
            catch (Exception)
            {
                throw;
            }

            // A fresh stats object is created for each run; Save receives it and its summary
            // becomes the return value.
            ImportOptimaImportStat stats = new ImportOptimaImportStat();
            dokIO.Save(stats);
            // The commit follows Save, so changes Save makes in the session are included in it.
            Session.Save();
            return stats.GetMessageBoxInformation();
        }

        /* import z Comarch Dbf */
        public object ImportWithParamsDBF(Context cx, ImportOptimaParamsDBF prms, ImportOptimaImportStat stats, List<Model.RejestrIO> rejestry, List<Model.KontrahentXML> listaKontr)
        {
            // The list-based entry points share one shape: a licence check for their format, a
            // settings lookup, register selection by direction, Save, then a commit of cx.Session.
            _licence.LicenceAddons.CheckLicenceDBF(cx);
            // Settings for this format are read from this.Session, the injected session, while the
            // commit below goes to cx.Session.
            var Data = _config.model.UstawieniaEnova.GetInstance(this.Session, _config.model.EnumTools.FiltryImporteraOptima.DbfOptima);

            // Stored before the document object is built, so Params holds these flags while Save
            // runs.
            Params = prms;

            // Sales registers are added before purchase ones. With 2 sales and 3 purchase
            // registers and both flags set, the list holds 5 with sales first. With only
            // ImportZakup it holds the 3 purchase ones. With neither flag it is empty, and Save
            // still runs.
            List<Model.RejestrIO> zaznaczoneRejestry = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestryZakup = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestrySprzedaz = new List<Model.RejestrIO>();
            if (Params.ImportSprzedaz)
            {//wybrano rejestry sprzedaży
                // TypDok and the enum are compared as ints, so a register whose type is neither
                // Sprzedaz nor Zakup is dropped whichever flags are set.
                rejestrySprzedaz = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Sprzedaz).ToList();
            }

            if (Params.ImportZakup)
            {//wybrano zakup
                rejestryZakup = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Zakup).ToList();
            }
            if (rejestrySprzedaz.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestrySprzedaz);
            }
            if (rejestryZakup.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestryZakup);
            }

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);
            // listaKontr is passed through unfiltered, whatever the flags.
            dokIO.Save(stats, zaznaczoneRejestry, listaKontr);
            // These entry points commit the caller's session themselves after Save, as
            // ImportWithParams does with its own session.
            cx.Session.Save();
            return stats.GetMessageBoxInformation();

        }

        /* import z Subiekt Optima */
        public object ImportWithParamsSubiekt(Context cx, ImportOptimaParamsSubiekt prms, ImportOptimaImportStat stats, List<Model.RejestrIO> rejestry, List<Model.KontrahentXML> listaKontr)
        {
            // Follows the same steps as ImportWithParamsDBF, with its own licence check and
            // settings filter.
            _licence.LicenceAddons.CheckLicenceSubiekt(cx);
            var Data = _config.model.UstawieniaEnova.GetInstance(this.Session, _config.model.EnumTools.FiltryImporteraOptima.SubiektOptima);

            Params = prms;

            List<Model.RejestrIO> zaznaczoneRejestry = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestryZakup = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestrySprzedaz = new List<Model.RejestrIO>();
            // Selection by direction follows the same rules and order as in ImportWithParamsDBF:
            // sales first, then purchases.
            if (Params.ImportSprzedaz)
            {//wybrano rejestry sprzedaży
                rejestrySprzedaz = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Sprzedaz).ToList();
            }

            if (Params.ImportZakup)
            {//wybrano zakup
                rejestryZakup = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Zakup).ToList();
            }
            if (rejestrySprzedaz.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestrySprzedaz);
            }
            if (rejestryZakup.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestryZakup);
            }

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);
            dokIO.Save(stats, zaznaczoneRejestry, listaKontr);
            cx.Session.Save();
            return stats.GetMessageBoxInformation();

        }

        /* import z WF-Mag Optima */
        public object ImportWithParamsWFMag(Context cx, ImportOptimaParamsWFMag prms, ImportOptimaImportStat stats, List<Model.RejestrIO> rejestry, List<Model.KontrahentXML> listaKontr)
        {
            // Same steps as ImportWithParamsDBF, with this format's licence check and settings
            // filter; selection and commit work alike.
            _licence.LicenceAddons.CheckLicenceWFMag(cx);
            var Data = _config.model.UstawieniaEnova.GetInstance(this.Session, _config.model.EnumTools.FiltryImporteraOptima.WFMagOptima);

            Params = prms;

            List<Model.RejestrIO> zaznaczoneRejestry = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestryZakup = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestrySprzedaz = new List<Model.RejestrIO>();
            if (Params.ImportSprzedaz)
            {//wybrano rejestry sprzedaży
                rejestrySprzedaz = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Sprzedaz).ToList();
            }

            if (Params.ImportZakup)
            {//wybrano zakup
                rejestryZakup = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Zakup).ToList();
            }
            if (rejestrySprzedaz.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestrySprzedaz);
            }
            if (rejestryZakup.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestryZakup);
            }

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);
            dokIO.Save(stats, zaznaczoneRejestry, listaKontr);
            cx.Session.Save();
            return stats.GetMessageBoxInformation();

        }

        /* import z Comarch z TXT */
        public object ImportWithParamsComarchTxt(Context cx, ImportOptimaParamsComarchTxt prms, ImportOptimaImportStat stats, List<Model.RejestrIO> rejestry, List<Model.KontrahentXML> listaKontr)
        {
            // Again the DBF steps, differing only in the licence check and the settings filter
            // used.
            _licence.LicenceAddons.CheckLicenceComarchTxt(cx);
            var Data = _config.model.UstawieniaEnova.GetInstance(this.Session, _config.model.EnumTools.FiltryImporteraOptima.ComarchTxtOptima);

            Params = prms;

            List<Model.RejestrIO> zaznaczoneRejestry = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestryZakup = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestrySprzedaz = new List<Model.RejestrIO>();
            if (Params.ImportSprzedaz)
            {//wybrano rejestry sprzedaży
                rejestrySprzedaz = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Sprzedaz).ToList();
            }

            if (Params.ImportZakup)
            {//wybrano zakup
                rejestryZakup = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Zakup).ToList();
            }
            if (rejestrySprzedaz.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestrySprzedaz);
            }
            if (rejestryZakup.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestryZakup);
            }

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);
            dokIO.Save(stats, zaznaczoneRejestry, listaKontr);
            cx.Session.Save();
            return stats.GetMessageBoxInformation();

        }

        /* import zakup z Optima */
        public object ImportWithParamsOptimaZakup(Context cx, ImportOptimaParamsOptimaZakup prms, NamedStream namedStream)
        {
            // Uses the general licence check, as the file path does, rather than a format-specific
            // one.
            _licence.LicenceAddons.CheckLicence(cx);

            // Both inputs are required before parsing: the NIP picks which sales entries are
            // taken, and the contractor's Kod becomes the PODMIOT of every converted entry.
            if (prms.SzukanyNIP.IsNullOrEmpty()) throw new Exception("Nie znaleziono Nipu firmy");
            if (prms.KontrahentZakupowy == null) throw new Exception("Nie wybrano kontrahenta zakupowego");
            // Both directions are switched on for the parse. ImportSprzedaz is turned off again
            // just before Save, once the sales entries have been converted.
            prms.ImportSprzedaz = true;
            prms.ImportZakup = true;
            Params = prms;

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);

            // As in ImportWithParams, a parse error ends the import with its message.
            try
            {
                DokXML = dokIO.WczytajXml(namedStream);
                if (DokXML != null)
                    dokIO.ReadXml(DokXML);
            }
            catch { throw; }

            // The searched NIP and each entry's NIP pass through the same FormatujNIP call, so the
            // match compares formatted forms. A file with 3 sales entries, 2 of them carrying the
            // searched NIP, yields 2 purchase entries, and the third is dropped.
            string szukanyNip = Model.KontrahentXML.FormatujNIP(prms.SzukanyNIP, "", false, false);
            List<Model.RejestrSprzedazyVatXML> listaRejestruSprzedazyDokumentu = dokIO.CtnRejestrSprzedazy.Where(r => Model.KontrahentXML.FormatujNIP(r.NIP, "", false, false) == szukanyNip).ToList();
            // The sales list is emptied, so none of the original sales entries stay on the
            // document object for Save.
            dokIO.CtnRejestrSprzedazy = new List<Model.RejestrSprzedazyVatXML>();




            /* przekonwertowanie rejestru sprzedaży na rejestr zakupu */
            List<Model.RejestrZakupuVatXML> rejestryZakupu = new List<Model.RejestrZakupuVatXML>();
            foreach (Model.RejestrSprzedazyVatXML rs in listaRejestruSprzedazyDokumentu)
            {
                // Apart from DATA_SPRZEDAZY, every field is read through the ExtenderRejestrVat
                // view of the entry.
                var r = rs as Model.ExtenderRejestrVat;

                // Fields are copied by name, with three exceptions: the sale date becomes the
                // purchase date, DATA_WPLYWU is left empty, and PODMIOT is the chosen purchase
                // contractor's Kod.
                var rz = new Model.RejestrZakupuVatXML()
                {
                    DATA_ZAKUPU = rs.DATA_SPRZEDAZY,
                    DATA_KURSU = r.DATA_KURSU,
                    DATA_KURSU_2 = r.DATA_KURSU_2,
                    DATA_WPLYWU = "",
                    DATA_WYSTAWIENIA = r.DATA_WYSTAWIENIA,
                    DEKLARACJA_VAT7 = r.DEKLARACJA_VAT7,
                    DEKLARACJA_VATUE = r.DEKLARACJA_VATUE,
                    DETALICZNA = r.DETALICZNA,
                    DODATKOWE = r.DODATKOWE,
                    EKSPORT = r.EKSPORT,
                    FINALNY = r.FINALNY,
                    FISKALNA = r.FISKALNA,
                    FORMA_PLATNOSCI = r.FORMA_PLATNOSCI,
                    GMINA = r.GMINA,
                    IDENTYFIKATOR_KSIEGOWY = r.IDENTYFIKATOR_KSIEGOWY,
                    IDENTYFIKATOR_PLATNOSCI = r.IDENTYFIKATOR_PLATNOSCI,
                    ID_ZRODLA = r.ID_ZRODLA,
                    KATEGORIA = r.KATEGORIA,
                    KIERUNEK_PLAT = r.KIERUNEK_PLAT,
                    KOREKTA = r.KOREKTA,
                    KOREKTA_NUMER = r.KOREKTA_NUMER,
                    KRAJ = r.KRAJ,
                    KURS_DO_KSIEGOWANIA = r.KURS_DO_KSIEGOWANIA,
                    KURS_WALUTY = r.KURS_WALUTY,
                    KURS_WALUTY_2 = r.KURS_WALUTY_2,
                    KWOTA_PLAT = r.KWOTA_PLAT,
                    KWOTA_PLAT_PLN = r.KWOTA_PLAT_PLN,
                    MIASTO = r.MIASTO,
                    NAZWA1 = r.NAZWA1,
                    NAZWA2 = r.NAZWA2,
                    NAZWA3 = r.NAZWA3,
                    NAZWA_PELNA = r.NAZWA_PELNA,
                    NAZWA_SKROCONA = r.NAZWA_SKROCONA,
                    NIP_KRAJ = r.NIP_KRAJ,
                    NOTOWANIE_WALUTY_ILE = r.NOTOWANIE_WALUTY_ILE,
                    NOTOWANIE_WALUTY_ILE_2 = r.NOTOWANIE_WALUTY_ILE_2,
                    NOTOWANIE_WALUTY_ZA_ILE = r.NOTOWANIE_WALUTY_ZA_ILE,
                    NOTOWANIE_WALUTY_ZA_ILE_2 = r.NOTOWANIE_WALUTY_ZA_ILE_2,
                    NR_LOKALU = r.NR_LOKALU,
                    PLATNOSCI = r.PLATNOSCI,
                    POCZTA = r.POCZTA,
                    POWIAT = r.POWIAT,
                    ULICA = r.ULICA,
                    WALUTA = r.WALUTA,
                    WEWNETRZNA = r.WEWNETRZNA,
                    POZYCJE = r.POZYCJE,
                    KODY_JPK = r.KODY_JPK,
                    KOD_POCZTOWY = r.KOD_POCZTOWY,
                    MODUL = r.MODUL,
                    NIP = r.NIP,
                    NR_DOMU = r.NR_DOMU,
                    NUMER = r.NUMER,
                    OPIS = r.OPIS,
                    REJESTR = r.REJESTR,
                    ROLNIK = r.ROLNIK,
                    TERMIN = r.TERMIN,
                    TYP = r.TYP,
                    TYP_PODMIOTU = r.TYP_PODMIOTU,
                    WOJEWODZTWO = r.WOJEWODZTWO,
                    PODMIOT = prms.KontrahentZakupowy.Kod,
                };
                rejestryZakupu.Add(rz);
            }

            // Purchase entries parsed from the file are replaced, not merged, so only the
            // converted entries are left to save.
            dokIO.CtnRejestrZakupu = rejestryZakupu;
            // Contractors from the file are discarded too; the converted entries refer only to the
            // chosen purchase contractor, through PODMIOT.
            dokIO.CtnKontrahenci = new List<Model.KontrahentXML>();
            ImportOptimaImportStat stats = new ImportOptimaImportStat();
            Params.ImportSprzedaz = false;
            // The session is saved after Save, as in the list-based entry points.
            dokIO.Save(stats);
            // Commits this.Session, whereas the list-based entry points commit cx.Session.
            Session.Save();

            return stats.GetMessageBoxInformation();
        }

        /* import z Comarch POS  */
        public object ImportWithParamsBSOPT(Context cx, ImportOptimaParamsBSOPT prms, ImportOptimaImportStat stats, List<Model.RejestrIO> rejestry, List<Model.KontrahentXML> listaKontr)
        {
            // The DBF steps once more, with the licence check and settings filter of this format.
            _licence.LicenceAddons.CheckLicenceBSOPT(cx);
            var Data = _config.model.UstawieniaEnova.GetInstance(this.Session, _config.model.EnumTools.FiltryImporteraOptima.BSOPT);

            Params = prms;

            List<Model.RejestrIO> zaznaczoneRejestry = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestryZakup = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestrySprzedaz = new List<Model.RejestrIO>();
            if (Params.ImportSprzedaz)
            {//wybrano rejestry sprzedaży
                rejestrySprzedaz = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Sprzedaz).ToList();
            }

            if (Params.ImportZakup)
            {//wybrano zakup
                rejestryZakup = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Zakup).ToList();
            }
            if (rejestrySprzedaz.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestrySprzedaz);
            }
            if (rejestryZakup.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestryZakup);
            }

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);
            dokIO.Save(stats, zaznaczoneRejestry, listaKontr);
            cx.Session.Save();
            return stats.GetMessageBoxInformation();

        }

        /* import Ewa TXT */
        public object ImportWithParamsEwaTxt(Context cx, ImportOptimaParamsEwaTxt prms, ImportOptimaImportStat stats, List<Model.RejestrIO> rejestry, List<Model.KontrahentXML> listaKontr)
        {
            // Same flow as ImportWithParamsDBF; only the licence check and the settings filter
            // differ.
            _licence.LicenceAddons.CheckLicenceEwaTxt(cx);
            var Data = _config.model.UstawieniaEnova.GetInstance(this.Session, _config.model.EnumTools.FiltryImporteraOptima.EwaTxtOptima);

            Params = prms;

            List<Model.RejestrIO> zaznaczoneRejestry = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestryZakup = new List<Model.RejestrIO>();
            List<Model.RejestrIO> rejestrySprzedaz = new List<Model.RejestrIO>();
            if (Params.ImportSprzedaz)
            {//wybrano rejestry sprzedaży
                rejestrySprzedaz = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Sprzedaz).ToList();
            }

            if (Params.ImportZakup)
            {//wybrano zakup
                rejestryZakup = rejestry.Where(r => (int)r.TypDok == (int)Model.RejestrIO.TypDokument.Zakup).ToList();
            }
            if (rejestrySprzedaz.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestrySprzedaz);
            }
            if (rejestryZakup.Count > 0)
            {
                zaznaczoneRejestry.AddRange(rejestryZakup);
            }

            ImportOptimaXmlDocument dokIO = new ImportOptimaXmlDocument(this);
            dokIO.Save(stats, zaznaczoneRejestry, listaKontr);
            cx.Session.Save();
            return stats.GetMessageBoxInformation();

        }

        /// <summary>
        /// Returns false when the context has no login. Otherwise it returns the
        /// CzyWidocznyImportOptima flag read from the general settings in the login's configuration
        /// session.
        /// </summary>
        public static bool IsVisible(Context cx)
        {
            if (cx.Login == null)
                return false;
            return _config.model.UstawieniaEnova.GetInstance(cx.Login.ConfigSession, _config.model.EnumTools.FiltryImporteraOptima.GeneralSetting).CzyWidocznyImportOptima;
        }
    }
}
