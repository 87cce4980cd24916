// Stand-in for the maker's framework (Ixlelin.Framework.Business): the model's base, the event
// arguments and the base of every form control.
#region Using Directives
using System;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
#endregion
namespace Ixlelin.Framework.Business {

public class BLogic {
  private StreamContext _Trans;
  private string _ZZLiveBlock = "";
  private string _ZZLOGON_ID = "";
  public StreamContext Trans {
    get { return _Trans; }
    set { _Trans = value; }
  }
  public string ZZLiveBlock {
    get { return _ZZLiveBlock; }
    set { _ZZLiveBlock = value; }
  }
  public string ZZLOGON_ID {
    get { return _ZZLOGON_ID; }
    set { _ZZLOGON_ID = value; }
  }
}

public class XEventArgs {
  public string UDEF_CODE = "";
  public string Events = "";
  public string STATUS_CODE = "";
  public string Sender = "";
  public int Top = 0;
  public VContexts Data = new VContexts();
}

/// <summary>
/// A form control. It is editable when VIEW_STATUS_CODE is in its comma-separated STATUS_CODE,
/// read-only otherwise, and a hidden field when STATUS_CODE is HIDDEN.
/// </summary>
public class AComponent {
  public string Name = "";
  public string Text = "";
  public string Caption = "";
  public string OnBlurEvents = "";
  public string STATUS_CODE = "";
  public string VIEW_STATUS_CODE = "";
  public string VIEW_STAGEU_CODE = "";
  public string Depend = "";
  public int Length = 0;
  public int Height = 0;
  public int Decimal_Point = 0;
  public int COLSPAN = 1;
  public int ROWSPAN = 1;
  public int Index = 0;
  public bool Compulsory = false;
  public bool NEW_LINE = false;
  public bool NEW_CELL = false;
  public bool LINE_REVEAL = false;

  protected string InputType = "text";
  public bool Editable {
    get { return Array.IndexOf(STATUS_CODE.Split(','), VIEW_STATUS_CODE) >= 0; }
  }
  protected string Attributes {
    get {
      return " name=\"" + Name + "\"" + (Depend == "" ? "" : " data-depend=\"" + HttpUtility.HtmlAttributeEncode(Depend) + "\"")
        + (Editable ? "" : " readonly");
    }
  }
  protected virtual string Value {
    get { return Text; }
  }
  public virtual string Html() {
    string cValue = " value=\"" + HttpUtility.HtmlAttributeEncode(Value) + "\"";
    if (STATUS_CODE == "HIDDEN") return "<input type=\"hidden\" name=\"" + Name + "\"" + cValue + ">";
    return "<label>" + HttpUtility.HtmlEncode(Caption) + " <input type=\"" + InputType + "\"" + Attributes + cValue
      + (Length > 0 ? " size=\"" + Length + "\"" : "") + (Compulsory ? " required" : "") + "></label>";
  }
}
}
