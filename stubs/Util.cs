// Stand-in for the maker's framework (Ixlelin.Framework.Util): string maps, request values,
// conversions, the key splitter and the trace.
#region Using Directives
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;
#endregion
namespace Ixlelin.Framework.Util {

/// <summary>
/// A string map whose reads give "" for a missing key, without adding it.
/// </summary>
public class VContexts : Dictionary<string, string> {
  public new string this[string cKey] {
    get {
      string cValue;
      return TryGetValue(cKey, out cValue) && cValue != null ? cValue : "";
    }
    set { base[cKey] = value; }
  }
  public string getValue(string cKey) {
    return this[cKey];
  }
  public int getInteger(string cKey) {
    int iValue;
    return int.TryParse(this[cKey], out iValue) ? iValue : 0;
  }
  public bool getBoolean(string cKey) {
    return this[cKey] == "YES";
  }
}

public class ZZGeneral {
  /// <summary>
  /// The SQLite file, from the environment variable IXLELIN_DB (the web start and the tests set it).
  /// </summary>
  public static string DbName() {
    return Environment.GetEnvironmentVariable("IXLELIN_DB") ?? "ixlelin.db";
  }
  public static string Base64Encoder(string cText) {
    return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
  }
  public static string XRequest(string cName) {
    return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
  }
}

public class ZZTrace {
  public static bool IXLELIN_DEBUG_LOG = false;
  public static void Debug(string cFile, string cText) {
    if (IXLELIN_DEBUG_LOG) System.Diagnostics.Trace.WriteLine(cFile + " " + cText);
  }
  public static void Error(string cFile, object oError) {
    Console.Error.WriteLine(cFile + " " + oError);
  }
}

public class XConvert {
  public string ZZLiveBlock = "";
  public StreamContext Trans;
  public string ToString(string cValue) {
    return cValue ?? "";
  }
  public string ToDateTimeString(DateTime dValue) {
    return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
  }
}

/// <summary>
/// Splits "name=value" pairs joined by Separator, each pair Base64-encoded when DecodeBase64.
/// </summary>
public class Spliter {
  private string _Text = "";
  private VContexts _Values = new VContexts();
  public char Separator = '|';
  public char Separatorb = '=';
  public bool DecodeBase64 = false;
  public Spliter(string cText) {
    _Text = cText ?? "";
  }
  public void Split() {
    foreach (string cPart in _Text.Split(Separator)) {
      string cPair = cPart;
      if (DecodeBase64) {
        try {
          cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cPart));
        } catch (FormatException) {
          continue;
        }
      }
      int i = cPair.IndexOf(Separatorb);
      if (i > 0) _Values[cPair.Substring(0, i)] = cPair.Substring(i + 1);
    }
  }
  public string this[string cName] {
    get { return _Values[cName]; }
  }
}
}
