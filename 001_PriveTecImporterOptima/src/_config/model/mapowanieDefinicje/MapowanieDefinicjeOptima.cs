using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Core;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima._config.model.mapowanieDefinicje
{
    /// <summary>
    /// Register kinds of a definition mapping, valued as the host's register types.
    /// </summary>
    public enum TypDokumentow
    {
        RejestrSprzedazy = (int)TypDokumentu.SprzedażEwidencja,
        RejestrZakupu = (int)TypDokumentu.ZakupEwidencja
    }

    /// <summary>
    /// One editable definition mapping row: a document type (TYP in the file) that counts as
    /// defined for one register kind. Committing saves the mappings of the variant given at
    /// construction.
    /// </summary>
    public class MapowanieDefinicjeOptima : ISessionable, ICommittable
    {
        private readonly FiltryImporteraOptima filtrOptima;
        private TypDokumentu typ = TypDokumentu.SprzedażEwidencja;
        private string definicjaNazwa = "";
        private bool uzywaj = true;

        public MapowanieDefinicjeOptima(Session session, FiltryImporteraOptima filtrOptima)
        {
            Session = session;
            this.filtrOptima = filtrOptima;
        }

        public Session Session { get; }

        public TypDokumentu Typ { get => typ; set { typ = value; Session.InvokeChanged(); } }

        public string DefinicjaNazwa { get => definicjaNazwa; set { definicjaNazwa = value; Session.InvokeChanged(); } }

        public bool Uzywaj { get => uzywaj; set { uzywaj = value; Session.InvokeChanged(); } }

        public object OnCommitting(Context cx)
        {
            string odp = _config.configImpOptima.ZapiszDoXmlStatic(cx, filtrOptima);
            return odp == "Zapisano" ? null : odp;
        }

        public object OnCommitted(Context cx) => null;
    }

    /// <summary>
    /// The JSON form of MapowanieDefinicjeOptima, kept at the TypFiltraOptimaDefinicja path of
    /// each variant.
    /// </summary>
    [DataContract]
    public class MapowanieDefinicjeOptima2
    {
        [DataMember(Name = "Typ")]
        public int Typ { get; set; }

        [DataMember(Name = "DefinicjaNazwa")]
        public string DefinicjaNazwa { get; set; }

        [DataMember(Name = "Uzywaj")]
        public bool Uzywaj { get; set; }

        private static readonly DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(List<MapowanieDefinicjeOptima2>));

        /// <summary>
        /// Nothing stored gives an empty list.
        /// </summary>
        public static List<MapowanieDefinicjeOptima> PobierzGrupyConfig(Session session, FiltryImporteraOptima filter)
        {
            string json = MapowaniePlatnosci2.PobierzJSON(session, TypFiltraOptimaDefinicjaAttribute.GetFromEnum(filter).FilePath);
            if (string.IsNullOrEmpty(json))
                return new List<MapowanieDefinicjeOptima>();
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return ((List<MapowanieDefinicjeOptima2>)ser.ReadObject(ms))
                    .Select(d => new MapowanieDefinicjeOptima(session, filter) { Typ = (TypDokumentu)d.Typ, DefinicjaNazwa = d.DefinicjaNazwa, Uzywaj = d.Uzywaj })
                    .ToList();
            }
        }

        /// <summary>
        /// The whole list replaces what was stored.
        /// </summary>
        public static string ZapiszGrupyConfig(List<MapowanieDefinicjeOptima> list, Session session, FiltryImporteraOptima filter)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                ser.WriteObject(ms, list.Select(d => new MapowanieDefinicjeOptima2 { Typ = (int)d.Typ, DefinicjaNazwa = d.DefinicjaNazwa, Uzywaj = d.Uzywaj }).ToList());
                bool zapisano = MapowaniePlatnosci2.ZapiszJSON(session, Encoding.UTF8.GetString(ms.ToArray()), TypFiltraOptimaDefinicjaAttribute.GetFromEnum(filter).FilePath);
                return zapisano ? "Zapisano" : "Błąd zapisu";
            }
        }
    }

    /// <summary>
    /// Untyped list types named by each variant's definition attribute, distinct so each variant's
    /// rows have their own place in the context.
    /// </summary>
    public class ArrayListDefMapOPTIMA : ArrayList { }
    public class ArrayListDefMapOPTIMADBF : ArrayList { }
    public class ArrayListDefMapOPTIMAWFMag : ArrayList { }
    public class ArrayListDefMapOPTIMAComarchTxt : ArrayList { }
    public class ArrayListDefMapOPTIMABSOPT : ArrayList { }
    public class ArrayListDefMapOPTIMAEwaTxt : ArrayList { }
}
