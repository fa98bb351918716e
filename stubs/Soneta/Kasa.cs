// Stand-in for the ERP host (Soneta.Kasa, Soneta.EwidencjaVat): payment methods, cash/bank
// registers and VAT-obligation definitions. Not the host itself.
using Soneta.Business;

namespace Soneta.Kasa
{
    public class SposobZaplaty : Row
    {
        public string Nazwa { get; set; }
    }

    public class EwidencjaSP : Row
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
    }

    public class EwidencjeSPTable : Table<EwidencjaSP>
    {
        public EwidencjeSPTable(Session session) : base(session) { }

        public Key<string, EwidencjaSP> WgSymbolu => new Key<string, EwidencjaSP>(this, (e, s) => e.Symbol == s);
    }

    public class KasaModule : Module
    {
        public static KasaModule GetInstance(Session session) => session.Get<KasaModule>();

        public Table<SposobZaplaty> SposobyZaplaty => new Table<SposobZaplaty>(Session);
        public EwidencjeSPTable EwidencjeSP => new EwidencjeSPTable(Session);
    }
}

namespace Soneta.EwidencjaVat
{
    public class DefinicjaPowstaniaObowiazkuVAT : Row
    {
        public string Nazwa { get; set; }

        public override string ToString() => Nazwa;
    }

    public class EwidencjaVatModule : Module
    {
        public static EwidencjaVatModule GetInstance(Session session) => session.Get<EwidencjaVatModule>();

        public Table<DefinicjaPowstaniaObowiazkuVAT> DefinicjePOVAT => new Table<DefinicjaPowstaniaObowiazkuVAT>(Session);
    }
}
