/*
 * Plugs a WFMag XML import into the Soneta import framework: CreateReader10 starts a log and
 * returns a query that asks for a named stream, and ImportFromNamedStream then opens its own
 * session, builds the import page on it, loads the stream and returns the page's second-step
 * import query.
 */
using Soneta.Business;
using Soneta.Business.ImpExp;
using Soneta.Business.Licence;
using Soneta.Config;
using System.IO;

using PriveTec.ImportWFMag._dodatek.Model;
using PriveTec.ImportWFMag._dodatek.Zakładka;

using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Model;
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config;

using static PriveTec.ImportWFMag._dodatek.MapXML.Tools;

namespace PriveTec.ImportWFMag._dodatek
{
    public class FileImportWFMag : ImportFilter, ISessionable
    {
        [Context]
        public Context Context { get; set; }
        Log log;

        [Context]
        public new Session Session { get; set; }

        public override object CreateReader10()
        {
             log = new Log("Import WFMag Pridarex");
             return QueryContextInformation.Create<NamedStream>(ImportFromNamedStream);
        }

#pragma warning disable SYSLIB0003 // Code Access Security is no longer supported

        object ImportFromNamedStream(NamedStream namedStream)
        {
            // Replaces any injected Session with a newly created one, and builds an empty context
            // from it only when none was injected.
            Session = Login.CreateSession(false, true, "Import WFMag Pridarex");
            if(Context == null)
                Context = Session.GetEmptyContext();

            ImpWFMagExtenderPage zakladka = new ImpWFMagExtenderPage(Context);
            // PlikNS must be set before WczytajPlik, which otherwise loads the path stored in the
            // context.
            zakladka.PlikNS = namedStream;
            zakladka.WczytajPlik();


            return zakladka.ImporterKrok2();
        }
#pragma warning restore SYSLIB0003

    }


    

}
