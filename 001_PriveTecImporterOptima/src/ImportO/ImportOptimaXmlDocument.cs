/*
 * Loads an Optima XML export, turns its contractor, sales-register and purchase-register elements
 * into lists of model objects, and writes them into an enova session one record at a time. The
 * expected order is constructor, then WczytajXml to get an XmlDocument, then ReadXml to fill the
 * lists for the sections enabled in ImportFilter.Params, then Save to write them. Before saving,
 * sales and purchase lists can be narrowed by the document-definition mapping in UstawieniaEnova.
 * Each record is written in its own transaction; a failing record is logged to importLog, counted
 * in the stats and skipped, so the rest still go through. A second public Save overload does the
 * same for a caller-built list of RejestrIO, giving each record its own session.
 */
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace PriveTec.ImporterOptima.ImportO
{
    public class ImportOptimaXmlDocument
    {
        private const float VERSION_NONE = 0;
        private const float VERSION_1 = 1;
        private const float VERSION_2 = 2;

        /// <summary>
        /// Taken from the filter in the constructor; every transaction in the list-based Save paths
        /// is opened on this session.
        /// </summary>
        internal readonly Session EnovaSession;
        /// <summary>
        /// Supplies Params, which decides which sections are read and saved. The Save methods
        /// dereference Params without a null check.
        /// </summary>
        internal readonly FileImportOptima ImportFilter;

        /// <summary>
        /// Null until ReadXml runs. ReadXml replaces this list and the two below with new lists on
        /// every call.
        /// </summary>
        public List<KontrahentXML> CtnKontrahenci;
        internal List<RejestrSprzedazyVatXML> CtnRejestrSprzedazy;
        internal List<RejestrZakupuVatXML> CtnRejestrZakupu;

        /// <summary>
        /// Receives notices and per-record error lines. progressLog receives each record just
        /// before it is saved.
        /// </summary>
        public readonly Log importLog = new Log("Import");
        public readonly Log progressLog = new Log("Progress");

        public ImportOptimaXmlDocument(FileImportOptima filter)
        {
            ImportFilter = filter;
            EnovaSession = filter.Session;
        }

        /// <summary>
        /// Returns a parsed document. Any failure, in reading or in parsing, is rethrown as one
        /// exception whose message is prefixed with a Polish text and which keeps the original as
        /// its inner exception.
        /// </summary>
        internal XmlDocument WczytajXml(NamedStream ns)
        {
            XmlDocument doc = null;

            try
            {
                doc = new XmlDocument();
                // With no resolver, DTDs and external entities named in the file are not fetched
                // during LoadXml.
                doc.XmlResolver = null;

                string content = string.Empty;

                // First pass uses the reader's default decoding. It exists only so the XML
                // declaration can be inspected.
                using (StreamReader sr = new StreamReader(ns.GetStream()))
                {
                    content = sr.ReadToEnd();
                }

                doc.LoadXml(content);

                // When the file starts with an XML declaration, its InnerText is the declaration's
                // text, e.g. version="1.0" encoding="Windows-1250". After lowercasing and removing
                // spaces this becomes version="1.0"encoding="windows-1250", which the checks below
                // match.
                string encod = doc.FirstChild.InnerText;
                encod = encod.ToLower().Replace(" ", "");

                // Re-reads the stream with the declared encoding and parses it again, so Polish
                // characters decode correctly. If neither encoding is found, the document from the
                // first pass is kept.
                if (encod.Contains("windows-1250"))
                {
                    using (StreamReader sr = new StreamReader(ns.GetStream(), Encoding.GetEncoding("Windows-1250")))
                    {
                        content = sr.ReadToEnd();
                    }

                    doc.LoadXml(content);
                }
                else if (encod.Contains("utf-8"))
                {
                    using (StreamReader sr = new StreamReader(ns.GetStream(), Encoding.UTF8))
                    {
                        content = sr.ReadToEnd();
                    }

                    doc.LoadXml(content);
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Nie można wczytać pliku XML: " + ex.Message, ex);
            }

            return doc;
        }

        /// <summary>
        /// Fills the three lists from the document, limited to the sections enabled in
        /// ImportFilter.Params. The lists are always recreated first, so a call with null Params
        /// leaves them empty, not null; a failure partway throws.
        /// </summary>
        internal void ReadXml(XmlDocument xmlDoc)
        {
            try
            {
                System.Diagnostics.Trace.Write("Wczytywanie pliku...", "Progress");

                CtnKontrahenci = new List<KontrahentXML>();
                CtnRejestrZakupu = new List<RejestrZakupuVatXML>();
                CtnRejestrSprzedazy = new List<RejestrSprzedazyVatXML>();

                XmlElement root = xmlDoc.DocumentElement;

                bool importKontrahenci = false;
                bool importZakup = false;
                bool importSprzedaz = false;

                if (ImportFilter.Params != null)
                {
                    if (ImportFilter.Params.Kontrahenci)
                    {
                        importKontrahenci = true;
                    }

                    importZakup = ImportFilter.Params.ImportZakup;
                    importSprzedaz = ImportFilter.Params.ImportSprzedaz;
                }

                if (importKontrahenci)
                {
                    // GetElementsByTagName matches elements at any depth under the root, not just
                    // direct children.
                    XmlNodeList listKontrahenci = root.GetElementsByTagName("KONTRAHENT");

                    foreach (XmlNode node in listKontrahenci)
                    {
                        KontrahentXML nKontrahent = new KontrahentXML();

                        foreach (XmlNode nodeChild in node.ChildNodes)
                        {
                            string value = "";

                            // ADRESY is a nested element, so its child nodes are passed on. Every
                            // other child is passed as its flattened text.
                            if (nodeChild.Name == "ADRESY")
                            {
                                value = nodeChild.InnerXml;
                                nKontrahent.GetTagNameValue(nodeChild.Name, nodeChild.ChildNodes);
                            }
                            else
                            {
                                value = nodeChild.InnerText;
                                nKontrahent.GetTagNameValue(nodeChild.Name, value);
                            }
                        }

                        CtnKontrahenci.Add(nKontrahent);
                    }
                }

                if (importZakup)
                {
                    XmlNodeList listZakupVat = root.GetElementsByTagName("REJESTR_ZAKUPU_VAT");

                    foreach (XmlNode nodeZakup in listZakupVat)
                    {
                        RejestrZakupuVatXML nZakup = new RejestrZakupuVatXML();

                        foreach (XmlNode nodeChild in nodeZakup.ChildNodes)
                        {
                            string value = "";

                            // These three elements hold repeated sub-elements, so their child node
                            // lists are passed instead of their text.
                            if (nodeChild.Name == "PLATNOSCI" || nodeChild.Name == "POZYCJE" || nodeChild.Name == "KODY_JPK")
                            {
                                value = nodeChild.InnerXml;
                                nZakup.GetTagNameValue(nodeChild.Name, nodeChild.ChildNodes);
                            }
                            else
                            {
                                value = nodeChild.InnerText;
                                nZakup.GetTagNameValue(nodeChild.Name, value);
                            }
                        }

                        CtnRejestrZakupu.Add(nZakup);
                    }
                }

                if (importSprzedaz)
                {
                    XmlNodeList listSprzedazyVat = root.GetElementsByTagName("REJESTR_SPRZEDAZY_VAT");

                    foreach (XmlNode nodeSprzedaz in listSprzedazyVat)
                    {
                        RejestrSprzedazyVatXML nSprzedaz = new RejestrSprzedazyVatXML();
                        foreach (XmlNode nodeChild in nodeSprzedaz.ChildNodes)
                        {
                            string value = "";

                            if (nodeChild.Name == "PLATNOSCI" || nodeChild.Name == "POZYCJE" || nodeChild.Name == "KODY_JPK")
                            {
                                XmlNodeList nodes = nodeChild.ChildNodes; ;
                                // Only the first child is checked. If it is itself named POZYCJE,
                                // e.g. POZYCJE wrapping another POZYCJE, that inner element's
                                // children are passed, so one extra level of nesting is skipped.
                                // Purchases have no such unwrapping.
                                var childNode = nodeChild.ChildNodes.Count > 0 ? nodeChild.ChildNodes[0] : null;

                                if (childNode != null)
                                {
                                    if (childNode.Name == "POZYCJE")
                                    {
                                        nodes = childNode.ChildNodes;
                                    }
                                    
                                }

                                value = nodeChild.InnerXml;
                                nSprzedaz.GetTagNameValue(nodeChild.Name, nodes);
                            }
                            else
                            {
                                value = nodeChild.InnerText;
                                nSprzedaz.GetTagNameValue(nodeChild.Name, value);
                            }
                        }

                        CtnRejestrSprzedazy.Add(nSprzedaz);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Błąd odczytu pliku XML: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Expects ReadXml to have run, because the lists are read without a null check.
        /// Contractors are saved first, then sales, then purchases. Sales and purchases also need
        /// DokumentyHandlowe, besides their own flag, and are skipped when their list is empty.
        /// </summary>
        internal void Save(ImportOptimaImportStat stats)
        {
            UstawieniaEnova ustEnova = UstawieniaEnova.GetInstance(EnovaSession,ImportFilter.Params.filter, false);

            // This only logs the mode. The filtering itself happens inside SaveRejestrSprzedazy
            // and SaveRejestrZakupu.
            if (ustEnova.TylkoDefiniowaneDokumenty != EnumTools.MapowanieDokumentow.Brak)
            {
                importLog.WriteLine("Włączona opcja filtrowania dokumentów.");
            }

            if (ImportFilter.Params.Kontrahenci && CtnKontrahenci.Count > 0)
            {
                System.Diagnostics.Trace.Write("Zapis Kontrahenci...", "Progress");
                SaveKontrahenci(stats, ustEnova);
            }

            if (ImportFilter.Params.DokumentyHandlowe && ImportFilter.Params.ImportSprzedaz && CtnRejestrSprzedazy.Count > 0)
            {
                System.Diagnostics.Trace.Write("Zapis Sprzedaż Ewidencja...", "Progress");
                SaveRejestrSprzedazy(stats, ustEnova);
            }

            if (ImportFilter.Params.DokumentyHandlowe && ImportFilter.Params.ImportZakup && CtnRejestrZakupu.Count > 0)
            {
                System.Diagnostics.Trace.Write("Zapis Zakup Ewidencja...", "Progress");
                SaveRejestrZakupu(stats, ustEnova);
            }
        }

        /// <summary>
        /// Each contractor gets its own transaction, so one failing contractor does not roll back
        /// the others.
        /// </summary>
        private void SaveKontrahenci(ImportOptimaImportStat stats,UstawieniaEnova ustEnova)
        {
            int i = 0;
            int total = CtnKontrahenci.Count;

            foreach (var kontr in CtnKontrahenci)
            {
                i++;

                // Percentage of items processed so far, e.g. item 3 of 8 gives 37.5, shown as 37.
                // The caller runs this only when the list is non-empty.
                double pc = (((double)i) / ((double)total)) * 100;

                System.Diagnostics.Trace.WriteLine("[ " + ((int)pc).ToString() + "% ] [ " + i.ToString() + " z " + total.ToString() + " ]", "Progress");
                try
                {
                    progressLog.WriteLine(kontr);

                    using (ITransaction tran = EnovaSession.Logout(true))
                    {
                        // The transaction is committed only if Save returns without throwing. On
                        // an exception, Commit is skipped and the transaction is disposed
                        // uncommitted.
                        kontr.Save(ustEnova, ImportFilter.Session, stats, importLog);

                        tran.Commit();
                    }
                }
                catch (Exception ex)
                {
                    importLog.WriteLine("{0}\r\n\tBłąd: {1}", kontr, ex.Message);
                    // Contractor failures are counted in ErrorsP. Document failures below go to
                    // Errors.
                    stats.ErrorsP++;
                }
            }
        }


        /// <summary>
        /// When filtering is on, the field itself is replaced by the filtered list, so after this
        /// call CtnRejestrSprzedazy holds only the records kept.
        /// </summary>
        private void SaveRejestrSprzedazy(ImportOptimaImportStat stats, UstawieniaEnova ustEnova)
        {
            if (ustEnova.TylkoDefiniowaneDokumenty != EnumTools.MapowanieDokumentow.Brak)
            {
                CtnRejestrSprzedazy = FiltrujListeS(ustEnova);
            }

            int i = 0;
            int total = CtnRejestrSprzedazy.Count;

            foreach (RejestrSprzedazyVatXML s in CtnRejestrSprzedazy)
            {
                i++;

                double pc = (((double)i) / ((double)total)) * 100;

                System.Diagnostics.Trace.WriteLine("[ " + ((int)pc).ToString() + "% ] [ " + i.ToString() + " z " + total.ToString() + " ]", "Progress");
                try
                {
                    progressLog.WriteLine(s);

                    using (ITransaction tran = EnovaSession.Logout(true))
                    {
                        // Receives this object, which gives the record access to the logs and the
                        // session held here.
                        s.Save(ImportFilter, stats, this);

                        tran.Commit();
                    }
                }
                catch (Exception ex)
                {
                    // Logs only the document number. The purchase path below logs the whole
                    // record.
                    importLog.WriteLine("{0}\r\n\tBłąd: {1}", s.NUMER, ex.Message);
                    stats.Errors++;
                }
            }
        }

        /// <summary>
        /// Same flow as the sales method, including replacing CtnRejestrZakupu with the filtered
        /// list.
        /// </summary>
        private void SaveRejestrZakupu(ImportOptimaImportStat stats, UstawieniaEnova ustEnova)
        {
            if (ustEnova.TylkoDefiniowaneDokumenty != EnumTools.MapowanieDokumentow.Brak)
            {
                CtnRejestrZakupu = FiltrujListeZ(ustEnova);
            }

            int i = 0;
            int total = CtnRejestrZakupu.Count;

            foreach (RejestrZakupuVatXML z in CtnRejestrZakupu)
            {
                i++;

                double pc = (((double)i) / ((double)total)) * 100;

                System.Diagnostics.Trace.WriteLine("[ " + ((int)pc).ToString() + "% ] [ " + i.ToString() + " z " + total.ToString() + " ]", "Progress");
                try
                {
                    progressLog.WriteLine(z);

                    using (ITransaction tran = EnovaSession.Logout(true))
                    {
                        z.Save(ImportFilter, stats, this);

                        tran.Commit();
                    }
                }
                catch (Exception ex)
                {
                    importLog.WriteLine("{0}\r\n\tBłąd: {1}", z, ex.Message);
                    stats.Errors++;
                }
            }
        }

        /// <summary>
        /// Overload for an already-built list of RejestrIO together with the contractors they may
        /// use. It does not use the lists filled by ReadXml, and needs ImportFilter.Params to be
        /// set.
        /// </summary>
        public void Save(ImportOptimaImportStat stats, List<RejestrIO> rejestry, List<KontrahentXML> listaKontr)
        {
            UstawieniaEnova ustEnova = UstawieniaEnova.GetInstance(EnovaSession, ImportFilter.Params.filter, false);

            if (ustEnova.TylkoDefiniowaneDokumenty != EnumTools.MapowanieDokumentow.Brak)
            {
                importLog.WriteLine("Włączona opcja filtrowania dokumentów.");

                // Reassigns only the parameter, so the caller's list is left unchanged.
                rejestry = FiltrujListe(ustEnova, rejestry);
            }

            int i = 0;
            int total = rejestry.Count;

            foreach (RejestrIO r in rejestry)
            {
                i++;

                double pc = (((double)i) / ((double)total)) * 100;

                System.Diagnostics.Trace.WriteLine("[ " + ((int)pc).ToString() + "% ] [ " + i.ToString() + " z " + total.ToString() + " ]", "Progress");
                try
                {
                    progressLog.WriteLine(r);

                    // Each record runs in a fresh session created from the filter's login and is
                    // disposed at the end, so changes left from one record do not reach the next.
                    using (Session sessionD = ImportFilter.Session.Login.CreateSession(false, true,"SesjaDokumentu"))
                    {
                        Row dekretRow = null;
                        using (ITransaction tran = sessionD.Logout(true))
                        {
                            // A null row stands for a document that was not created. In that case
                            // the transaction is not committed and the session is not saved.
                            dekretRow = SaveDokEwi.Save(sessionD, importLog, ImportFilter.Params, stats, listaKontr, r, false, true);

                            if (dekretRow != null)
                                tran.Commit();
                        }

                        // Commit only applies the changes inside sessionD. Save then persists
                        // them, and runs only after a successful commit.
                        if (dekretRow != null)
                            sessionD.Save();                        
                    }
                }
                catch (Exception ex)
                {
                    importLog.WriteLine("{0}\r\n\tBłąd: {1}", r.NUMER, ex.Message);
                    stats.Errors++;
                }
            }
        }

        /// <summary>
        /// Keeps the sales records allowed by the mapping mode. Only definitions of the
        /// sales-register type with Uzywaj set are used. Both enums are cast to int because they
        /// are different types.
        /// </summary>
        private List<RejestrSprzedazyVatXML> FiltrujListeS(UstawieniaEnova ustEnova)
        {
            var wynik = new List<RejestrSprzedazyVatXML>();

            var definicje = ustEnova.MapowanieDefinicjeDok.Where(d => (int)d.Typ == (int)TypDokumentow.RejestrSprzedazy && d.Uzywaj == true).ToList();
            MapowanieDefinicjeOptima definicja;
            
            foreach (RejestrSprzedazyVatXML rej in CtnRejestrSprzedazy)
            {
                // A record matches when a definition's name equals its TYP. If several definitions
                // share that name, the first one is taken.
                definicja = definicje.Where(d => d.DefinicjaNazwa == rej.TYP).FirstOrDefault();


                // Definiowane keeps only matched records, and PominWyjatki keeps only unmatched
                // ones. For example, with one definition named FS, records of TYP FS are kept
                // under Definiowane and dropped under PominWyjatki. Any other non-Brak mode gives
                // an empty list.
                if (ustEnova.TylkoDefiniowaneDokumenty == EnumTools.MapowanieDokumentow.Definiowane)
                {
                    if (definicja != null)
                    {
                        wynik.Add(rej);
                    }
                }
                else if (ustEnova.TylkoDefiniowaneDokumenty == EnumTools.MapowanieDokumentow.PominWyjatki)
                {
                    if (definicja == null)
                    {
                        wynik.Add(rej);
                    }
                }
            }

            return wynik;
        }
        /// <summary>
        /// Mirror of FiltrujListeS for purchases, using definitions of the purchase-register type.
        /// </summary>
        private List<RejestrZakupuVatXML> FiltrujListeZ(UstawieniaEnova ustEnova)
        {
            var wynik = new List<RejestrZakupuVatXML>();

            var definicje = ustEnova.MapowanieDefinicjeDok.Where(d => (int)d.Typ == (int)TypDokumentow.RejestrZakupu && d.Uzywaj == true).ToList();
            MapowanieDefinicjeOptima definicja;

            foreach (RejestrZakupuVatXML rej in CtnRejestrZakupu)
            {
                definicja = definicje.Where(d => d.DefinicjaNazwa == rej.TYP).FirstOrDefault();
                
                if (ustEnova.TylkoDefiniowaneDokumenty == EnumTools.MapowanieDokumentow.Definiowane)
                {
                    if (definicja != null)
                    {
                        wynik.Add(rej);
                    }
                }
                else if (ustEnova.TylkoDefiniowaneDokumenty == EnumTools.MapowanieDokumentow.PominWyjatki)
                {
                    if (definicja == null)
                    {
                        wynik.Add(rej);
                    }
                }
            }

            return wynik;

        }
        /// <summary>
        /// Unlike the two methods above, this one draws on definitions of every type. A record
        /// matches only when both the definition's Typ equals its TypDok and the name equals its
        /// TYP, so the same name can be mapped separately per document type. The two modes behave
        /// as in FiltrujListeS.
        /// </summary>
        private List<RejestrIO> FiltrujListe(UstawieniaEnova ustEnova, List<RejestrIO> sourceList)
        {
            var wynik = new List<RejestrIO>();

            var definicje = ustEnova.MapowanieDefinicjeDok.Where(d => d.Uzywaj==true).ToList();
            MapowanieDefinicjeOptima definicja;

            foreach (RejestrIO rej in sourceList)
            {
                definicja = definicje.Where(d => d.Typ == rej.TypDok && d.DefinicjaNazwa == rej.TYP).FirstOrDefault();


                if (ustEnova.TylkoDefiniowaneDokumenty == EnumTools.MapowanieDokumentow.Definiowane)
                {
                    if (definicja != null)
                    {
                        wynik.Add(rej);
                    }
                }
                else if(ustEnova.TylkoDefiniowaneDokumenty ==EnumTools.MapowanieDokumentow.PominWyjatki )
                {
                    if (definicja == null)
                    {
                        wynik.Add(rej);
                    }
                }
            }
            return wynik;
        }
    }
}
