/*
 * Backs an import page for a WFMag XML export. WczytajPlik loads the XML from the named stream or
 * the saved path, converts its documents into sales and purchase register entries, gives each
 * distinct counterparty a temporary id and matches it to an enova Kontrahent, then publishes the
 * matches as an editable list in the context. ImporterKrok2 reads that list back, filters the
 * register entries by the NIP options, saves or maps counterparties in their own sessions and
 * returns a query that runs the Optima import with the filtered entries. The lists filled by
 * WczytajPlik are shared state, so it must run before ImporterKrok2 on the same instance.
 */
namespace PriveTec.ImportWFMag._dodatek.Zakładka
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;

    using Soneta.Business;
    using Soneta.Business.UI;
    using Soneta.Types;

    using PriveTec.ImportWFMag._dodatek.Model;
    using PriveTec.ImportWFMag._dodatek.Tool;

    using PriveTec.ImporterOptima._config.model;
    using PriveTec.ImporterOptima.ImportO;
    using PriveTec.ImporterOptima.Model;
    using PriveTec.ImportWFMag._dodatek._config;

    using Soneta.Core;
    using PriveTec.ImportWFMag._dodatek.MapXML;
    using Soneta.CRM;
    using static PriveTec.ImportWFMag._dodatek.MapXML.Tools;
    using static PriveTec.ImportWFMag._dodatek.Zakładka.ImpWFMagExtenderPage;
    
    public class ImpWFMagExtenderPage : ContextBase
    {
        /// <summary>
        /// Key under which Load and Save keep the Plik property.
        /// </summary>
        static readonly string key = "ImpWFmagParamsPage";

        
        /// <summary>
        /// Passed to each counterparty Save in ImporterKrok2 and receives the errors caught there.
        /// </summary>
        public Log WFMagImportLog = new Log("WFMagImport", true);


        public InfoCompilation3 info3 { get; set; } = new InfoCompilation3();

        #region Definicja pól ustawień uproszczonego importu WFMAg

        /// <summary>
        /// These two options choose which register entries ImporterKrok2 keeps: both true keeps
        /// all, only OptionNIP keeps entries with a NIP, only OptionBezNIP keeps entries without
        /// one, and both false keeps none.
        /// </summary>
        public bool OptionBezNIP { get; set; } = true;
        public bool OptionNIP { get; set; } = true;

        #endregion

        /// <summary>
        /// Filled by WczytajPlik from the XML and converted again by ImporterKrok2; empty until a
        /// file is loaded.
        /// </summary>
        List<KontrahentWfMagXML> listaKontrahentowWFMag = new List<KontrahentWfMagXML>();
        List<DokumentWfMagXML> listaDokumentowWFMag = new List<DokumentWfMagXML>();
        List<ArtykulWfMagXML> listaArtykulowWFMag = new List<ArtykulWfMagXML>();

        /// <summary>
        /// Recomputed at the end of WczytajPlik: all distinct counterparties, then those matched by
        /// default lookup, by mapping, or not at all.
        /// </summary>
        public int KontrWszyscy { get; set; } = 0;
        public int KontrDopasowani { get; set; } = 0;
        public int KontrMapowani { get; set; } = 0;
        public int KontrBrakDop { get; set; } = 0;

        /// <summary>
        /// One entry per distinct counterparty, built in WczytajPlik; newlist turns it into the
        /// list shown in the grid.
        /// </summary>
        public List<MapKontrEnovaPlik> listaMapowanychKontrahentow { get; set; } = new List<MapKontrEnovaPlik>();


        public List<RejestrIO> listaRejIO { get; set; } = new List<RejestrIO>();
        /// <summary>
        /// Distinct counterparties, each carrying the IDKontrTmp that links it to its register
        /// entries; ImporterKrok2 saves or maps each one.
        /// </summary>
        public List<KontrahentXML> listaKontr { get; set; } = new List<KontrahentXML>();

        /// <summary>
        /// Built once by CreateViewInfo and reused, so the event handlers are attached only once.
        /// </summary>
        private ViewInfo cacheViewInfo = null;

        

        public ImpWFMagExtenderPage(Context cx) : base(cx)
        {
            // Load runs first so the Plik value is restored before the counters are reset.
            Load();
            KontrWszyscy = 0;
            KontrDopasowani = 0;
            KontrMapowani = 0;
            KontrBrakDop = 0;
            
        }



        #region Deklaracja pola "Plik"

        public NamedStream PlikNS { get; set; }

        public string Plik
        {
            // The path lives in the context keyed by the string type; the setter also persists it
            // through Save.
            get { return (string)this.Context[typeof(string)]; }
            set
            {
                this.Context[typeof(string)] = value;
                this.Save();
            }
        }
        
        #endregion

        #region Deklaracja przycisku "GetListSender"

        public object GetListPlik()
        {
            return new FileDialogInfo
            {
                Title = "Wybierz plik",
                Filter = "Pliki xml (*.xml)|*.xml"
            };
        }
        #endregion




        #region Przyciski Właściwe

        public object Wczyt()
        {
            return WczytajPlik() ;
        }
        #endregion

       
        #region Metody Prywatne

        /// <summary>
        /// A NIP counts as missing when null, empty, or "brak" or "brka" in any letter case; for
        /// example "BRAK" gives false and "1234563218" gives true.
        /// </summary>
        private bool SprawdzCzyNIP(RejestrIO rejIO)
        {
            if (string.IsNullOrEmpty(rejIO.NIP))
            {
                return false;
            }
            else
            {
                string n = rejIO.NIP;
                if (n.ToLower() == "brak")
                    return false;
                else if (n.ToLower() == "brka")
                    return false;
                else
                {
                    return true;
                }

            }

        }
        public XmlDocument WczytajPlik()
        {
            // The register list is rebuilt on each load, so a second call keeps nothing from the
            // previous file.
            listaRejIO = new List<RejestrIO>();
            XmlDocument xmlDokument = new XmlDocument();
            if (PlikNS != null)
            {
                // The named stream takes precedence over the saved path, and it is disposed right
                // after loading.
                using (var strumien = PlikNS.GetStream()) xmlDokument.Load(strumien);
                
            }
            else
            {
                xmlDokument.Load(Plik);
            }

            

            XmlManager xmlManager = new XmlManager();
            listaKontrahentowWFMag = xmlManager.WczytajKontrahentow(xmlDokument);
            listaDokumentowWFMag = xmlManager.WczytajDokumenty(xmlDokument);
            listaArtykulowWFMag = xmlManager.WczytajArtykuly(xmlDokument);

            #region Mapowanie Kontrahentów WFMag

            List<MapKontrEnovaPlik> mapKontr = new List<MapKontrEnovaPlik>();

            // Settings for the WFMag filter; this call passes true as the third argument, whereas
            // ImporterKrok2 passes false.
            UstawieniaEnova settings = UstawieniaEnova.GetInstance(this.Session, EnumTools.FiltryImporteraOptima.ImportWFMag, true);

            KonwerterWFMag wfm = new KonwerterWFMag();

            listaKontr = new List<KontrahentXML>();
            // Sales entries are added before purchase entries, and that order decides which entry
            // first introduces each counterparty and so which temporary id it gets.
            var RejestrSprzedaży = wfm.KonwertujDokumentDoRejestrSprzedazy(listaDokumentowWFMag, listaKontrahentowWFMag, listaArtykulowWFMag);
            var RejestrZakupu = wfm.KonwertujDokumentDoRejestrZakupu(listaDokumentowWFMag, listaKontrahentowWFMag, listaArtykulowWFMag);

            foreach (var item in RejestrSprzedaży)
            {
                var rej = new RejestrIO(item);
                listaRejIO.Add(rej);
            }

            foreach (var item in RejestrZakupu)
            {
                var rej = new RejestrIO(item);
                listaRejIO.Add(rej);
            }

            // Temporary ids start at 1 and grow by one per new counterparty; entries for A, B, A
            // give A id 1 and B id 2, and the third entry reuses 1.
            int IDKontrTmp = 1;
            foreach (RejestrIO rej in listaRejIO)
            {
                KontrahentXML kontrahent = new KontrahentXML(rej);
                // When Item1 is true the counterparty is added as new; otherwise Item2 is the
                // already listed counterparty whose id this entry takes.
                System.Tuple<bool, KontrahentXML> ist = CzyDodacDoListyKontr(listaKontr, kontrahent);
                bool ifExists = ist.Item1;
                if (ifExists == true)
                {
                    kontrahent.IDKontrTmp = IDKontrTmp;
                    IDKontrTmp = IDKontrTmp + 1;
                    listaKontr.Add(kontrahent);
                    MapKontrEnovaPlik mapKontrEnovaPlik = new MapKontrEnovaPlik();
                    mapKontrEnovaPlik.Kontrahent = kontrahent;
                    mapKontrEnovaPlik.nazwaPlik = kontrahent.GetNazwaKontrahenta;
                    mapKontrEnovaPlik.nipPlik = kontrahent.GetNIP;

                    Session sesja = this.Session;

                    // The default lookup always runs, but its result is used only when mapping is
                    // off or the mapped lookup finds nothing.
                    IPodmiot podmiotDomyslny = KontrahentXML.ZnajdzKontrahenta(
                        settings,
                        sesja,
                        null,
                        kontrahent, false);

                    bool znajdzDomyslny = true;

                    if (settings.CzyMapowacKontrahentow == true)
                    {
                        IPodmiot mapowany = KontrahentXML.ZnajdzKontrahenta(
                            settings,
                            sesja,
                            null,
                            kontrahent, true);

                        // A mapped match takes precedence over the default one and marks the entry
                        // as mapowany.
                        if (mapowany != null)
                        {
                            znajdzDomyslny = false;
                            mapKontrEnovaPlik.KontrahentEnova = (Soneta.CRM.Kontrahent)mapowany;
                            mapKontrEnovaPlik.TypMapowania = MapKontrEnum.mapowany;
                        }
                    }

                    if (znajdzDomyslny == true)
                    {
                        if (podmiotDomyslny != null)
                        {
                            mapKontrEnovaPlik.KontrahentEnova = (Soneta.CRM.Kontrahent)podmiotDomyslny;
                            mapKontrEnovaPlik.TypMapowania = MapKontrEnum.domyslnie;
                        }
                        else
                        {
                            // With neither match KontrahentEnova stays unset, and the entry is
                            // counted in KontrBrakDop.
                            mapKontrEnovaPlik.TypMapowania = MapKontrEnum.brak;
                        }
                    }

                    // Links the register entry to its counterparty through the temporary id.
                    rej.IDKontrTmp = kontrahent.IDKontrTmp;
                    mapKontr.Add(mapKontrEnovaPlik);
                }
                else
                {
                    rej.IDKontrTmp = ist.Item2.IDKontrTmp;
                }
            }

            // przypisanie do listy publicznej klasy
            listaMapowanychKontrahentow = mapKontr;

            // The grid list is built from listaMapowanychKontrahentow, so the assignment above
            // must come first; storing it in the context replaces any list left from an earlier
            // load.
            ArrayListMapKontr lista = newlist(Context.Session);

            this.Context.Set(lista);

            KontrWszyscy = mapKontr.Count();
            KontrDopasowani = mapKontr.Where(k => k.TypMapowania == MapKontrEnum.domyslnie).Count();
            KontrMapowani = mapKontr.Where(k => k.TypMapowania == MapKontrEnum.mapowany).Count();
            KontrBrakDop = mapKontr.Where(k => k.TypMapowania == MapKontrEnum.brak).Count();
            #endregion

            return null; // wyraźnie zwracamy null, bo nie chcemy otwierać okna z wynikiem
        }

        public object ImporterKrok2()
        {
            UstawieniaEnova settings = UstawieniaEnova.GetInstance(Session, EnumTools.FiltryImporteraOptima.ImportWFMag, false);


            // Reads the grid list back, user edits included; WczytajPlik must have stored it in
            // this context, since a null list would make the foreach throw.
            ArrayListMapKontr listaz = getlistfromcx(this.Context);
            List<MapKontrEnovaPlik2> lista = new List<MapKontrEnovaPlik2>();
            foreach (MapKontrEnovaPlik2 item in listaz)
            {
                lista.Add(item);
            }
            List<MapKontrEnovaPlik> mapKontr = MapKontrEnovaPlik.CastToMapKontr(lista);

            KonwerterWFMag wfm = new KonwerterWFMag();


            ImportOptimaImportStat stats = new ImportOptimaImportStat();



            List<RejestrIO> rejestrRAZEM = new List<RejestrIO>();

            List<RejestrIO> rejestrSprzedaz = new List<RejestrIO>();
            List<RejestrIO> rejestrZakup = new List<RejestrIO>();

            // The conversion runs again on the lists kept from WczytajPlik, so any change to the
            // NIP options between the two steps takes effect here.
            var RejestrSprzedaży = wfm.KonwertujDokumentDoRejestrSprzedazy(listaDokumentowWFMag, listaKontrahentowWFMag, listaArtykulowWFMag);
            foreach (var item in RejestrSprzedaży)
            {
                RejestrIO ri = new RejestrIO(item);
                bool fNIP = SprawdzCzyNIP(ri);
                // Keep rule: both options on keeps every entry; otherwise an entry stays when it
                // has a NIP and OptionNIP is on, or lacks one and OptionBezNIP is on.
                if (OptionBezNIP == true && OptionNIP == true)
                {
                    rejestrSprzedaz.Add(ri);
                }
                else if (OptionNIP == true && fNIP == true)
                {
                    rejestrSprzedaz.Add(ri);
                }
                else if (OptionBezNIP == true && fNIP == false)
                {
                    rejestrSprzedaz.Add(ri);
                }
            }
            var RejestrZakupu = wfm.KonwertujDokumentDoRejestrZakupu(listaDokumentowWFMag, listaKontrahentowWFMag, listaArtykulowWFMag);
            foreach (var item in RejestrZakupu)
            {
                RejestrIO ri = new RejestrIO(item);
                bool fNIP = SprawdzCzyNIP(ri);
                if (OptionBezNIP == true && OptionNIP == true)
                {
                    rejestrZakup.Add(ri);
                }
                else if (OptionNIP == true && fNIP == true)
                {
                    rejestrZakup.Add(ri);
                }
                else if (OptionBezNIP == true && fNIP == false)
                {
                    rejestrZakup.Add(ri);
                }
            }
            // Sales entries come before purchase entries in the combined list passed to the
            // import.
            if (rejestrSprzedaz.Count > 0)
            {
                rejestrRAZEM.AddRange(rejestrSprzedaz);
            }
            if (rejestrZakup.Count > 0)
            {
                rejestrRAZEM.AddRange(rejestrZakup);
            }




            // Each counterparty gets its own session and try block, so a failure is logged and the
            // loop goes on with the next one.
            foreach (KontrahentXML k in listaKontr)
            {
                try
                {
                    using (Session ses = Session.Login.CreateSession(false, true))
                    {
                        // Matches by temporary id; with no match nothing is written for this
                        // counterparty, though the session is still saved.
                        MapKontrEnovaPlik item = mapKontr.Where(l => l.Kontrahent.IDKontrTmp == k.IDKontrTmp).FirstOrDefault();
                        if (item != null)
                        {
                            if (item.KontrahentEnova != null)
                            {
                                k.GuidEnova = item.KontrahentEnova.Guid;

                                // With a matched record and mapping on, only entries whose
                                // mapowanie flag is set get the mapping feature written; with
                                // mapping off the counterparty goes through k.Save anyway and its
                                // Guid replaces the matched one.
                                if(settings.CzyMapowacKontrahentow)
                                {
                                    if (item.mapowanie == true)
                                    {                                        
                                        using (ITransaction trans = ses.Logout(true))
                                        {
                                            // Reloads the record by Guid inside ses, so the
                                            // feature change belongs to the transaction committed
                                            // below.
                                            Kontrahent kon = Soneta.CRM.CRMModule.GetInstance(ses).Kontrahenci[item.KontrahentEnova.Guid];

                                            string mapowaniePole = settings.CechaMapowanieKontrahentow;
                                            // The feature stores the NIP, or the name when the NIP
                                            // is empty; an entry with no NIP therefore writes its
                                            // name.
                                            string mapowanieValue = String.IsNullOrEmpty(k.GetNIP) ? k.GetNazwaKontrahenta: k.GetNIP;

                                            kon.Features[mapowaniePole] = mapowanieValue;

                                            trans.Commit();
                                        }

                                    }

                                }
                                else
                                {
                                    using (ITransaction trans = ses.Logout(true))
                                    {
                                        var kon = (Kontrahent)k.Save(settings, ses, stats, WFMagImportLog);
                                        k.GuidEnova = kon.Guid;
                                        trans.Commit();
                                    }
                                }
                                
                            }
                            else
                            {
                                // With no enova record matched, the counterparty is created
                                // through k.Save and its new Guid is kept for the register import.
                                using (ITransaction trans = ses.Logout(true))
                                {
                                    var kon = (Kontrahent)k.Save(settings,ses, stats, WFMagImportLog);
                                    k.GuidEnova = kon.Guid;
                                    trans.Commit();
                                }
                            }
                        }

                        ses.Save();
                    }
                }
                catch (Exception ex)
                {
                    WFMagImportLog.WriteLine("Błąd w zapisie kontrahenta: " + k.AKRONIM + " " + k.NAZWA_PELNA + ": " + ex.Message);
                }
            }


            // The final import runs on a new session with an empty context cloned onto it.
            Session sw = this.Session.Login.CreateSession(false, true);
            Context cx = Context.Empty.Clone(sw);


            PriveTec.ImporterOptima.FileImportOptima filter = new PriveTec.ImporterOptima.FileImportOptima();
            filter.Session = sw;

            PriveTec.ImporterOptima.ImportO.ImportOptimaXmlDocument importOptimaXmlDocument
                = new PriveTec.ImporterOptima.ImportO.ImportOptimaXmlDocument(filter);

            string namew = "Import WFMag";
            // The lambda only captures its arguments; the Optima import runs when the framework
            // invokes it with ImportOptimaParamsWFMag parameters, using the filtered entries and
            // the counterparties with their Guids.
            QueryContextInformation qt = QueryContextInformation.Create<ImportOptimaParamsWFMag>(p => filter.ImportWithParamsWFMag(cx, p, stats, rejestrRAZEM, listaKontr));
            
            qt.Context = cx;
            qt.Caption = namew;
            return qt;


            
        }
        #endregion

        #region Deklaracja obiektu "CustomListMapKontr"
        public ViewInfo CustomListMapKontr
        {
            get
            {
                return CreateViewInfo();
            }
        }

        private ViewInfo CreateViewInfo()
        {
            if (null == this.cacheViewInfo)
            {
                this.cacheViewInfo = new ViewInfo();
                this.cacheViewInfo.InitContext += new ContextEventHandler(this.ViewInfo_InitContext);
                this.cacheViewInfo.CreateView += new CreateViewEventHandler(this.ViewInfo_CreateView);
                this.cacheViewInfo.Action += new EventHandler<ActionEventArgs>(this.ViewInfo_Action);
            }
            return this.cacheViewInfo;
        }
        /// <summary>
        /// Builds the list only when the context lacks one, so edits survive repeated view
        /// initialisation.
        /// </summary>
        private void ViewInfo_InitContext(object sender, ContextEventArgs args)
        {

            if (getlistfromcx(args.Context) == null)
            {
                ArrayListMapKontr lista = newlist(args.Context.Session);

                args.Context.Set(lista);
            }
        }
        private void ViewInfo_CreateView(object sender, CreateViewEventArgs args)
        {
            ArrayListMapKontr lista = getlistfromcx(args.Context);
            // Dajemy listę elementów lista do prezentowania w tabeli
            args.DataSource = lista.ToArray();
        }

        private void ViewInfo_Action(object sender, ActionEventArgs args)
        {
            ArrayListMapKontr lista = getlistfromcx(args.Context);

            // Delete removes the focused row and stores the list back; New appends an empty row
            // built on the current session and focuses it.
            if (args.Action == ActionEventArgs.Actions.Delete)
            {
                lista.Remove((MapKontrEnovaPlik2)args.FocusedData);
                args.Context.Set(lista);
            }
            else if (args.Action == ActionEventArgs.Actions.New)
            {
                MapKontrEnovaPlik2 mapKontrEnovaPlik = new MapKontrEnovaPlik2(args.Context.Session);

                lista.Add(mapKontrEnovaPlik);
                args.FocusedData = mapKontrEnovaPlik;

            }
        
        }

        private ArrayListMapKontr getlistfromcx(Context cx)
        {
            if (cx.Contains(typeof(ArrayListMapKontr)))
            {
                object lista = cx[typeof(ArrayListMapKontr)];
                Type type = lista.GetType();
                // A plain ArrayList under this key yields a new empty list, which is not stored
                // back into the context.
                if (type == typeof(ArrayList))
                {
                    ArrayListMapKontr ArrayListMapKontr_ = new ArrayListMapKontr();
                    return ArrayListMapKontr_;
                    
                }
                else
                {
                    return (ArrayListMapKontr)lista;
                }
                
            }
            else
                return null;
            
        }
        private ArrayListMapKontr newlist(Session session)
        {
            ArrayListMapKontr ArrayListMapKontr_ = new ArrayListMapKontr();

            // An exception while copying is caught, and the list holds whatever items were added
            // before it.
            List<MapKontrEnovaPlik2> mapKontrEnovaPlik2 = MapKontrEnovaPlik.CastToMapKontr2(session, this.listaMapowanychKontrahentow);

            try
            {
                foreach (MapKontrEnovaPlik2 item in mapKontrEnovaPlik2)
                {
                    ArrayListMapKontr_.Add(item);
                }
            }
            catch
            {

            }
            return ArrayListMapKontr_;
        }
        #endregion
        #region Deklaracja metody "Load"

        /// <summary>
        /// Metoda służy do wczytywania parametrów z bazy danych.
        /// </summary>
        protected virtual void Load()
        {
            // Loads the stored path, defaulting to an empty string, into the context slot that the
            // Plik property reads.
            this.Context[typeof(string)] = Soneta.Business.ContextPropertyExtender.LoadProperty(this.Context, this, "Plik", ImpWFMagExtenderPage.key, "");
        }
        #endregion

        #region Deklaracja metody "Save"

        /// <summary>
        /// Metoda służy do zapisu parametrów do bazy danych.
        /// </summary>
        protected virtual void Save()
        {
            // Called from the Plik setter, so each path change is written at once.
            Soneta.Business.ContextPropertyExtender.SaveProperty(this.Context, this, "Plik", ImpWFMagExtenderPage.key);
        }
        #endregion
    }

}
