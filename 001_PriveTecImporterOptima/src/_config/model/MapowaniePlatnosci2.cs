/*
 * Keeps payment mappings as JSON in the session's storage provider, with one file per import
 * filter. On load, PobierzGrupyConfig reads the filter's file and deserializes it into this
 * GUID-string form. It then resolves each GUID to a live payment method and cash register record
 * and builds MapowaniePlatnosci objects. Saving runs the other way: the live objects are copied
 * here, and the property setters fill in the GUID strings. The list is then serialized and written
 * to the same path under a shared storage context. Read failures become an empty list, and write
 * failures become a status text.
 */
using PriveTec.ImporterOptima.Model;
using Soneta.Kasa;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace PriveTec.ImporterOptima._config.model
{
    /// <summary>
    /// Only members marked DataMember are serialized, so the JSON holds just the name and the two
    /// GUID strings under the keys Nazwa, SposobZaplaty and EwidencjaSP. The object-typed
    /// properties are never written.
    /// </summary>
    [DataContract]
    public class MapowaniePlatnosci2
    {
        [DataMember(Name = "Nazwa")]
        public string Nazwa { get; set; }

        [DataMember(Name = "SposobZaplaty")]
        public string SposobZaplatyS { get; set; }

        [DataMember(Name = "EwidencjaSP")]
        public string EwidencjaSPS { get; set; }

        
        private SposobZaplaty _SposobZaplaty;

        public SposobZaplaty SposobZaplaty
        {
            get { return _SposobZaplaty; }
            // The setter keeps SposobZaplatyS in step with the object's Guid. Assigning null
            // clears the object but leaves SposobZaplatyS as it was.
            set
            {
                _SposobZaplaty = value;
                if (_SposobZaplaty != null)
                {
                    this.SposobZaplatyS = _SposobZaplaty.Guid.ToString();
                }
            }
        }

        private EwidencjaSP _EwidencjaSP;

        public EwidencjaSP EwidencjaSP
        {
            get { return _EwidencjaSP; }
            // This works like the SposobZaplaty setter: a non-null value copies its Guid into
            // EwidencjaSPS, and null leaves the string untouched.
            set
            {
                _EwidencjaSP = value;
                if (_EwidencjaSP != null)
                {
                    this.EwidencjaSPS = _EwidencjaSP.Guid.ToString();
                }
            }
        }

        /// <summary>
        /// Returns the objects as deserialized, with only the string members set and the two object
        /// properties null. A missing or unreadable file gives an empty list.
        /// </summary>
        public static List<MapowaniePlatnosci2> PobierzGrupy(Soneta.Business.Session session,
           EnumTools.FiltryImporteraOptima filter)
        {
            List<MapowaniePlatnosci2> list = new List<MapowaniePlatnosci2>();

            string json = PobierzJSON(session, filter);
            list = DeserializerJSON(json);
            return list;
        }

        public static List<MapowaniePlatnosci> PobierzGrupyConfig(Soneta.Business.Session session,
           EnumTools.FiltryImporteraOptima filter)
        {
            List<MapowaniePlatnosci2> list = PobierzGrupy(session, filter);



            return castToMapowaniePlatnosci(list, session, filter);
        }


        /// <summary>
        /// Only the storage write reports failure through the returned text. An exception while
        /// copying or serializing still propagates to the caller.
        /// </summary>
        public static string ZapiszGrupyConfig(List<MapowaniePlatnosci> list, Soneta.Business.Session session,
            EnumTools.FiltryImporteraOptima filter)
        {
            string ret = "";
            List<MapowaniePlatnosci2> lcf = castToMapowaniePlatnosci2(list);
            string json = SerializeJSON(lcf);

            var zapisano = ZapiszJSON(session, json, filter);
            if (zapisano)
            {
                ret = "Zapisano";
            }
            else
            {
                ret = "Błąd zapisu";
            }
            return ret;
        }


        private static List<MapowaniePlatnosci> castToMapowaniePlatnosci(
            List<MapowaniePlatnosci2> listaGrKD, Soneta.Business.Session session,
            EnumTools.FiltryImporteraOptima filter)
        {
            List<MapowaniePlatnosci> lista = new List<MapowaniePlatnosci>();
            foreach (var grKd in listaGrKD)
            {
                Soneta.Kasa.SposobZaplaty _SposobZaplaty = null;
                // An invalid GUID string, or a failed lookup in the module's collection, is
                // swallowed here. The mapping is still added, keeping its Nazwa but with a null
                // payment method.
                if (!string.IsNullOrEmpty(grKd.SposobZaplatyS))
                {
                    try
                    {
                        Guid guidSP = new Guid(grKd.SposobZaplatyS);
                        _SposobZaplaty = KasaModule.GetInstance(session).SposobyZaplaty[guidSP];
                    }
                    catch
                    {
                    }
                }
                EwidencjaSP _EwidencjaSP = null;
                if (!string.IsNullOrEmpty(grKd.EwidencjaSPS))
                {
                    try
                    {
                        Guid guidEwidSP = new Guid(grKd.EwidencjaSPS);
                        _EwidencjaSP = KasaModule.GetInstance(session).EwidencjeSP[guidEwidSP];
                    }
                    catch
                    {
                    }
                }



                // The new object receives the session and filter as well, so it is bound to the
                // same filter whose file it came from.
                lista.Add(new MapowaniePlatnosci(session, filter)
                {
                    Nazwa = grKd.Nazwa,
                    SposobZaplaty = _SposobZaplaty,
                    EwidencjaSP = _EwidencjaSP,

                });
            }
            return lista;
        }

        private static List<MapowaniePlatnosci2> castToMapowaniePlatnosci2(List<MapowaniePlatnosci> list)
        {

            List<MapowaniePlatnosci2> lista = new List<MapowaniePlatnosci2>();
            foreach (var item in list)
            {
                // The initializer assigns through the setters, which is what fills in
                // SposobZaplatyS and EwidencjaSPS. A source entry with a null EwidencjaSP leaves
                // EwidencjaSPS null in the JSON.
                lista.Add(new MapowaniePlatnosci2()
                {
                    Nazwa = item.Nazwa,
                    SposobZaplaty = item.SposobZaplaty,
                    EwidencjaSP = item.EwidencjaSP,
                });
            }
            return lista;
        }

        private static List<MapowaniePlatnosci2> DeserializerJSON(string JSON)
        {
            List<MapowaniePlatnosci2> list = new List<MapowaniePlatnosci2>();

            // An empty string, including the one returned after a failed read, skips the
            // serializer. Malformed non-empty JSON would throw from ReadObject, because nothing
            // here catches it.
            if (string.IsNullOrEmpty(JSON))
                return list;

            using (MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(JSON)))
            {
                var ser = new DataContractJsonSerializer(typeof(List<MapowaniePlatnosci2>));
                list = (List<MapowaniePlatnosci2>)ser.ReadObject(ms);
            }
            return list;
        }

        private static string SerializeJSON(List<MapowaniePlatnosci2> lista)
        {
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(List<MapowaniePlatnosci2>));
            MemoryStream stream = new MemoryStream();
            // The writer emits UTF-8 into the memory stream. The position has to go back to zero
            // before reading, or ReadToEnd would return an empty string.
            ser.WriteObject(stream, lista);

            stream.Position = 0;
            StreamReader sr = new StreamReader(stream);

            var json = sr.ReadToEnd();
            sr.Close();
            stream.Close();
            return json;
        }

        private static string PobierzJSON(Soneta.Business.Session session,
                    EnumTools.FiltryImporteraOptima filter)
        {
            // The enum value is turned into a storage path through the attribute on that member.
            // The load and save overloads resolve the path the same way, so both use the same
            // file.
            return PobierzJSON(session, TypFiltraOptimaPlatnoscAttribute.GetFromEnum(filter).FilePath);
        }

        /// <summary>
        /// Also reads the definition mappings, which are stored the same way under their own path.
        /// </summary>
        internal static string PobierzJSON(Soneta.Business.Session session, string path)
        {
            string _JSON = "";

            // Any failure while opening or reading, such as a missing file, is swallowed, and the
            // method returns "".
            try
            {
                var sp = session.Login.StorageProvider;
                var stream = sp.GetStreamReader(path);
                using (StreamReader sr = new StreamReader(stream))
                {
                    _JSON = sr.ReadToEnd();
                }
            }
            catch
            {
            }
            return _JSON;
        }

        private static bool ZapiszJSON(Soneta.Business.Session session, string JSON,
            EnumTools.FiltryImporteraOptima filter)
        {
            return ZapiszJSON(session, JSON, TypFiltraOptimaPlatnoscAttribute.GetFromEnum(filter).FilePath);
        }

        internal static bool ZapiszJSON(Soneta.Business.Session session, string JSON, string path)
        {
            try
            {
                var sp = session.Login.StorageProvider;
                // Looks for the storage context named "Wszyscy operatorzy" so the file is written
                // there. If no such context exists, usersContext stays null and is passed on as it
                // is.
                var contexts = sp.GetContexts(false);
                Soneta.Tools.IStorageContext usersContext = null;
                foreach (var sc in contexts)
                {
                    if (sc.Name == "Wszyscy operatorzy")
                    {
                        usersContext = sc;
                        break;
                    }
                }
                var stream = sp.GetStreamWriter(path, usersContext);
                // Disposing the writer flushes the buffered text before the method reports
                // success.
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.Write(JSON);
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }
}
