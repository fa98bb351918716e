/*
 * Holds the same mapping data as MapKontrEnovaPlik, but bound to a Soneta Session through
 * ISessionable and captioned for display. Each settable property stores its value and then calls
 * session.InvokeChanged, so a null session makes every setter throw. The read-only nazwaPlik2,
 * nipPlik2 and TypMapowania2 expose the same backing fields without setters. KontrahentEnovaNIP
 * derives a tax number from the matched Soneta contractor.
 */
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.CRM;
using static Soneta.CRM.CRMModule;
using Soneta.Types;

namespace PriveTec.ImportWFMag._dodatek.MapXML
{
    [Caption("Mapowanie")]
    public class MapKontrEnovaPlik2 : ISessionable
    {
        /// <summary>
        /// Fixed at construction; every setter below depends on it.
        /// </summary>
        private Session session;
        private KontrahentXML _Kontrahent;
        private string _nazwaPlik;
        private string _nipPlik;
        private Kontrahent _KontrahentEnova;
        private bool _mapowanie = false;
        private Tools.MapKontrEnum _TypMapowania = Tools.MapKontrEnum.brak;

        public MapKontrEnovaPlik2(Session session)
        {
            this.session = session;
        }

        public Session Session
        {
            get { return session; }
        }

        public Tools.MapKontrEnum TypMapowania
        {
            get { return _TypMapowania; }
            set { _TypMapowania = value; session.InvokeChanged(); }
        }

        public KontrahentXML Kontrahent
        {
            get { return _Kontrahent; }
            set { _Kontrahent = value; session.InvokeChanged(); }
        }

        public string nazwaPlik
        {
            get { return _nazwaPlik; }
            set { _nazwaPlik = value; session.InvokeChanged(); }
        }

        public string nazwaPlik2
        {
            get { return _nazwaPlik; }
        }

        public string nipPlik
        {
            get { return _nipPlik; }
            set { _nipPlik = value; session.InvokeChanged(); }
        }

        public string nipPlik2
        {
            get { return _nipPlik; }
        }

        public Kontrahent KontrahentEnova
        {
            get { return _KontrahentEnova; }
            set { _KontrahentEnova = value; session.InvokeChanged(); }
        }

        public string KontrahentEnovaNIP
        {
            get
            {
                if (KontrahentEnova != null)
                {
                    // Uses EuVAT when NIP is null or empty; with no matched contractor the result
                    // is an empty string.
                    return string.IsNullOrEmpty(((KontrahentRow)KontrahentEnova).NIP) ? ((KontrahentRow)KontrahentEnova).EuVAT : ((KontrahentRow)KontrahentEnova).NIP;
                }
                else return "";
            }
        }

        public bool mapowanie
        {
            get { return _mapowanie; }
            set { _mapowanie = value; session.InvokeChanged(); }
        }

        public Tools.MapKontrEnum TypMapowania2
        {
            get { return _TypMapowania; }
        }

        public override string ToString()
        {
            return nazwaPlik + " [" + nipPlik + "]";
        }
    }
}
