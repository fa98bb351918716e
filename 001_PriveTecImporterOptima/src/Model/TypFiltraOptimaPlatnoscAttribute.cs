/*
 * Works like TypFiltraOptimaDefinicjaAttribute but is a separate attribute, so one enum member can
 * carry both paths side by side. GetFromEnum finds this one by reflection on the enum field named
 * after the value.
 */
using PriveTec.ImporterOptima._config.model;
using System;
using System.Linq;
using System.Reflection;

namespace PriveTec.ImporterOptima.Model {
  [AttributeUsage(AttributeTargets.Field)]
  public class TypFiltraOptimaPlatnoscAttribute : Attribute {
    private readonly string _filePath = "";

    public TypFiltraOptimaPlatnoscAttribute(string filePath) => _filePath = filePath;

    public TypFiltraOptimaPlatnoscAttribute(string filePath, Type type) : this(filePath) => Type = type;

    /// <summary>
    /// Null unless the two-argument constructor supplied a type.
    /// </summary>
    public Type Type { get; } = null;
    /// <summary>
    /// Prefixed with the ustawieniaPRIDAREX folder, the same way as
    /// TypFiltraOptimaDefinicjaAttribute.
    /// </summary>
    public string FilePath => "ustawieniaPRIDAREX/" + _filePath;

    public static TypFiltraOptimaPlatnoscAttribute GetFromEnum(EnumTools.FiltryImporteraOptima value) {
      FieldInfo fi = value.GetType().GetField(value.ToString());
      TypFiltraOptimaPlatnoscAttribute[] attributes =
          fi.GetCustomAttributes(typeof(TypFiltraOptimaPlatnoscAttribute), false) as TypFiltraOptimaPlatnoscAttribute[];

      // Returns the first match, or null if the member has none.
      return (attributes != null && attributes.Any()) ? attributes.First() : null;
    }
  }
}
