/*
 * Holds one MapowaniePlatnosci entry, made of a name, a SposobZaplaty and an EwidencjaSP, tied to
 * a Soneta session and to the importer filter it belongs to. Each property setter stores the value
 * and then calls session.InvokeChanged. On commit, OnCommitting passes the context and the filter
 * to configImpOptima.ZapiszDoXmlStatic. A reply of exactly "Zapisano" yields null, and any other
 * reply string is returned as the result. OnCommitted does nothing and returns null.
 */
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Kasa;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima._config.model
{
    public class MapowaniePlatnosci : ISessionable, ICommittable
    {
        private Session session;
        private SposobZaplaty LsposobZaplaty;
        private EwidencjaSP LewidencjaSP;

        /// <summary>
        /// Starts as StandardOptima, but the constructor always overwrites it.
        /// </summary>
        FiltryImporteraOptima filtrOptima = FiltryImporteraOptima.StandardOptima; 

        public MapowaniePlatnosci(Session session,FiltryImporteraOptima filtrOptima)
        {
            this.session = session;
            this.filtrOptima = filtrOptima;
        }

        public Session Session { get { return this.session; } }

        public string Nazwa
        {
            get
            {
                return this.Lnazwa;
            }
            set
            {
                this.Lnazwa = value;
                this.session.InvokeChanged();
            }
        }
        /// <summary>
        /// Starts as an empty string, so Nazwa is not null unless a caller sets it to null.
        /// </summary>
        private string Lnazwa = "";


        public SposobZaplaty SposobZaplaty
        {
            get
            {
                return this.LsposobZaplaty;
            }
            set
            {
                this.LsposobZaplaty = value;
                this.session.InvokeChanged();
            }
        }

        public EwidencjaSP EwidencjaSP
        {
            get
            {
                return this.LewidencjaSP;
            }
            set
            {
                this.LewidencjaSP = value;
                this.session.InvokeChanged();
            }
        }

        public object OnCommitting(Context cx)
        {
            // A null reply fails the comparison and is returned as null.
            string odp = _config.configImpOptima.ZapiszDoXmlStatic(cx, this.filtrOptima);

            if (odp == "Zapisano")
            {
                return null;
            }
            else
            {
                return odp;
            }
        }

        public object OnCommitted(Context cx)
        {
            object result = null;

            return result;
        }
    }
}
