/*
 * Reads an Ewa text file as UTF-8 and converts it in full as soon as the stream arrives: records
 * become contractors and sale and purchase register entries, and any contractor not yet known is
 * stored. Only then does it ask for import parameters. The parameter step receives the prepared
 * lists, the shared stats and the context, so the file is not read again. The log is created in
 * CreateReader10, before any stream is handled, and contractor saving writes to it.
 */
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima.Importery.Ewa.Model;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Business.ImpExp;
using Soneta.CRM;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PriveTec.ImporterOptima.Importery.Ewa
{
    /// <summary>
    /// Import filter that reads an Ewa text file, creates any missing contractors, and then shows
    /// the parameter step for the register import.
    /// </summary>
    public class ImporterEwaTxt : ImportFilter, ISessionable
    {
        [Context]
        public Session Session { get; set; }

        private Log log;

        public override object CreateReader10()
        {
            log = new Log("Szczegóły Import EwaTxt Pridarex");
            return QueryContextInformation.Create<NamedStream>(ImportFromNamedStream);
        }

        private object ImportFromNamedStream(NamedStream namedStream)
        {
            var objFile = Encoding.UTF8.GetString(namedStream.GetData());

            Session = Login.CreateSession(false, true, "Szczegóły Import Optima Pridarex");
            Context cx = Context.Empty.Clone(Session);
            UstawieniaEnova settings = UstawieniaEnova.GetInstance(Session, EnumTools.FiltryImporteraOptima.EwaTxtOptima, true);

            KonwerterEwaTxt konwerter = new KonwerterEwaTxt();
            List<EwaModel> ewaList = EwaModel.ImportEwaList(objFile);
            ImportOptimaImportStat stats = new ImportOptimaImportStat();
            List<KontrahentXML> listaKontr = konwerter.KonwertujKontrahent(ewaList);
            // Sale entries come first, then purchases. Both are wrapped as RejestrIO so the later
            // step treats the two kinds alike.
            List<RejestrIO> rejestry = konwerter.KonwertujDoRejestrSprzedazy(ewaList).Select(r => new RejestrIO(r))
                .Concat(konwerter.KonwertujDoRejestrZakupu(ewaList).Select(r => new RejestrIO(r))).ToList();

            // An existing contractor, found by code, only lends its Guid; a missing one is saved
            // and committed in its own session before the register import refers to it.
            foreach (var item in listaKontr)
            {
                var kontrahentIstniejacy = Session.GetCRM().Kontrahenci.WgKodu[item.ID_ZRODLA];
                if (kontrahentIstniejacy != null)
                {
                    item.GuidEnova = kontrahentIstniejacy.Guid;
                    continue;
                }
                // Each new contractor is written in a session of its own, and its transaction is
                // committed before that session is saved. This puts the contractor in the database
                // before any register refers to it from the main session.
                using (var ses = Session.Login.CreateSession(false, true))
                {
                    using (ITransaction trans = ses.Logout(true))
                    {
                        // The Guid kept on the item is what SaveDokEwi.Save looks for, by AKRONIM,
                        // to reuse a prepared contractor instead of creating it again.
                        item.GuidEnova = item.Save(settings, ses, stats, log).Guid;
                        trans.Commit();
                    }
                    ses.Save();
                }
            }

            var operation = new FileImportOptima() { Session = Session };
            // The stats already holding the contractor counts are handed on, so the register step
            // adds to the same totals.
            QueryContextInformation info = QueryContextInformation.Create<ImportOptimaParamsEwaTxt>(p => operation.ImportWithParamsEwaTxt(cx, p, stats, rejestry, listaKontr));
            info.Context = cx;
            info.Caption = "Import Optima Pridarex";
            return info;
        }

        public static bool IsVisible(Context cx)
        {
            if (cx.Login == null)
                return false;
            return UstawieniaEnova.GetInstance(cx.Login.ConfigSession, EnumTools.FiltryImporteraOptima.GeneralSetting, true).CzyWidocznyImportEwaTXT;
        }
    }
}
