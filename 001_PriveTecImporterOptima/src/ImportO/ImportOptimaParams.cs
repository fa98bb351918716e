/*
 * Holds the settings for an import run and prefills them from the stored importer settings for one
 * filter. A constructor picks the filter and calls InicjalizacjaDomyslnychWartosci, which reads
 * UstawieniaEnova for that filter. From it the code copies the option flags, the sales and
 * purchase document definitions and their description strings, each in a regular and an _K
 * variant. The Widocznosc methods derive booleans from the period and definition flags. The
 * GetList methods give the definitions that can be chosen: type FS for every sales property and FZ
 * for every purchase one. Each subclass fixes its own filter and loads the settings again; the
 * purchase variant also fills a NIP and a default contractor.
 */
using PriveTec.ImporterOptima._config.model;
using Soneta.Business;
using Soneta.CRM;
using Soneta.Core;
using Soneta.Types;
using System.Linq;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima.ImportO
{
    /// <summary>
    /// The base constructor and every subclass constructor call InicjalizacjaDomyslnychWartosci, so
    /// the flags and definitions hold the stored settings before any caller reads them.
    /// </summary>
    public class ImportOptimaParams : ContextBase
    {
        public InfoCompilation info { get; set; }

        /// <summary>
        /// This filter chooses which stored settings InicjalizacjaDomyslnychWartosci reads, so set
        /// it before that method runs. The initializer and the one-argument constructor both give
        /// it StandardOptima.
        /// </summary>
        public FiltryImporteraOptima filter = FiltryImporteraOptima.StandardOptima;

        /// <summary>
        /// Starts false. The only thing that reads it is WidocznoscOkresu, which therefore returns
        /// true by default.
        /// </summary>
        private bool wybierzOkres = false;
        /// <summary>
        /// Computed once, when the object is built. Built on any day of a month, it runs from the
        /// first to the last day of that month, and it does not move as the days pass.
        /// </summary>
        private FromTo okres = new FromTo(Date.Today.FirstDayMonth(), Date.Today.LastDayMonth());
        /// <summary>
        /// The initializer value is replaced by BoolZaawansDef from the settings in every
        /// constructor. The Widocznosc methods read this flag.
        /// </summary>
        private bool definicjezaawansowane = true;
        /// <summary>
        /// Comes from BoolOsobneDefinicjeKorekt in the settings and is combined with
        /// definicjezaawansowane in the two Kor visibility methods.
        /// </summary>
        private bool definicjeKorekty = false;
        private bool importSprzedaz = false;
        private bool importZakup = false;
        /// <summary>
        /// Only this class can assign this private field, and the code here never does. Kontrahenci
        /// therefore always returns true.
        /// </summary>
        private bool kontrahenci = true; 
        private bool dokumentyHandlowe = true;
        private bool zamienStatus = false;
        /// <summary>
        /// Starts as FS. Nothing in InicjalizacjaDomyslnychWartosci reads it; the settings lookup
        /// uses only the filter.
        /// </summary>
        private TypDokumentu typ = TypDokumentu.FS;

        /// <summary>
        /// The field initializer has already set filter to StandardOptima, and this constructor
        /// sets it again before loading the settings.
        /// </summary>
        public ImportOptimaParams(Context cx)
          : base(cx)
        {
            this.filter = FiltryImporteraOptima.StandardOptima;
            InicjalizacjaDomyslnychWartosci();
        }
        /// <summary>
        /// The caller's filter is stored before the settings load, so the defaults come from that
        /// filter and not from StandardOptima.
        /// </summary>
        public ImportOptimaParams(Context cx,FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }

        /// <summary>
        /// Overwrites every flag, definition and description it touches. A later call, including
        /// the one made by the Typ setter, discards any value edited since the last load. The
        /// fields wybierzOkres, okres, kontrahenci, dokumentyHandlowe and typ are not touched.
        /// </summary>
        public void InicjalizacjaDomyslnychWartosci()
        {
            // The last argument is always true in this file. The same call is made for each load,
            // so every load reflects the current filter.
            UstawieniaEnova u = UstawieniaEnova.GetInstance(Session,filter,true);
            definicjeKorekty = u.BoolOsobneDefinicjeKorekt;
            definicjezaawansowane = u.BoolZaawansDef;
            importSprzedaz = u.BoolSprzedazEwidencja;
            importZakup = u.BoolZakupEwidencja;
            zamienStatus = u.BoolZamienStatus;

            // The sales definitions for the regular variants: one per category (MOSS, INNE, PL,
            // General, EKSPORT).
            SprzedazDefinicjaMOSS = u.SDefinicjaMOSS;
            SprzedazDefinicjaINNE = u.SDefinicjaINNE;
            SprzedazDefinicjaPL = u.SDefinicjaPL;
            SprzedazDefinicjaGeneral = u.SDefinicjaGeneral;
            SprzedazDefinicjaEKSPORT = u.SDefinicjaEKSPORT;

            // The _K sales variants, plus both PL advance definitions, which have their own
            // setting keys.
            SprzedazDefinicjaMOSS_K = u.SDefinicjaMOSS_K;
            SprzedazDefinicjaINNE_K = u.SDefinicjaINNE_K;
            SprzedazDefinicjaPL_K = u.SDefinicjaPL_K;
            SprzedazDefinicjaPL_Zaliczkowa = u.SdefinicjaPL_Zaliczkowa;
            SprzedazDefinicjaPL_Zaliczkowa_K = u.SdefinicjaPL_Zaliczkowa_K;
            ZakupDefinicjaPL_Zaliczkowa = u.ZDefinicjaPL;
            SprzedazDefinicjaGeneral_K = u.SDefinicjaGeneral_K;
            SprzedazDefinicjaEKSPORT_K = u.SDefinicjaEKSPORT_K;

            // The purchase definitions follow the same category layout as the sales ones.
            ZakupDefinicjaMOSS = u.ZDefinicjaMOSS;
            ZakupDefinicjaINNE = u.ZDefinicjaINNE;
            ZakupDefinicjaPL = u.ZDefinicjaPL;
            ZakupDefinicjaGeneral = u.ZDefinicjaGeneral;
            ZakupDefinicjaEKSPORT = u.ZDefinicjaEKSPORT;

            ZakupDefinicjaMOSS_K = u.ZDefinicjaMOSS_K;
            ZakupDefinicjaINNE_K = u.ZDefinicjaINNE_K;
            ZakupDefinicjaPL_K = u.ZDefinicjaPL_K;
            ZakupDefinicjaGeneral_K = u.ZDefinicjaGeneral_K;
            ZakupDefinicjaEKSPORT_K = u.ZDefinicjaEKSPORT_K;

            // The description strings reuse the categories. The settings keys for General are
            // named GENERAL, and the others carry Zaawansowane in their names.
            OpisSprzedazMOSS = u.OpisSprzedazZaawansowaneMOSS;
            OpisSprzedazINNE = u.OpisSprzedazZaawansowaneINNE;
            OpisSprzedazPL = u.OpisSprzedazZaawansowanePL;
            OpisSprzedazGeneral = u.OpisSprzedazGENERAL;
            OpisSprzedazEKSPORT = u.OpisSprzedazZaawansowaneEKSPORT;

            OpisSprzedazMOSS_K = u.OpisSprzedazZaawansowaneMOSS_K;
            OpisSprzedazINNE_K = u.OpisSprzedazZaawansowaneINNE_K;
            OpisSprzedazPL_K = u.OpisSprzedazZaawansowanePL_K;
            OpisSprzedazZaliczkaPL_ = u.OpisSprzedazZaliczkaPL;
            OpisSprzedazZaliczkaPL_K = u.OpisSprzedazZaliczkaPL_K;
            OpisSprzedazGeneral_K = u.OpisSprzedazGENERAL_K;
            OpisSprzedazEKSPORT_K = u.OpisSprzedazZaawansowaneEKSPORT_K;

            OpisZakupMOSS = u.OpisZakupZaawansowaneMOSS;
            OpisZakupINNE = u.OpisZakupZaawansowaneINNE;
            OpisZakupPL = u.OpisZakupZaawansowanePL;
            OpisZakupGeneral = u.OpisZakupGENERAL;
            OpisZakupEKSPORT = u.OpisZakupZaawansowaneEKSPORT;

            OpisZakupMOSS_K = u.OpisZakupZaawansowaneMOSS_K;
            OpisZakupINNE_K = u.OpisZakupZaawansowaneINNE_K;
            OpisZakupPL_K = u.OpisZakupZaawansowanePL_K;
            OpisZakupGeneral_K = u.OpisZakupGENERAL_K;
            OpisZakupEKSPORT_K = u.OpisZakupZaawansowaneEKSPORT_K;
        }

        #region Widoczność
        /// <summary>
        /// Backs the toggle that WidocznoscOkresu inverts. Okres is only the stored range; nothing
        /// in this class filters by it.
        /// </summary>
        public bool WybierzOkres { get => wybierzOkres; set => wybierzOkres = value; }
        public FromTo Okres { get => okres; set => okres = value; }

        /// <summary>
        /// Returns the negation of WybierzOkres: true while it is false, which is the starting
        /// state, and false once it is set.
        /// </summary>
        public bool WidocznoscOkresu()
        {
            return !this.wybierzOkres;
        }

        /// <summary>
        /// Returns true only when advanced definitions are off. This makes it the exact opposite of
        /// WidocznoscDefZaawansowaneNeg.
        /// </summary>
        public bool WidocznoscDefZaawansowane()
        {
            return !this.definicjezaawansowane;
        }

        /// <summary>
        /// Returns the advanced-definitions flag unchanged, so it gives the same result as
        /// WidocznoscGeneral.
        /// </summary>
        public bool WidocznoscDefZaawansowaneNeg()
        {
            return this.definicjezaawansowane;
        }

        /// <summary>
        /// Reduces to returning definicjezaawansowane: with the flag off it returns false, and with
        /// it on it returns true.
        /// </summary>
        public bool WidocznoscGeneral()
        {
            if (!this.definicjezaawansowane)
                return false;
            return true;
        }

        /// <summary>
        /// Returns false in one case only: advanced definitions off and separate corrections on.
        /// For example, (false, true) gives false, while (true, true), (false, false) and (true,
        /// false) all give true.
        /// </summary>
        public bool WidocznoscGeneralKor()
        {
            if (!this.definicjezaawansowane && this.definicjeKorekty)
                return false;
            return true;
        }
        /// <summary>
        /// Reduces to the negation of definicjezaawansowane, so it returns the same value as
        /// WidocznoscDefZaawansowane.
        /// </summary>
        public bool WidocznoscZaawansowane()
        {
            if (this.definicjezaawansowane)
                return false;
            return true;

        }
        /// <summary>
        /// Returns false only when advanced definitions and separate corrections are both on. For
        /// example, (true, true) gives false and every other combination gives true. This mirrors
        /// WidocznoscGeneralKor with the advanced flag inverted.
        /// </summary>
        public bool WidocznoscZaawansowaneKor()
        {
            if (this.definicjezaawansowane && this.definicjeKorekty)
                return false;
            return true;
        }
        #endregion 

        /// <summary>
        /// Writing this changes the result of every Widocznosc method except WidocznoscOkresu.
        /// </summary>
        public bool BoolZaawansDef 
        { 
            get => definicjezaawansowane; 
            set => definicjezaawansowane = value; 
        }
        /// <summary>
        /// Filled from BoolSprzedazEwidencja when the settings load. ImportOptimaParamsOptimaZakup
        /// forces its purchase counterpart to true after loading.
        /// </summary>
        public bool ImportSprzedaz 
        { 
            get => importSprzedaz; 
            set => importSprzedaz = value; 
        }
        public bool ImportZakup 
        { 
            get => importZakup; 
            set => importZakup = value; 
        }
        /// <summary>
        /// Filled from BoolZamienStatus on each settings load, so a value set here is lost if the
        /// settings load again.
        /// </summary>
        public bool ZamienStatus 
        { 
            get => zamienStatus; 
            set => zamienStatus = value; 
        }

        /// <summary>
        /// Setting this reloads all stored settings through InicjalizacjaDomyslnychWartosci.
        /// Definitions and descriptions edited before the change are reset to the stored values for
        /// the current filter.
        /// </summary>
        public TypDokumentu Typ 
        { 
            get => typ;
            set
            {
                typ = value;
                // The reload runs after typ is assigned. The reload does not touch typ, so the new
                // value survives.
                InicjalizacjaDomyslnychWartosci();
            }
        }
        /// <summary>
        /// Changes the type without the reload that the Typ setter performs, so edited definitions
        /// and descriptions are kept.
        /// </summary>
        public void ZmianaTypuDokumentu(TypDokumentu typ)
        {
            this.typ = typ;
        }

        public bool DokumentyHandlowe 
        { 
            get => dokumentyHandlowe; 
            set => dokumentyHandlowe = value; 
        }

        /// <summary>
        /// Read-only, and it stays true because no code in the class assigns the field.
        /// </summary>
        public bool Kontrahenci { get => kontrahenci; }

        /// <summary>
        /// The General sales definition comes from SDefinicjaGeneral in the settings. Its lookup
        /// below lists the FS definitions.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaGeneral;
        public DefinicjaDokumentu SprzedazDefinicjaGeneral
        {
            get { return this._SprzedazDefinicjaGeneral; }
            set { this._SprzedazDefinicjaGeneral = value; }
        }
        /// <summary>
        /// Builds a new lookup over the FS definitions of the session's CoreModule each time it is
        /// called. Every GetListSprzedaz method in this class returns this same set.
        /// </summary>
        public LookupInfo GetListSprzedazDefinicjaGeneral()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        /// <summary>
        /// The General purchase definition comes from ZDefinicjaGeneral. Its lookup lists the FZ
        /// definitions.
        /// </summary>
        DefinicjaDokumentu _ZakupDefinicjaGeneral;
        public DefinicjaDokumentu ZakupDefinicjaGeneral
        {
            get { return this._ZakupDefinicjaGeneral; }
            set { this._ZakupDefinicjaGeneral = value; }
        }
        //NIE ZMIENIAC TYPU RETURN
        public LookupInfo GetListZakupDefinicjaGeneral()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        /// <summary>
        /// The correction counterparts of the General definitions. The lookups that follow give the
        /// same FS and FZ sets as the regular variants.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaGeneral_K;
        public DefinicjaDokumentu SprzedazDefinicjaGeneral_K
        {
            get { return this._SprzedazDefinicjaGeneral_K; }
            set { this._SprzedazDefinicjaGeneral_K = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaGeneral_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaGeneral_K;
        public DefinicjaDokumentu ZakupDefinicjaGeneral_K
        {
            get { return this._ZakupDefinicjaGeneral_K; }
            set { this._ZakupDefinicjaGeneral_K = value; }
        }
        //NIE ZMIENIAĆ TYPU WEWNĄTRZ RETURN
        public LookupInfo GetListZakupDefinicjaGeneral_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        /// <summary>
        /// The description strings have no lookup of their own. They are plain text, copied from
        /// the settings on each load.
        /// </summary>
        string _OpisSprzedazGeneral;
        public string OpisSprzedazGeneral
        {
            get { return this._OpisSprzedazGeneral; }
            set { this._OpisSprzedazGeneral = value; }
        }
        string _OpisZakupGeneral;
        public string OpisZakupGeneral
        {
            get { return this._OpisZakupGeneral; }
            set { this._OpisZakupGeneral = value; }
        }
        string _OpisSprzedazGeneral_K;
        public string OpisSprzedazGeneral_K
        {
            get { return this._OpisSprzedazGeneral_K; }
            set { this._OpisSprzedazGeneral_K = value; }
        }
        string _OpisZakupGeneral_K;
        public string OpisZakupGeneral_K
        {
            get { return this._OpisZakupGeneral_K; }
            set { this._OpisZakupGeneral_K = value; }
        }




        /// <summary>
        /// The MOSS group of definitions, with the same layout as General: sales lookups over FS
        /// and purchase lookups over FZ, each with an _K variant.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaMOSS;
        public DefinicjaDokumentu SprzedazDefinicjaMOSS
        {
            get { return this._SprzedazDefinicjaMOSS; }
            set { this._SprzedazDefinicjaMOSS = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaMOSS()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaMOSS;
        public DefinicjaDokumentu ZakupDefinicjaMOSS
        {
            get { return this._ZakupDefinicjaMOSS; }
            set { this._ZakupDefinicjaMOSS = value; }
        }
        public LookupInfo GetListZakupDefinicjaMOSS()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }
        DefinicjaDokumentu _SprzedazDefinicjaMOSS_K;
        public DefinicjaDokumentu SprzedazDefinicjaMOSS_K
        {
            get { return this._SprzedazDefinicjaMOSS_K; }
            set { this._SprzedazDefinicjaMOSS_K = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaMOSS_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaMOSS_K;
        public DefinicjaDokumentu ZakupDefinicjaMOSS_K
        {
            get { return this._ZakupDefinicjaMOSS_K; }
            set { this._ZakupDefinicjaMOSS_K = value; }
        }
        public LookupInfo GetListZakupDefinicjaMOSS_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        string _OpisSprzedazMOSS;
        public string OpisSprzedazMOSS
        {
            get { return this._OpisSprzedazMOSS; }
            set { this._OpisSprzedazMOSS = value; }
        }
        string _OpisZakupMOSS;
        public string OpisZakupMOSS
        {
            get { return this._OpisZakupMOSS; }
            set { this._OpisZakupMOSS = value; }
        }
        string _OpisSprzedazMOSS_K;
        public string OpisSprzedazMOSS_K
        {
            get { return this._OpisSprzedazMOSS_K; }
            set { this._OpisSprzedazMOSS_K = value; }
        }
        string _OpisZakupMOSS_K;
        public string OpisZakupMOSS_K
        {
            get { return this._OpisZakupMOSS_K; }
            set { this._OpisZakupMOSS_K = value; }
        }



        /// <summary>
        /// The PL group also has advance-invoice (Zaliczkowa) definitions. On the sales side the
        /// regular and _K forms have separate setting keys.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaPL;
        public DefinicjaDokumentu SprzedazDefinicjaPL
        {
            get { return this._SprzedazDefinicjaPL; }
            set { this._SprzedazDefinicjaPL = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaPL()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaPL;
        public DefinicjaDokumentu ZakupDefinicjaPL
        {
            get { return this._ZakupDefinicjaPL; }
            set { this._ZakupDefinicjaPL = value; }
        }
        public LookupInfo GetListZakupDefinicjaPL()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }
        DefinicjaDokumentu _SprzedazDefinicjaPL_K;
        public DefinicjaDokumentu SprzedazDefinicjaPL_K
        {
            get { return this._SprzedazDefinicjaPL_K; }
            set { this._SprzedazDefinicjaPL_K = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaPL_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }
        /// <summary>
        /// Loaded from SdefinicjaPL_Zaliczkowa_K, a key whose name has a lowercase d.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaPL_Zaliczkowa_K;
        public DefinicjaDokumentu SprzedazDefinicjaPL_Zaliczkowa_K
        {
            get { return this._SprzedazDefinicjaPL_Zaliczkowa_K; }
            set { this._SprzedazDefinicjaPL_Zaliczkowa_K = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaPL_Zaliczkowa_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }
        DefinicjaDokumentu _SprzedazDefinicjaPL_Zaliczkowa;
        public DefinicjaDokumentu SprzedazDefinicjaPL_Zaliczkowa
        {
            get { return this._SprzedazDefinicjaPL_Zaliczkowa; }
            set { this._SprzedazDefinicjaPL_Zaliczkowa = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaPL_Zaliczkowa()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }
        /// <summary>
        /// The purchase advance definition. Its lookup lists FZ definitions, like every other
        /// purchase lookup.
        /// </summary>
        DefinicjaDokumentu _ZakupDefinicjaPL_Zaliczkowa;
        public DefinicjaDokumentu ZakupDefinicjaPL_Zaliczkowa
        {
            get { return this._ZakupDefinicjaPL_Zaliczkowa; }
            set { this._ZakupDefinicjaPL_Zaliczkowa = value; }
        }
        public LookupInfo GetListZakupDefinicjaPL_Zaliczkowa()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        DefinicjaDokumentu _ZakupDefinicjaPL_K;
        public DefinicjaDokumentu ZakupDefinicjaPL_K
        {
            get { return this._ZakupDefinicjaPL_K; }
            set { this._ZakupDefinicjaPL_K = value; }
        }
        public LookupInfo GetListZakupDefinicjaPL_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        string _OpisSprzedazPL;
        public string OpisSprzedazPL
        {
            get { return this._OpisSprzedazPL; }
            set { this._OpisSprzedazPL = value; }
        }
        string _OpisZakupPL;
        public string OpisZakupPL
        {
            get { return this._OpisZakupPL; }
            set { this._OpisZakupPL = value; }
        }
        string _OpisSprzedazPL_K;
        public string OpisSprzedazPL_K
        {
            get { return this._OpisSprzedazPL_K; }
            set { this._OpisSprzedazPL_K = value; }
        }
        
        /// <summary>
        /// The public name ends in an underscore and the backing field does not.
        /// InicjalizacjaDomyslnychWartosci assigns it by the underscored name.
        /// </summary>
        string _OpisSprzedazZaliczkaPL;
        public string OpisSprzedazZaliczkaPL_
        {
            get { return this._OpisSprzedazZaliczkaPL; }
            set { this._OpisSprzedazZaliczkaPL = value; }
        }
        string _OpisSprzedazZaliczkaPL_K;
        public string OpisSprzedazZaliczkaPL_K
        {
            get { return this._OpisSprzedazZaliczkaPL_K; }
            set { this._OpisSprzedazZaliczkaPL_K = value; }
        }





        string _OpisZakupPL_K;
        public string OpisZakupPL_K
        {
            get { return this._OpisZakupPL_K; }
            set { this._OpisZakupPL_K = value; }
        }

        /// <summary>
        /// The INNE group, with the same layout as General and MOSS.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaINNE;
        public DefinicjaDokumentu SprzedazDefinicjaINNE
        {
            get { return this._SprzedazDefinicjaINNE; }
            set { this._SprzedazDefinicjaINNE = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaINNE()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaINNE;
        public DefinicjaDokumentu ZakupDefinicjaINNE
        {
            get { return this._ZakupDefinicjaINNE; }
            set { this._ZakupDefinicjaINNE = value; }
        }
        public LookupInfo GetListZakupDefinicjaINNE()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        DefinicjaDokumentu _SprzedazDefinicjaINNE_K;
        public DefinicjaDokumentu SprzedazDefinicjaINNE_K
        {
            get { return this._SprzedazDefinicjaINNE_K; }
            set { this._SprzedazDefinicjaINNE_K = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaINNE_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaINNE_K;
        public DefinicjaDokumentu ZakupDefinicjaINNE_K
        {
            get { return this._ZakupDefinicjaINNE_K; }
            set { this._ZakupDefinicjaINNE_K = value; }
        }
        public LookupInfo GetListZakupDefinicjaINNE_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        string _OpisSprzedazINNE;
        public string OpisSprzedazINNE
        {
            get { return this._OpisSprzedazINNE; }
            set { this._OpisSprzedazINNE = value; }
        }
        string _OpisZakupINNE;
        public string OpisZakupINNE
        {
            get { return this._OpisZakupINNE; }
            set { this._OpisZakupINNE = value; }
        }
        string _OpisSprzedazINNE_K;
        public string OpisSprzedazINNE_K
        {
            get { return this._OpisSprzedazINNE_K; }
            set { this._OpisSprzedazINNE_K = value; }
        }
        string _OpisZakupINNE_K;
        public string OpisZakupINNE_K
        {
            get { return this._OpisZakupINNE_K; }
            set { this._OpisZakupINNE_K = value; }
        }




        /// <summary>
        /// The EKSPORT group, which closes the set of categories copied in
        /// InicjalizacjaDomyslnychWartosci.
        /// </summary>
        DefinicjaDokumentu _SprzedazDefinicjaEKSPORT;
        public DefinicjaDokumentu SprzedazDefinicjaEKSPORT
        {
            get { return this._SprzedazDefinicjaEKSPORT; }
            set { this._SprzedazDefinicjaEKSPORT = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaEKSPORT()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaEKSPORT;
        public DefinicjaDokumentu ZakupDefinicjaEKSPORT
        {
            get { return this._ZakupDefinicjaEKSPORT; }
            set { this._ZakupDefinicjaEKSPORT = value; }
        }
        public LookupInfo GetListZakupDefinicjaEKSPORT()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        DefinicjaDokumentu _SprzedazDefinicjaEKSPORT_K;
        public DefinicjaDokumentu SprzedazDefinicjaEKSPORT_K
        {
            get { return this._SprzedazDefinicjaEKSPORT_K; }
            set { this._SprzedazDefinicjaEKSPORT_K = value; }
        }
        public LookupInfo GetListSprzedazDefinicjaEKSPORT_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        DefinicjaDokumentu _ZakupDefinicjaEKSPORT_K;
        public DefinicjaDokumentu ZakupDefinicjaEKSPORT_K
        {
            get { return this._ZakupDefinicjaEKSPORT_K; }
            set { this._ZakupDefinicjaEKSPORT_K = value; }
        }
        public LookupInfo GetListZakupDefinicjaEKSPORT_K()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        string _OpisSprzedazEKSPORT;
        public string OpisSprzedazEKSPORT
        {
            get { return this._OpisSprzedazEKSPORT; }
            set { this._OpisSprzedazEKSPORT = value; }
        }
        string _OpisZakupEKSPORT;
        public string OpisZakupEKSPORT
        {
            get { return this._OpisZakupEKSPORT; }
            set { this._OpisZakupEKSPORT = value; }
        }

        string _OpisSprzedazEKSPORT_K;
        public string OpisSprzedazEKSPORT_K
        {
            get { return this._OpisSprzedazEKSPORT_K; }
            set { this._OpisSprzedazEKSPORT_K = value; }
        }
  
        string _OpisZakupEKSPORT_K;
        public string OpisZakupEKSPORT_K
        {
            get { return this._OpisZakupEKSPORT_K; }
            set { this._OpisZakupEKSPORT_K = value; }
        }

        private LookupInfo getLookupDefinicjaSprzedaz()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FS]);
        }

        private LookupInfo getLookupDefinicjaZakup()
        {
            return new LookupInfo(base.Session.Get<CoreModule>().DefDokumentow.WgTypu[TypDokumentu.FZ]);
        }

        /// <summary>
        /// Returns exactly two choices, FS and FZ, which are the two types used by all the
        /// definition lookups above.
        /// </summary>
        public TypDokumentu[] GetListTyp(){
            return new TypDokumentu[] { TypDokumentu.FS, TypDokumentu.FZ };
        }
    }

    /// <summary>
    /// Runs the base constructor first, which loads the StandardOptima settings. It then switches
    /// to DbfOptima and loads again, so the DBF settings win.
    /// </summary>
    public class ImportOptimaParamsDBF : ImportOptimaParams
    {
        public ImportOptimaParamsDBF(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.DbfOptima;
            InicjalizacjaDomyslnychWartosci();
        }
        /// <summary>
        /// The base one-argument constructor has already loaded StandardOptima. This constructor
        /// overwrites filter with the caller's value and loads again.
        /// </summary>
        public ImportOptimaParamsDBF(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }
    }

    /// <summary>
    /// Same two-stage load as the DBF variant, ending with the WFMagOptima settings.
    /// </summary>
    public class ImportOptimaParamsWFMag : ImportOptimaParams
    {
        public ImportOptimaParamsWFMag(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.WFMagOptima;
            InicjalizacjaDomyslnychWartosci();
        }
        public ImportOptimaParamsWFMag(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }
    }

    /// <summary>
    /// Same two-stage load, ending with the ComarchTxtOptima settings.
    /// </summary>
    public class ImportOptimaParamsComarchTxt : ImportOptimaParams
    {
        public ImportOptimaParamsComarchTxt(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.ComarchTxtOptima;
            InicjalizacjaDomyslnychWartosci();
        }
        public ImportOptimaParamsComarchTxt(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }
    }
    /// <summary>
    /// Same two-stage load, ending with the EwaTxtOptima settings.
    /// </summary>
    public class ImportOptimaParamsEwaTxt : ImportOptimaParams
    {
        public ImportOptimaParamsEwaTxt(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.EwaTxtOptima;
            InicjalizacjaDomyslnychWartosci();
        }
        public ImportOptimaParamsEwaTxt(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }
    }

    /// <summary>
    /// Adds a NIP to match and a default purchase contractor on top of the base settings. It forces
    /// the purchase import on for both constructors.
    /// </summary>
    public class ImportOptimaParamsOptimaZakup : ImportOptimaParams
    {
        public ImportOptimaParamsOptimaZakup(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.OptimaZakup;
            InicjalizacjaDomyslnychWartosci();
            // This must come after the settings load, because InicjalizacjaDomyslnychWartosci
            // would otherwise replace it with BoolZakupEwidencja.
            ImportZakup = true;

            // Prefilled with the NIP from the company stamp in the session configuration. It stays
            // a plain settable string afterwards.
            SzukanyNIP = cx.Session.GetCore().Config.Firma.Pieczątka.NIP;

            // A fresh settings lookup for the same filter, used only to read the default
            // contractor code.
            var u = UstawieniaEnova.GetInstance(Session, filter, true);
            // Resolves that code through the contractors' code index in the session's CRM module.
            KontrahentZakupowy = Session.GetCRM().Kontrahenci.WgKodu[u.DefaultKontrahentZakupowyKod];
        }
        /// <summary>
        /// Same steps as the one-argument constructor, but with the caller's filter in place of
        /// OptimaZakup.
        /// </summary>
        public ImportOptimaParamsOptimaZakup(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
            ImportZakup = true;

            SzukanyNIP = cx.Session.GetCore().Config.Firma.Pieczątka.NIP;

            var u = UstawieniaEnova.GetInstance(Session, filter, true);
            KontrahentZakupowy = Session.GetCRM().Kontrahenci.WgKodu[u.DefaultKontrahentZakupowyKod];
        }

        public string SzukanyNIP { get; set; }

        /// <summary>
        /// Set by both constructors from the stored default code. Callers can replace it with any
        /// contractor from GetListKontrahentZakupowy.
        /// </summary>
        Kontrahent _KontrahentZakupowy;
        public Kontrahent KontrahentZakupowy 
        {
            get => _KontrahentZakupowy;
            set => _KontrahentZakupowy = value;
        }
        
        /// <summary>
        /// Lists every contractor in the code index as an array, without filtering.
        /// </summary>
        public Kontrahent[] GetListKontrahentZakupowy()
        {
            return Session.GetCRM().Kontrahenci.WgKodu.ToArray();
        }
    }

    /// <summary>
    /// Adds an evidence-import method choice on top of the base settings, after the same two-stage
    /// load as the other subclasses.
    /// </summary>
    public class ImportOptimaParamsSubiekt : ImportOptimaParams
    {
        public ImportOptimaParamsSubiekt(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.SubiektOptima;
            InicjalizacjaDomyslnychWartosci();
        }
        public ImportOptimaParamsSubiekt(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }

        /// <summary>
        /// Starts at Domyslna. The settings load does not change it, so it keeps that value until
        /// set.
        /// </summary>
        MetodaImportuEwidencji metodaImportuDokEwiSub = MetodaImportuEwidencji.Domyslna;
        public MetodaImportuEwidencji MetodaImportuDokEwiSub { get => metodaImportuDokEwiSub; set => metodaImportuDokEwiSub = value; }
    }

    /// <summary>
    /// Same two-stage load as the other subclasses, ending with the BSOPT settings.
    /// </summary>
    public class ImportOptimaParamsBSOPT : ImportOptimaParams
    {
        public ImportOptimaParamsBSOPT(Context cx)
          : base(cx)
        {
            filter = FiltryImporteraOptima.BSOPT;
            InicjalizacjaDomyslnychWartosci();
        }
        public ImportOptimaParamsBSOPT(Context cx, FiltryImporteraOptima filter)
          : base(cx)
        {
            this.filter = filter;
            InicjalizacjaDomyslnychWartosci();
        }
    }
}
