/*
 * Holds a name, payment method and register chosen for one importer filter. It exposes them
 * through properties whose setters store the value and then call session.InvokeChanged. On commit
 * it calls configImpOptima.ZapiszDoXmlStatic with the commit context and this object's filter. The
 * status text that call returns decides the commit result.
 */
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Kasa;

namespace PriveTec.ImporterOptima._config.model.mapowaniePlat
{
    public class MapPlatnosci : ISessionable, ICommittable
    {
        private Session session;
        private SposobZaplaty LsposobZaplaty;
        private EwidencjaSP LewidencjaSP;
        private EnumTools.FiltryImporteraOptima filtrOptima = EnumTools.FiltryImporteraOptima.StandardOptima;
        /// <summary>
        /// Nazwa returns an empty string until a value is assigned.
        /// </summary>
        private string Lnazwa = "";
        #region Konc
        public MapPlatnosci(Session session, EnumTools.FiltryImporteraOptima filtrOptima)
        {
            this.session = session;
            this.filtrOptima = filtrOptima;
        }

        public Session Session
        {
            get
            {
                return this.session;
            }
        }

        public string Nazwa
        {
            get
            {
                return Lnazwa;
            }
            set
            {
                Lnazwa = value;
                // Each setter notifies the session only after storing the new value, so anything
                // reacting to the change reads the updated field.
                session.InvokeChanged();
            }
        }

        public SposobZaplaty SposobZaplaty
        {
            get
            {
                return LsposobZaplaty;
            }
            set
            {
                LsposobZaplaty = value;
                session.InvokeChanged();
            }
        }

        public EwidencjaSP EwidencjaSP
        {
            get
            {
                return LewidencjaSP;
            }
            set
            {
                LewidencjaSP = value;
                session.InvokeChanged();
            }
        }

        public object OnCommitting(Soneta.Business.Context cx)
        {
            string err = configImpOptima.ZapiszDoXmlStatic(cx, this.filtrOptima);
            
            // Only the exact text Zapisano counts as success and yields null. Any other string,
            // including null or text that differs only in case, is returned unchanged as the
            // commit result.
            if (err == "Zapisano")
            {
                return null;
            }
            else
            {
                return err;
            }
        }
        /// <summary>
        /// Nothing runs after commit; it always returns null.
        /// </summary>
        public object OnCommitted(Soneta.Business.Context cx) { return null; }
        #endregion
    }
}
