/*
 * Loads an uploaded XML file, turns its invoice data into sales register entries and passes them
 * to the Optima import along with parameters the user supplies. CreateReader10 only asks the
 * platform for a NamedStream. ImportFromNamedStream runs once that stream arrives: it parses the
 * file through ImportBSOPTXmlDocument, reads its CtnFaktury and converts that with
 * KonwerterBSOPTdoOptima. The data is written later, by a second query that asks for
 * ImportOptimaParamsBSOPT and calls FileImportOptima.ImportWithParamsBSOPT on its own session.
 * IsVisible uses the add-on settings to decide whether the command is shown.
 */
using Soneta.Business;
using Soneta.Business.ImpExp;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Xml;


namespace PriveTec.ImporterOptima.Importery.BSOPT
{
    internal class BSOPTTools
    {
        public const string NazwaImportera = "Import BSOPT Pridarex (XML)...";
        public const string NazwaLogu = "Szczegóły Import BSOPT Pridarex";
    }

    public class FileImportBSOPT : ImportFilter, ISessionable
    {
        [Context]
        public Session Session { get; set; }

        public XmlDocument DokXML { get; set; }

        public ImportO.ImportOptimaParamsBSOPT Params { get; set; }

        private Log log;

        /// <summary>
        /// Starts a new log on each call and puts the work off: the returned query asks for a file
        /// and hands it to ImportFromNamedStream.
        /// </summary>
        public override object CreateReader10()
        {
            this.log = new Log(BSOPTTools.NazwaLogu);
            return QueryContextInformation.Create<NamedStream>(ImportFromNamedStream);
        }

        private object ImportFromNamedStream(NamedStream namedStream)
        {
            var file = namedStream.GetData();
            // Replaces the Session injected by the context, so the caption context and the import
            // session below both come from this new session.
            Session = Login.CreateSession(false, true, "Szczegóły Import Optima Pridarex");
            Context cx = Context.Empty.Clone(Session);
            String nazwa = "Import Optima Pridarex";
            var import = new Importery.BSOPT.Import.ImportBSOPTXmlDocument(this);

            this.DokXML = import.WczytajXml(namedStream);

            // A file that cannot be loaded or read throws, so the import stops with its message.
            if (this.DokXML != null)
            {
                import.ReadXml(this.DokXML);
            }

            List<PriveTec.ImporterOptima.Model.RejestrIO> rejestry = new List<PriveTec.ImporterOptima.Model.RejestrIO>();
            List<PriveTec.ImporterOptima.Model.KontrahentXML> listaKontr = new List<PriveTec.ImporterOptima.Model.KontrahentXML>();

            // A second session on the same login does the write, so FileImportOptima works apart
            // from the session behind the dialog context.
            Session sessionImport = this.Session.Login.CreateSession(false, true);
            Context cxImport = Context.Empty.Clone(sessionImport);
            FileImportOptima filter = new FileImportOptima();
            filter.Session = sessionImport;

            var faktura = import.CtnFaktury;

            var konwerter = new Tool.KonwerterBSOPTdoOptima();
            var sprzedaz = konwerter.KonwertujDokumentDoRejestrSprzedazy(faktura);

            foreach (var entry in sprzedaz)
                rejestry.Add(new PriveTec.ImporterOptima.Model.RejestrIO(entry));
            ImportO.ImportOptimaImportStat stats = new ImportO.ImportOptimaImportStat();

            // This path builds no contractor list, so listaKontr is passed in empty, and stats
            // collects the outcome inside the closure.
            var info = QueryContextInformation.Create((ImportO.ImportOptimaParamsBSOPT p) => filter.ImportWithParamsBSOPT(cxImport, p, stats, rejestry, listaKontr));
            info.Context = cx;
            info.Caption = nazwa;
            return info;

        }

        /// <summary>
        /// Returns false when there is no login; otherwise the BSOPT flag in the general add-on
        /// settings decides.
        /// </summary>
        public static Boolean IsVisible(Context cx)
        {
            // Musi byc zalogowanie do systemu
            if (cx.Login == null)
                return false;

            var AddonConfig = PriveTec.ImporterOptima._config.model.UstawieniaEnova.GetInstance(cx.Login.ConfigSession, PriveTec.ImporterOptima._config.model.EnumTools.FiltryImporteraOptima.GeneralSetting, true);
            var visible = AddonConfig.CzyWidocznyImportBsopt;

            return visible;
        }
    }
}
