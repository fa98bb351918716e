// Stand-in for the ERP host: fills a new Login's database from seed.xml. Not the host itself.
using System;
using System.Xml.Linq;
using Soneta.Core;

namespace Soneta.Business
{
    internal static class Seed
    {
        public static void Load(Login login)
        {
            using var stream = typeof(Seed).Assembly.GetManifestResourceStream("seed.xml");
            var baza = XDocument.Load(stream).Root;
            string a(XElement e, string name) => (string)e.Attribute(name);
            login.CoreConfig.Firma.Pieczątka.NIP = a(baza.Element("Firma"), "NIP");
            foreach (var e in baza.Elements())
            {
                Row row = e.Name.LocalName switch
                {
                    "Definicja" => new DefinicjaDokumentu { Symbol = a(e, "Symbol"), Nazwa = a(e, "Nazwa"), Typ = Enum.Parse<TypDokumentu>(a(e, "Typ")) },
                    "Kraj" => new KrajTbl { Nazwa = a(e, "Nazwa"), Kod2 = a(e, "Kod2"), Kod3 = a(e, "Kod3"), CzyPolska = (bool)e.Attribute("CzyPolska"), UE = (bool)e.Attribute("UE") },
                    "SposobZaplaty" => new Soneta.Kasa.SposobZaplaty { Nazwa = a(e, "Nazwa") },
                    "EwidencjaSP" => new Soneta.Kasa.EwidencjaSP { Symbol = a(e, "Symbol"), Nazwa = a(e, "Nazwa") },
                    "DefinicjaPOVAT" => new Soneta.EwidencjaVat.DefinicjaPowstaniaObowiazkuVAT { Nazwa = a(e, "Nazwa") },
                    "Kontrahent" => new Soneta.CRM.Kontrahent { Kod = a(e, "Kod"), Nazwa = a(e, "Nazwa") },
                    _ => null
                };
                if (row == null)
                    continue;
                row.Session = login.ConfigSession;
                login.Rows.Add(row);
            }
        }
    }
}
