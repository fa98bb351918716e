/*
 * Imports a Comarch TXT file into enova. The uploaded stream is decoded as UTF-8, parsed into
 * ComarchModel records, and converted by KonwerterComarchTxt into contractors plus sales and
 * purchase VAT register entries. Contractors not found by code are saved first, each in its own
 * session, and every contractor gets its enova Guid. The documents themselves are imported later
 * by FileImportOptima, once the user fills in ImportOptimaParamsComarchTxt. CreateReader10 must
 * run before ImportFromNamedStream, because it creates the log that contractor saving writes to.
 */
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima.Importery.ComarchTXT.Model;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Business.ImpExp;
using Soneta.CRM;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Text;

namespace PriveTec.ImporterOptima.Importery.ComarchTXT
{
    public class ImporterComarchTxt : ImportFilter, ISessionable
    {

        [Context]
        public Session Session { get; set; }
        public ImportOptimaParams Params { get; set; }

        private Log log;

        public override object CreateReader10()
        {
            log = new Log("Szczegóły Import ComarchTxt Pridarex");
            return QueryContextInformation.Create<NamedStream>(new Func<NamedStream, object>(this.ImportFromNamedStream));
        }

        private object ImportFromNamedStream(NamedStream namedStream)
        {

            var objFile = System.Text.Encoding.UTF8.GetString(namedStream.GetData());

            // The Session property is replaced here, so the contractor lookup below and the
            // FileImportOptima operation both use this new session and the context cx cloned from
            // it.
            Session = Login.CreateSession(false, true, "Szczegóły Import Optima Pridarex");
            Context cx = Context.Empty.Clone(Session);
            string szczegolyNazwaOkna = "Import Optima Pridarex";
            UstawieniaEnova _settings = UstawieniaEnova.GetInstance(Session, EnumTools.FiltryImporteraOptima.ComarchTxtOptima, true);

            KonwerterComarchTxt konwerter = new KonwerterComarchTxt();

            List<ComarchModel> comarchList = ComarchModel.ImportComarchList(objFile);

            List<RejestrIO> listaIORazem = new List<RejestrIO>();
            List<RejestrIO> listaIORSprz = new List<RejestrIO>();
            List<RejestrIO> listaIORZak = new List<RejestrIO>();

            ImportOptimaImportStat stats = new ImportOptimaImportStat();

            List<KontrahentXML> listaKontr = konwerter.KonwertujKontrahent(comarchList);

            List<RejestrSprzedazyVatXML> rejestr = konwerter.KonwertujDoRejestrSprzedazy(comarchList);
            foreach (var r in rejestr)
            {
                listaIORSprz.Add(new RejestrIO(r));
            }

            List<RejestrZakupuVatXML> rejZak = konwerter.KonwertujDoRejestrZakupu(comarchList);
            foreach (var r in rejZak)
            {
                listaIORZak.Add(new RejestrIO(r));
            }

            // Sales entries go first and purchase entries after them, so the combined list keeps
            // that order.
            if (listaIORSprz.Count > 0)
                listaIORazem.AddRange(listaIORSprz);

            if (listaIORZak.Count > 0)
                listaIORazem.AddRange(listaIORZak);


            foreach (var item in listaKontr)
            {
                using (var ses = Session.Login.CreateSession(false, true))
                {
                    // Looks the contractor up by its code ID_ZRODLA. A match only copies its Guid,
                    // while a missing contractor is created through item.Save inside a transaction
                    // and its new Guid is stored, so every item in listaKontr leaves this loop
                    // with GuidEnova set.
                    var kontrahentIstniejacy = ((CRMModule.KontrahentTable)StaticsCRMModule.GetCRM(Session).Kontrahenci).WgKodu[item.ID_ZRODLA];
                    if (kontrahentIstniejacy != null)
                    {
                        item.GuidEnova = kontrahentIstniejacy.Guid;
                    }
                    else
                    {
                        using (ITransaction trans = ses.Logout(true))
                        {
                            var k = item.Save(_settings, ses, stats, log) as Soneta.CRM.Kontrahent;
                            item.GuidEnova = k.Guid;
                            trans.Commit();
                        }
                    }
                    ses.Save();
                }
            }

            var operation = new FileImportOptima() { Session = Session };
            // The import runs only when the parameter form is confirmed. Its closure captures
            // stats, which already holds the contractor results, together with the lists built
            // above.
            QueryContextInformation operation2 = QueryContextInformation.Create<ImportOptimaParamsComarchTxt>(p => operation.ImportWithParamsComarchTxt(cx, p, stats, listaIORazem, listaKontr));
            operation2.Context = cx;
            operation2.Caption = szczegolyNazwaOkna;
            return operation2;
        }

        /// <summary>
        /// The importer is hidden when there is no login; otherwise the CzyWidocznyImportComarchTXT
        /// flag of the general settings decides.
        /// </summary>
        public static bool IsVisible(Context cx)
        {
            if (cx.Login == null) return false;
            else
                return UstawieniaEnova.GetInstance(cx.Login.ConfigSession, EnumTools.FiltryImporteraOptima.GeneralSetting, false).CzyWidocznyImportComarchTXT;
        }
    }

    public class StaticSetting
    {
        public const string FolderViewName = "pridarex.ImportComarchTxt";
        public const string NazwaOknaKomunikatu = "enova365 - pridarex Import ComarchTxt";
        /// <summary>
        /// Eight-digit date pattern: year, month, day.
        /// </summary>
        public const string FormatDateTime = "yyyyMMdd";
    }
}
