/*
 * Reads back the file name that NazwaPlikuKonfiguracyjnegoAttribute attaches to a member of
 * FiltryImporteraOptima. It finds it by reflection on the enum field of the same name.
 */
using PriveTec.ImporterOptima._config.model;
using System;
using System.Linq;
using System.Reflection;

namespace PriveTec.ImporterOptima.Model {
  [AttributeUsage(AttributeTargets.Field)]
  public class NazwaPlikuKonfiguracyjnegoAttribute : Attribute {
    private readonly string _fileName = "";

    public NazwaPlikuKonfiguracyjnegoAttribute(string fileName) => _fileName = fileName;

    public string FileName => _fileName;

    public static NazwaPlikuKonfiguracyjnegoAttribute GetFromEnum(EnumTools.FiltryImporteraOptima value) {
      // The value must be a named member of the enum. For any other value GetField finds no field,
      // and the next call throws.
      FieldInfo fi = value.GetType().GetField(value.ToString())!;
      NazwaPlikuKonfiguracyjnegoAttribute[]? attributes =
          fi.GetCustomAttributes(typeof(NazwaPlikuKonfiguracyjnegoAttribute), false) as NazwaPlikuKonfiguracyjnegoAttribute[];

      // A member without the attribute yields null, so callers must check the result.
      return (attributes != null && attributes.Any()) ? attributes.First() : null!;
    }
  }
}
