/*
 * Runs a two-step purchase import: the host first asks for a file, and once the stream arrives it
 * asks for purchase parameters, whose handler passes the parameters and the same stream to
 * FileImportOptima.ImportWithParamsOptimaZakup. Both steps share the session created when the file
 * is read. Whether the filter is offered depends on a flag in the general settings.
 */
using PriveTec.ImporterOptima.ImportO;
using Soneta.Business;
using Soneta.Business.ImpExp;

namespace PriveTec.ImporterOptima
{
    /// <summary>
    /// Purchases from a partner's Optima file: the partner's sales to this company become purchase
    /// registers of the chosen supplier.
    /// </summary>
    public class FileImportOptimaZakup : ImportFilter, ISessionable
    {
        [Context]
        public Session Session { get; set; }

        public override object CreateReader10()
        {
            return QueryContextInformation.Create<NamedStream>(ImportFromNamedStream);
        }

        private object ImportFromNamedStream(NamedStream namedStream)
        {
            // The injected session is replaced here, so the context, the operation and the later
            // parameter step all work on this new one.
            Session = Login.CreateSession(false, true, "Szczegóły Import Optima Pridarex");
            Context cx = Context.Empty.Clone(Session);
            FileImportOptima operation = new FileImportOptima() { Session = Session };

            var obj = QueryContextInformation.Create<ImportOptimaParamsOptimaZakup>(p => operation.ImportWithParamsOptimaZakup(cx, p, namedStream));
            obj.Context = cx;
            obj.Caption = "Import zakupu Optima Pridarex";
            return obj;
        }

        public static bool IsVisible(Context cx)
        {
            if (cx.Login == null)
                return false;
            return _config.model.UstawieniaEnova.GetInstance(cx.Login.ConfigSession, _config.model.EnumTools.FiltryImporteraOptima.GeneralSetting, true).CzyWidocznyImportOptimaZakup;
        }
    }
}
