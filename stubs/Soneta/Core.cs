// Stand-in for the ERP host (Soneta.Core): document definitions, countries, addresses, the
// company's stamp and the VAT register documents with their VAT lines and payments. Not the host itself.
using System;
using System.Collections.Generic;
using System.Linq;
using Soneta.Business;
using Soneta.Types;

namespace Soneta.Core
{
    public enum TypDokumentu { FS, FZ, SprzedażEwidencja, ZakupEwidencja }

    public enum StatusPodmiotu { PodmiotGospodarczy, Finalny }

    public enum RodzajPodmiotu { Krajowy, NieokreślonyUE, Zagraniczny }

    public enum Wojewodztwa
    {
        nieokreślone, dolnośląskie, kujawsko_pomorskie, lubelskie, lubuskie, łódzkie, małopolskie, mazowieckie, opolskie,
        podkarpackie, podlaskie, pomorskie, śląskie, świętokrzyskie, warmińsko_mazurskie, wielkopolskie, zachodniopomorskie
    }

    public enum StatusVAT { Opodatkowana, Zwolniona, NiePodlega, OdwrotneObciazenie }

    public enum RodzajVAT { Towary, Usługi }

    public enum KierunekPlatnosci { Przychód, Rozchód }

    public interface IPodmiot
    {
        string Kod { get; }
        string Nazwa { get; }
    }

    public static class Tools
    {
        public static string Left(string value, int length) => value.Length > length ? value.Substring(0, length) : value;
    }

    public class Adres
    {
        public string Faks { get; set; } = "";
        public string Gmina { get; set; } = "";
        public string KodPocztowyS { get; set; } = "";
        public string Miejscowosc { get; set; } = "";
        public string Poczta { get; set; } = "";
        public string Powiat { get; set; } = "";
        public string Telefon { get; set; } = "";
        public string Ulica { get; set; } = "";
        public string NrDomu { get; set; } = "";
        public string NrLokalu { get; set; } = "";
        public string Kraj { get; set; } = "";
        public string KodKraju { get; set; } = "";
        public Wojewodztwa Wojewodztwo { get; set; }
    }

    public class DefinicjaDokumentu : Row
    {
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public TypDokumentu Typ { get; set; }

        public override string ToString() => Symbol;
    }

    public class KrajTbl : Row
    {
        public string Nazwa { get; set; }
        public string Kod2 { get; set; }
        public string Kod3 { get; set; }
        public bool CzyPolska { get; set; }
        public bool UE { get; set; }
    }

    public class ElemEwidencjiVAT
    {
        public StatusVAT Status { get; set; }
        public decimal Stawka { get; set; }
        public decimal Netto { get; set; }
        public decimal VAT { get; set; }
        public RodzajVAT Rodzaj { get; set; }

        public override string ToString() => $"{Status} {Stawka}% {Netto}+{VAT} {Rodzaj}";
    }

    public class Platnosc
    {
        public decimal Kwota { get; set; }
        public string Waluta { get; set; }
        public Date Termin { get; set; }
        public KierunekPlatnosci Kierunek { get; set; }
        public Soneta.Kasa.SposobZaplaty SposobZaplaty { get; set; }
        public Soneta.Kasa.EwidencjaSP EwidencjaSP { get; set; }

        public override string ToString() => $"{Kierunek} {Kwota} {Waluta} {Termin} {SposobZaplaty?.Nazwa} {EwidencjaSP?.Symbol}";
    }

    /// <summary>A VAT register document (sales or purchase) with its VAT lines and payments.</summary>
    public class DokEwidencji : Row
    {
        public TypDokumentu Typ { get; set; }
        public DefinicjaDokumentu Definicja { get; set; }
        public string NumerDokumentu { get; set; }
        public string KorektaNumer { get; set; }
        public IPodmiot Podmiot { get; set; }
        public string Opis { get; set; }
        public Date DataWplywu { get; set; }
        public Date DataDokumentu { get; set; }
        public Date DataOperacji { get; set; }
        public Date DataEwidencji { get; set; }
        public Date DataOkresu { get; set; }
        public Soneta.EwidencjaVat.DefinicjaPowstaniaObowiazkuVAT DefinicjaPOVAT { get; set; }
        public List<ElemEwidencjiVAT> Elementy { get; } = new List<ElemEwidencjiVAT>();
        public List<Platnosc> Platnosci { get; } = new List<Platnosc>();

        public override string ToString()
            => $"{Typ} {Definicja} {NumerDokumentu} [{Podmiot?.Kod}] {DataDokumentu} \"{Opis}\" VAT: {string.Join("; ", Elementy)} Płatności: {string.Join("; ", Platnosci)}";
    }

    public class Firma
    {
        public Pieczatka Pieczątka { get; } = new Pieczatka();
    }

    public class Pieczatka
    {
        public string NIP { get; set; }
    }

    public class CoreConfig
    {
        public Firma Firma { get; } = new Firma();
    }

    public class DefDokumentowTable : Table<DefinicjaDokumentu>
    {
        public DefDokumentowTable(Session session) : base(session) { }

        public Key<string, DefinicjaDokumentu> WgSymbolu => new Key<string, DefinicjaDokumentu>(this, (d, s) => d.Symbol == s);
        public SubKey<TypDokumentu, DefinicjaDokumentu> WgTypu => new SubKey<TypDokumentu, DefinicjaDokumentu>(this, (d, t) => d.Typ == t);
    }

    public class KrajeTable : Table<KrajTbl>
    {
        public KrajeTable(Session session) : base(session) { }

        public Key<string, KrajTbl> WgNazwa => new Key<string, KrajTbl>(this, (k, s) => k.Nazwa == s);
        public Key<string, KrajTbl> WgKodu2 => new Key<string, KrajTbl>(this, (k, s) => k.Kod2 == s);
        public Key<string, KrajTbl> WgKodu3 => new Key<string, KrajTbl>(this, (k, s) => k.Kod3 == s);
    }

    public class CoreModule : Module
    {
        public static CoreModule GetInstance(Session session) => session.Get<CoreModule>();

        public DefDokumentowTable DefDokumentow => new DefDokumentowTable(Session);
        public KrajeTable KrajeTbl => new KrajeTable(Session);
        public Table<DokEwidencji> DokEwidencja => new Table<DokEwidencji>(Session);
        public CoreConfig Config => Session.Login.CoreConfig;
    }

    public static class StaticsCoreModule
    {
        public static CoreModule GetCore(this Session session) => CoreModule.GetInstance(session);
    }
}
