// Stand-in for the ERP host (Soneta.CRM): contractors and their keys. Not the host itself.
using System;
using System.Linq;
using Soneta.Business;
using Soneta.Core;

namespace Soneta.CRM
{
    public class CRMModule : Module
    {
        public static CRMModule GetInstance(Session session) => session.Get<CRMModule>();

        public KontrahentTable Kontrahenci => new KontrahentTable(Session);

        public class KontrahentRow : Row, IFeatures
        {
            public string Kod { get; set; } = "";
            public string Nazwa { get; set; } = "";
            public string EuVAT { get; set; } = "";
            /// <summary>The EU VAT number without its country letters.</summary>
            public string NIP => new string(EuVAT.SkipWhile(char.IsLetter).ToArray());
            public Adres Adres { get; } = new Adres();
            public StatusPodmiotu StatusPodmiotu { get; set; }
            public RodzajPodmiotu RodzajPodmiotu { get; set; }
            public RodzajPodmiotu RodzajPodmiotuZakup { get; set; }
            public bool Blokada { get; set; }
            public Kontrahent Zamiennik { get; set; }
            public Features Features { get; } = new Features();

            public override string ToString() => $"[{Kod}] {Nazwa} NIP: {EuVAT} {Adres.Ulica} {Adres.NrDomu} {Adres.KodPocztowyS} {Adres.Miejscowosc} {Adres.Kraj}";
        }

        public class KontrahentTable : Table<Kontrahent>
        {
            public KontrahentTable(Session session) : base(session) { }

            public const string KodIncydentalny = "!INCYDENTALNY";

            public Kontrahent Incydentalny => WgKodu[KodIncydentalny];
            public Key<string, Kontrahent> WgKodu => new Key<string, Kontrahent>(this, (k, s) => k.Kod == s);
            public SubKey<string, Kontrahent> WgNIP => new SubKey<string, Kontrahent>(this, (k, s) => k.NIP == s);
            public SubKey<string, Kontrahent> WgEuVAT => new SubKey<string, Kontrahent>(this, (k, s) => k.EuVAT == s);
            public SubKey<string, Kontrahent> WgNazwy => new SubKey<string, Kontrahent>(this, (k, s) => k.Nazwa == s);

            public View CreateView() => new View(this);
        }
    }

    public class Kontrahent : CRMModule.KontrahentRow, IPodmiot { }

    public static class StaticsCRMModule
    {
        public static CRMModule GetCRM(this Session session) => CRMModule.GetInstance(session);
    }
}
