/*
 * Declares two enumerations: one picks an import kind, and the other lists the keys for
 * configuration filters.
 */
using System.Xml.Serialization;

namespace EnumToolsOptima
{
    public enum FiltryImporteraOptima
    {
        ImportFaktury,
        ImportDokumentyMagazynowe,
        ImportNotKS,
        ImportNotPT
    }

    /// <summary>
    /// Members take implicit values from zero in declaration order, so inserting a member in the
    /// middle shifts the numeric value of every later one.
    /// </summary>
    public enum FiltryKonfigOptima
    {
        PlanKont,
        LP,
        CK,
        ST,
        ZZ,
        TW,
        SL,
        KD,
        IE,
        ID,
        MJ,

        VAT,
        VAT1,

        KP,
        MP,
        BR,

        FS,
        OS,
        PO,
        PZ,
        PK,
        KK,

        RF,

        ST2,
        LT,

        KPD,

        SC,
        KO,

        TPL,
        MPL,


        KPC,
        WSMG1,
        SL1,
        PR,
        TPW,
        TKP,
        PLW
    }
}
