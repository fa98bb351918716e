/*
 * Loads a BSOPT invoice file and turns it into header objects with their line items. WczytajXml
 * parses the stream once to read the XML declaration, then re-reads it as Windows-1250 or UTF-8
 * when the declaration names either encoding. ReadXml must run on that document next. It builds
 * CtnFaktury from Faktura elements, then attaches each FakturaWiersz to the header with the same
 * invoice number. CtnFaktury is null until ReadXml runs, and each call replaces it.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.Collections.Generic;

using Soneta.Types;
using Soneta.Business;

using Dokumenty = PriveTec.ImporterOptima.Importery.BSOPT.Model;
using Xml = PriveTec.ImporterOptima.Model;
using System.Linq;
using PriveTec.ImporterOptima.Importery.BSOPT.Model;

namespace PriveTec.ImporterOptima.Importery.BSOPT.Import
{


    public class ImportBSOPTXmlDocument {

        public readonly Log importLog = new Log("Import"); 
		public readonly Log progressLog = new Log("Progress");
		
        private const float VERSION_NONE = 0.0f;
        private const float VERSION_1 = 1.0f;
        private const float VERSION_2 = 2.0f; 
		
        /// <summary>
        /// Taken from the filter in the constructor, so it is the filter's own session.
        /// </summary>
        internal readonly Session EnovaSession;

        /// <summary>
        /// Filtr z danymi do importu
        /// </summary>
        internal readonly FileImportBSOPT ImportFilter;


        /// <summary>
        /// Filled by ReadXml; headers that get no lines keep a null Pozycje list.
        /// </summary>
        internal List<Dokumenty.BSOPTFakturaXML> CtnFaktury;

        public ImportBSOPTXmlDocument(FileImportBSOPT filter) {
            this.ImportFilter = filter;
            this.EnovaSession = filter.Session;
        }

        /// <summary>
        /// Metoda do pobierania pliku xml.
        /// </summary>
        internal XmlDocument WczytajXml(NamedStream ns) {
            XmlDocument doc = null;

            try {
                doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;

                string xmlInput = string.Empty;
                // This first read uses the reader's default UTF-8 decoding; it only needs to get
                // far enough to parse the declaration.
                using (StreamReader sr = new StreamReader(ns.GetStream())) {
                    xmlInput = sr.ReadToEnd();
                }

                doc.LoadXml(xmlInput);
                // When the file starts with an XML declaration, its InnerText is the declaration
                // text, for example version="1.0" encoding="windows-1250".
                var xmlElem = doc.FirstChild.InnerText;
                // Lowercasing and removing spaces lets "Windows-1250" and encoding = "UTF-8" match
                // the checks below.
                xmlElem = xmlElem.ToLower().Replace(" ", "");

                if (xmlElem.Contains("windows-1250")) {
                    using (StreamReader sr = new StreamReader(ns.GetStream(), Encoding.GetEncoding("Windows-1250"))) {
                        xmlInput = sr.ReadToEnd();
                    }
                    doc.LoadXml(xmlInput);
                }
                else if (xmlElem.Contains("utf-8")) {
                    using (StreamReader sr = new StreamReader(ns.GetStream(), Encoding.UTF8)) {
                        xmlInput = sr.ReadToEnd();
                    }
                    doc.LoadXml(xmlInput);
                }
            }
            catch (Exception ex) {
                // Any read or parse failure is rethrown with a prefixed message, and the original
                // is kept as the inner exception.
                throw new Exception("Nie można wczytać pliku XML: " + ex.Message, ex);
            }
            return doc;
        } /*WczytajXml*/

        /// <summary>
        /// Wczytywanie wszystkich danych z dokumentu xml do modelu dokumentu VAT
        /// Wczytywanie danych pliku źródłowego
        /// </summary>
        internal void ReadXml(XmlDocument xmlDoc) {
            try {
                Trace.Write("Wczytywanie pliku...", "Progress");
                this.CtnFaktury = new List<Dokumenty.BSOPTFakturaXML>();
                
                XmlElement root = xmlDoc.DocumentElement;                
                // GetElementsByTagName matches Faktura elements at any depth, not only direct
                // children of the root.
                XmlNodeList naglowek = root.GetElementsByTagName("Faktura");                

                foreach (XmlNode item in naglowek) {
                    Dokumenty.BSOPTFakturaXML faktura = new Dokumenty.BSOPTFakturaXML();

                    foreach (XmlNode child in item.ChildNodes) {
                        string value = "";
                        // An address has nested elements, so its node is passed whole; every other
                        // field is passed as flat text.
                        if (child.Name == "Adres") {
                            value = child.InnerXml;
                            faktura.GetTagNameValue(child.Name, child);
                        }
                        else {
                            value = child.InnerText;
                            faktura.GetTagNameValue(child.Name, value);
                        }
                    }
                    this.CtnFaktury.Add(faktura);
                }

                // Lines are read only after all headers exist, so a line may come before its
                // header in the file.
                XmlNodeList wiersz = root.GetElementsByTagName("FakturaWiersz");
                foreach (XmlNode item in wiersz) {
                    Dokumenty.BSOPTFakturaWierszXML fakturaWiersz = new Dokumenty.BSOPTFakturaWierszXML();
                    foreach (XmlNode child in item.ChildNodes) {
                        string value = child.InnerText;
                        fakturaWiersz.GetTagNameValue(child.Name, value);
                    }

                    // A line whose invoice number matches no header is logged and skipped, and
                    // the remaining lines are still read.
                    Dokumenty.BSOPTFakturaXML faktur = this.CtnFaktury.Find(faktura => faktura.NumerFaktury == fakturaWiersz.NumerFaktury);
                    if (faktur == null) {
                        importLog.WriteLine("Pozycja bez faktury: {0}", fakturaWiersz.NumerFaktury);
                        continue;
                    }

                    if (faktur.Pozycje == null)
                        faktur.Pozycje = new List<BSOPTFakturaWierszXML>();
                    
                    faktur.Pozycje.Add(fakturaWiersz);

                    // Find and FindIndex both pick the first header with this number, so this
                    // stores the same object back in the slot it already holds.
                    this.CtnFaktury[this.CtnFaktury.FindIndex(ind => ind.NumerFaktury == faktur.NumerFaktury)] = faktur;
                }

            }
            catch (Exception ex) {
                throw new Exception("Błąd odczytu pliku XML: " + ex.Message, ex);
            }
        }/*ReadXml*/   
        
    }
}
