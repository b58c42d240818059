/*
 * Marks an extension assembly with a comma-separated attribute string and reads that string back
 * by reflection. The tool class matches the text form of each CustomAttributeData against the
 * pattern [TYPE(ATTRS)]. It accepts a match when TYPE is this attribute's full name and strips the
 * quotes from ATTRS. That string is then split into key/value pairs, and the PRODUCT value is
 * wildcard-matched against a product name.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using TelneVo.Library;

namespace TelneVo.Extensions {
  [AttributeUsage(AttributeTargets.Assembly)]
  public class ExtensionAssemblyAttributes : Attribute {
    private string m_Attributes;

    public string[] Products { get {
      // The PRODUCT entry of the stored string, split by commas.
      return ExtensionAssemblyAttributesTool.ProductAttributeValue(m_Attributes).SplitByComma(false);
    } }

    public ExtensionAssemblyAttributes() : this(string.Empty) {}
    public ExtensionAssemblyAttributes(string attrs) {
      m_Attributes = attrs;
    }
  }

  public class ExtensionAssemblyAttributesTool {
    private static Match Match(CustomAttributeData customAttributeData) {
      // CustomAttributeData.ToString gives text such as [Namespace.Type("args")]. ATTRS needs at
      // least one character, so a usage with no constructor argument does not match.
      return customAttributeData.ToString().RegexMatch("^\\[(?<TYPE>.+)\\((?<ATTRS>.+)\\)\\]$", false);
    }
    private static bool Is(Match match) {
      if(!match.Success) return false;
      return match.Groups["TYPE"].Value.Equals(typeof(ExtensionAssemblyAttributes).FullName);
    }
    private static bool Is(CustomAttributeData customAttributeData) { return Is(Match(customAttributeData)); }
    public static string GetAttributes(CustomAttributeData customAttributeData) {
      Match _match = Match(customAttributeData);
      if(!Is(_match)) return null;
      return _match.Groups["ATTRS"].Value.TrimDoubleQutoes();
    }

    public static bool Exists(IEnumerable<CustomAttributeData> customAttributeData) { return customAttributeData.Any(Is); }
    public static bool Exists(Assembly assembly) { return Exists(assembly.GetCustomAttributesData()); }
    public static bool Exists(string filename) {
      Assembly _assembly;
      #pragma warning disable 0168
      // Any load failure, such as a missing file or one that is not a .NET assembly, is treated as
      // having no attribute.
      try { _assembly = Assembly.ReflectionOnlyLoadFrom(filename); } catch(Exception) { _assembly = null; }
      #pragma warning restore 0168
      if(_assembly == null) return false;
      return Exists(_assembly);
    }

    public static IEnumerable<KeyValuePair<string, string>> ParseAttributes(string attributes) {
      foreach(string _attribute in attributes.NakedSplitByComma()) {
        string _key = null;
        string _value = null;
        SyntaxTool.TryParseDefinition(_attribute, out _key, out _value);
        // Entries for which IsNotMeaningful holds on the parsed key are skipped, whatever
        // TryParseDefinition returned.
        if(_key.IsNotMeaningful()) continue;
        yield return new KeyValuePair<string, string>(_key, _value);
      }
    }
    public static KeyValuePair<string, string> FindAttribute(string attributes, string key) {
      return ParseAttributes(attributes).FirstOrDefault(_attribute => _attribute.Key.InsensitivelyEquals(key));
    }
    public static string GetAttributeValue(string attributes, string key) {
      KeyValuePair<string, string> _attribute = FindAttribute(attributes, key);
      // With no match, FirstOrDefault returns the default pair with both parts null, and null is
      // returned. When keys repeat, the first match wins.
      if(_attribute.Equals(default(KeyValuePair<string, string>))) return null;
      return _attribute.Value;
    }

    public static string ProductAttributeValue(string attributes) {
      return GetAttributeValue(attributes, "PRODUCT");
    }
    public static bool MatchProductAttribute(string attributes, string product) {
      string _productPattern = ProductAttributeValue(attributes);
      if(_productPattern.IsNotMeaningful()) return false;
      // An absent or not meaningful PRODUCT value makes every product fail to match. Otherwise
      // that value is the wildcard pattern tested against product.
      return SyntaxTool.WildcardMatch(product, _productPattern, true, true);
    }
    public static bool MatchProductAttributeFrom(string filename, string product) {
      Assembly _assembly = Assembly.ReflectionOnlyLoadFrom(filename);
      if(_assembly == null) return false;
      CustomAttributeData _customAttributeData = _assembly.GetCustomAttributesData().FirstOrDefault(Is);
      if(_customAttributeData == null) return false;
      string _attrs = GetAttributes(_customAttributeData);
      if(_attrs.IsNotMeaningful()) return false;
      return MatchProductAttribute(_attrs, product);
    }
  }
}
