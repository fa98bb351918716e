/*
 * Declares a private static field of the Soneta.Types FromTo type and nothing else.
 */
namespace PriveTec.ImportWFMag;

using Soneta.Types;

public static class EnsureSonetaTypesReferenceClass
{
    private static readonly FromTo EnsureSonetaTypesReferenceVariable;
}
