/*
 * Attaches a settings file path, and optionally a type, to a member of FiltryImporteraOptima.
 * GetFromEnum reads it back by reflection on the enum field named after the value.
 */
using PriveTec.ImporterOptima._config.model;
using System;
using System.Linq;
using System.Reflection;

namespace PriveTec.ImporterOptima.Model {
  [AttributeUsage(AttributeTargets.Field)]
  public class TypFiltraOptimaDefinicjaAttribute : Attribute {
    private readonly string _filePath = "";
    public TypFiltraOptimaDefinicjaAttribute(string value) => _filePath = value;

    public TypFiltraOptimaDefinicjaAttribute(string value, Type type) : this(value) => Type = type;

    /// <summary>
    /// Stays null when the one-argument constructor is used. For example, ("a.xml") leaves Type
    /// null and gives FilePath "ustawieniaPRIDAREX/a.xml".
    /// </summary>
    public Type Type { get; } = null;
    /// <summary>
    /// Every path is under the ustawieniaPRIDAREX folder. The value given in the attribute is the
    /// relative part only.
    /// </summary>
    public string FilePath => "ustawieniaPRIDAREX/" + _filePath;

    public static TypFiltraOptimaDefinicjaAttribute GetFromEnum(EnumTools.FiltryImporteraOptima value) {
      FieldInfo fi = value.GetType().GetField(value.ToString());
      TypFiltraOptimaDefinicjaAttribute[] attributes =
          fi.GetCustomAttributes(typeof(TypFiltraOptimaDefinicjaAttribute), false) as TypFiltraOptimaDefinicjaAttribute[];

      // Yields null for a member without this attribute. A value that is not a named member has no
      // field, so the call above throws first.
      return (attributes != null && attributes.Any()) ? attributes.First() : null;
    }
  }
}
