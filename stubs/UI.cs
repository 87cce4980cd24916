// Stand-in for the maker's framework (Ixlelin.Framework.UI): the page action's base, the request
// status, the panels kept in the session, the controls, the list and the window that renders one
// plain HTML page.
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
#endregion
namespace Ixlelin.Framework.UI {

/// <summary>
/// The page action: Process dispatches ZZEventArgs = EVENT;CODE[;CODE2] to the On* handlers.
/// </summary>
public class BaseAction {
  public StreamContext Trans;
  public string DbName = "";
  public string ZZEventArgs = "";
  public string ZZVIEW_STATUS_CODE = "";
  public virtual void OnInit(HttpContext objHttpContext) { }
  public virtual void Render(HtmlTextWriter objTextWriter) { }
  public virtual void OnRetrieve(string cDefined_Code) { }
  public virtual void OnDefault() { }
  public virtual void OnAddNew() { }
  public virtual void OnUpdate() { }
  public virtual void OnDelete() { }
  public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }
  public virtual void Process() {
    string[] cArgs = (ZZEventArgs + ";;").Split(';');
    switch (cArgs[0]) {
      case "": case "RETRIEVE": OnRetrieve(cArgs[1]); break;
      case "DEFAULT": OnDefault(); break;
      case "ADDNEW": OnAddNew(); break;
      case "UPDATE": OnUpdate(); break;
      case "DELETE": OnDelete(); break;
      case "USERDEF": OnUserDef(cArgs[1], cArgs[2]); break;
    }
  }
}

/// <summary>
/// The request's values (query and form). The keys read or set through the indexer are the
/// window's status, written back as hidden fields.
/// </summary>
public class XStatus {
  private VContexts _Request = new VContexts();
  private VContexts _Values = new VContexts();
  public void OnInit(HttpContext objHttpContext) {
    foreach (System.Collections.Specialized.NameValueCollection oValues in
             new[] { objHttpContext.Request.QueryString, objHttpContext.Request.Form }) {
      foreach (string cKey in oValues.AllKeys.Where(k => k != null)) _Request[cKey] = oValues[cKey];
    }
  }
  public string this[string cKey] {
    get {
      if (!_Values.ContainsKey(cKey)) _Values[cKey] = _Request[cKey];
      return _Values[cKey];
    }
    set { _Values[cKey] = value; }
  }
  public VContexts Values {
    get { return _Values; }
  }
}

/// <summary>
/// Values kept for each panel (tab) of the window.
/// </summary>
public class WebPanels {
  private Dictionary<string, VContexts> _Panels = new Dictionary<string, VContexts>();
  private Dictionary<string, VContexts> _Contexts = new Dictionary<string, VContexts>();
  public VContexts getPanel(string cUID_CODE) {
    if (!_Panels.ContainsKey(cUID_CODE)) _Panels[cUID_CODE] = new VContexts();
    return _Panels[cUID_CODE];
  }
  public IEnumerable<string> Tabs {
    get { return _Panels.Keys; }
  }
  public string this[string cUID_CODE, string cKey] {
    get { return getPanel(cUID_CODE)[cKey]; }
    set { getPanel(cUID_CODE)[cKey] = value; }
  }
  public VContexts getVContexts(string cUID_CODE, string cKey) {
    VContexts oValues;
    return _Contexts.TryGetValue(cUID_CODE + "/" + cKey, out oValues) ? oValues : new VContexts();
  }
  public void setValue(string cUID_CODE, string cKey, VContexts oValues) {
    _Contexts[cUID_CODE + "/" + cKey] = oValues;
  }
}

/// <summary>
/// The screen's panels, kept in the ASP.NET session so that they survive to a later request.
/// </summary>
public class dbTab {
  public string UID_CODE = "";
  public StreamContext Trans;
  public WebPanels Panels;
  public void Create() {
    HttpContext oContext = HttpContext.Current;
    string cKey = "ZZPanels_" + UID_CODE;
    Panels = (oContext != null && oContext.Session != null ? oContext.Session[cKey] as WebPanels : null) ?? new WebPanels();
    Panels.getPanel(UID_CODE);
    if (oContext != null && oContext.Session != null) oContext.Session[cKey] = Panels;
  }
}

public class WebTextBox : AComponent {
}

public class WebHideBox : AComponent {
}

public class WebDateBox : AComponent {
  public WebDateBox() { InputType = "date"; }
}

public class WebFloatBox : AComponent {
  public WebFloatBox() { InputType = "number"; }
}

public class WebCheckBox : AComponent {
  public override string Html() {
    return "<label>" + HttpUtility.HtmlEncode(Caption) + " <input type=\"checkbox\"" + Attributes + " value=\"YES\""
      + (Text == "YES" ? " checked" : "") + "></label>";
  }
}

/// <summary>
/// Text shown, never posted.
/// </summary>
public class WebCaption : AComponent {
  public override string Html() {
    return "<label>" + HttpUtility.HtmlEncode(Caption) + " <span id=\"" + Name + "\">" + HttpUtility.HtmlEncode(Text) + "</span></label>";
  }
}

/// <summary>
/// A select whose Text is the posted value; it shows and posts the first option when none was.
/// </summary>
public class WebOption : AComponent {
  private List<KeyValuePair<string, string>> _Option = new List<KeyValuePair<string, string>>();
  public List<KeyValuePair<string, string>> Option {
    get { return _Option; }
    set { _Option = value; }
  }
  public void Add(string cValue, string cCaption) {
    _Option.Add(new KeyValuePair<string, string>(cValue, cCaption));
  }
  protected override string Value {
    get { return Text == "" && _Option.Count > 0 ? _Option[0].Key : Text; }
  }
  public override string Html() {
    if (STATUS_CODE == "HIDDEN" || !Editable) return base.Html();
    return "<label>" + HttpUtility.HtmlEncode(Caption) + " <select" + Attributes + ">"
      + string.Concat(_Option.Select(o => "<option value=\"" + HttpUtility.HtmlAttributeEncode(o.Key) + "\""
        + (o.Key == Value ? " selected" : "") + ">" + HttpUtility.HtmlEncode(o.Value) + "</option>")) + "</select></label>";
  }
}

/// <summary>
/// The quick search: its column option, its text and the search button.
/// </summary>
public class WebLookup : AComponent {
  public string UGET_CODE = "";
  public StreamContext Trans;
  public string DbName = "";
  public WebOption XWebOption;
  public WebLookup() {
    Name = "Txt_Quick_Data";
    STATUS_CODE = "VIEW";
    VIEW_STATUS_CODE = "VIEW";
  }
  public override string Html() {
    return "<div class=\"ZZLookup\">" + XWebOption.Html() + base.Html() + WebBTNS.Button("Search", "RETRIEVE;LOOKUP", "VIEW", "") + "</div>";
  }
}

/// <summary>
/// Buttons; each one submits the form to this page with its event in the query.
/// </summary>
public class WebBTNS {
  public List<VContexts> BTNS = new List<VContexts>();
  public static string Button(string cCaption, string cZZEventArgs, string cZZEventStatus, string cZZEventOpts) {
    string cQuery = "?ZZEventArgs=" + HttpUtility.UrlEncode(cZZEventArgs) + "&ZZEventStatus=" + HttpUtility.UrlEncode(cZZEventStatus)
      + (cZZEventOpts == "" ? "" : "&ZZEventOpts=" + HttpUtility.UrlEncode(cZZEventOpts));
    return "<button type=\"submit\" formaction=\"" + HttpUtility.HtmlAttributeEncode(cQuery) + "\">" + HttpUtility.HtmlEncode(cCaption) + "</button>";
  }
  public string Html() {
    return "<div class=\"ZZToolbar\">" + string.Concat(BTNS.Select(b => Button(b["BTN_NAME"], b["EVENT_ARGS"], b["EVENT_STATUS"], ""))) + "</div>";
  }
}

public class dbToolbar : ZZBTNS {
  public WebBTNS XWebBTNS = new WebBTNS();
  public dbToolbar() {
    BTN_CLASS_CODE = "TOOLBAR";
  }
  public override void Process() {
    base.Process();
    XWebBTNS.BTNS = BTNS;
  }
}

/// <summary>
/// The form: its fields in Index order, then the security block, each line starting at NEW_LINE.
/// </summary>
public class XForm {
  public string UID_CODE = "";
  public string DbName = "";
  private List<AComponent> _Objects = new List<AComponent>();
  private List<AComponent> _AuthObjects = new List<AComponent>();
  public void AddObject(AComponent oObject) {
    _Objects.Add(oObject);
  }
  public void AuthObject(AComponent oObject) {
    _AuthObjects.Add(oObject);
  }
  public IEnumerable<AComponent> Objects {
    get { return _Objects.OrderBy(o => o.Index).Concat(_AuthObjects); }
  }
  public void AddXDepend(List<VContexts> lDepends) {
    foreach (VContexts oDepend in lDepends) {
      foreach (AComponent oObject in Objects.Where(o => o.Name == oDepend["FIELD_NAME"])) oObject.Depend = oDepend["DEPEND_ON"];
    }
  }
  public string Html(string cVIEW_STATUS_CODE) {
    StringBuilder oHtml = new StringBuilder("<div class=\"ZZForm\"><div>");
    foreach (AComponent oObject in Objects) {
      oObject.VIEW_STATUS_CODE = cVIEW_STATUS_CODE;
      if (oObject.NEW_LINE) oHtml.Append("</div><div>");
      oHtml.Append(oObject.Html() + " ");
    }
    return oHtml.Append("</div></div>").ToString();
  }
}

/// <summary>
/// The list: one page of PageSize rows of the stored query USQL_CODE with its where clauses, each
/// row with its PK_DATA; the row equal to Pointer_Value is marked.
/// </summary>
public class WebCellsPanel : AComponent {
  public string ZZMUKI_EDITION = "";
  public string UID_CODE = "";
  public string USQL_CODE = "";
  public string DbName = "";
  public string ZZEventArgs = "";
  public string Pointer_Value = "";
  public bool IsRender = false;
  public bool WxfLook_Up = false;
  public int PageSize = 15;
  public StreamContext Trans;
  public VContexts VIEW_STATUS = new VContexts();
  private int _Page = 1;
  private bool _More = false;
  private string _ZZLiveBlock = "";
  private List<string[]> _Clauses = new List<string[]>();
  private Wxf _Wxf = new Wxf();

  public void OnInit(HttpContext objHttpContext) {
    int.TryParse(objHttpContext.Request[Name + "_Page"], out _Page);
    _Page = Math.Max(_Page, 1);
    _ZZLiveBlock = objHttpContext.Request["ZZLiveBlock"] ?? "";
  }
  public void AddXWhereClause(string cKey, string cColumn, string cValue) {
    _Clauses.Add(new string[] { cKey, cColumn, cValue });
  }
  public void Process() {
    ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
    oZZSQLStatement.Trans = Trans;
    oZZSQLStatement.UID_CODE = UID_CODE;
    oZZSQLStatement.ZZLiveBlock = _ZZLiveBlock;
    oZZSQLStatement.Restrict = _Page * PageSize + 1;
    oZZSQLStatement.Process(USQL_CODE);
    ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
    foreach (string[] cClause in _Clauses) oZZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
    oZZQLite.Make();
    QueryRows qrInput = new QueryRows(Trans);
    qrInput.CommandText = oZZQLite.SQLStatement;
    qrInput.Open();
    ZZCOLUMN oZZCOLUMN = new ZZCOLUMN();
    oZZCOLUMN.Trans = Trans;
    _Wxf.XDeclareStart();
    foreach (AttributeMapping oMapping in oZZQLite.AttributeMappings) _Wxf.XDeclare(oMapping);
    _Wxf.XDeclareFinal();
    // The list shows no row to a user without the screen's ACCESS right, as UID02190AM refuses them.
    XLiveManagement oLive = XLiveManagement.getInstance();
    oLive.DbName = Trans.DbName;
    ZZDocsPermission oDocsPermission = new ZZDocsPermission();
    oDocsPermission.Trans = Trans;
    bool bAccess = oDocsPermission.AccessRight(UID_CODE, oLive[_ZZLiveBlock].getValue("LOGON_ID"), "ACCESS");
    for (int i = 0; bAccess && !qrInput.EOF; i++, qrInput.MoveNext()) {
      if (i < (_Page - 1) * PageSize) continue;
      if (i >= _Page * PageSize) {
        _More = true;
        break;
      }
      _Wxf.AddNew();
      List<string> lKeys = new List<string>();
      for (int j = 0; j < oZZQLite.AttributeMappings.Count; j++) {
        AttributeMapping oMapping = oZZQLite.AttributeMappings[j];
        _Wxf[oMapping.Name] = qrInput[j];
        oZZCOLUMN.getDefault(oMapping.TableName, oMapping.ColumnName);
        if (oZZCOLUMN.PK_COLUMN_BIT) lKeys.Add(ZZGeneral.Base64Encoder(oMapping.ColumnName + "=" + qrInput[j]));
      }
      _Wxf.PK_DATA = string.Join("|", lKeys);
      _Wxf.Update();
    }
    qrInput.Close();
  }
  private string PageButton(string cCaption, int iPage) {
    return "<button type=\"submit\" formaction=\"?" + Name + "_Page=" + iPage + "&amp;ZZEventStatus=" + HttpUtility.UrlEncode(VIEW_STATUS_CODE)
      + "\">" + cCaption + "</button>";
  }
  public override string Html() {
    DataTable oTable = _Wxf.Table;
    StringBuilder oHtml = new StringBuilder("<table class=\"ZZList\"><tr>" + (WxfLook_Up ? "<th></th>" : ""));
    foreach (DataColumn oColumn in oTable.Columns) {
      if (oColumn.ColumnName != "PK_DATA") oHtml.Append("<th>" + HttpUtility.HtmlEncode(oColumn.ColumnName) + "</th>");
    }
    oHtml.Append("</tr>");
    foreach (DataRow oRow in oTable.Rows) {
      oHtml.Append((string)oRow["PK_DATA"] == Pointer_Value ? "<tr class=\"ZZPointer\">" : "<tr>");
      if (WxfLook_Up) oHtml.Append("<td>" + WebBTNS.Button("Pick", "RETRIEVE;PICKUP", "VIEW", (string)oRow["PK_DATA"]) + "</td>");
      foreach (DataColumn oColumn in oTable.Columns) {
        if (oColumn.ColumnName != "PK_DATA") oHtml.Append("<td>" + HttpUtility.HtmlEncode(Convert.ToString(oRow[oColumn])) + "</td>");
      }
      oHtml.Append("</tr>");
    }
    oHtml.Append("</table><div class=\"ZZPager\">Page " + _Page + " ");
    if (_Page > 1) oHtml.Append(PageButton("Previous page", _Page - 1));
    if (_More) oHtml.Append(PageButton("Next page", _Page + 1));
    return oHtml.Append("</div>").ToString();
  }
}

/// <summary>
/// The window: loads the posted values into its controls, and renders the page: messages, the
/// form with the status as hidden fields, tabs, toolbars, quick search, form and list.
/// </summary>
public class Window {
  public StreamContext Trans;
  public string ZZLiveBlock = "";
  public string LOGON_LANG = "";
  public string DbName = "";
  public string UID_CODE = "";
  public string Template = "";
  public string VIEW_STATUS_CODE = "";
  public string VIEW_STAGEU_CODE = "";
  public XStatus WindowsStatus = new XStatus();
  public List<LogisticException> Exceptions = new List<LogisticException>();
  private WebPanels _Panels = new WebPanels();
  private List<WebLookup> _Lookups = new List<WebLookup>();
  private List<XForm> _Forms = new List<XForm>();
  private List<WebCellsPanel> _WxfPanels = new List<WebCellsPanel>();
  private List<WebBTNS> _ToolBars = new List<WebBTNS>();

  public void AddPanels(WebPanels oPanels) { _Panels = oPanels; }
  public void AddLookUp(WebLookup oLookup) { _Lookups.Add(oLookup); }
  public void AddWebForm(XForm oForm) { _Forms.Add(oForm); }
  public void AddWxfPanel(WebCellsPanel oPanel) { _WxfPanels.Add(oPanel); }
  public void AddToolBar(WebBTNS oBTNS) { _ToolBars.Add(oBTNS); }

  public void OnInit(HttpContext objHttpContext) {
    IEnumerable<AComponent> lObjects = _Forms.SelectMany(f => f.Objects)
      .Concat(_Lookups).Concat(_Lookups.Select(l => l.XWebOption));
    foreach (AComponent oObject in lObjects.Where(o => !(o is WebCaption))) {
      oObject.Text = objHttpContext.Request[oObject.Name] ?? "";
    }
  }

  public void Render(HtmlTextWriter objTextWriter) {
    StringBuilder oHtml = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + UID_CODE + "</title></head><body>");
    foreach (LogisticException oException in Exceptions) {
      oHtml.Append("<p class=\"ZZMessage\">" + HttpUtility.HtmlEncode(oException.Name + ": " + oException.Logistic
        + (oException.Refx == "" ? "" : " (" + oException.Refx + ")")) + "</p>");
    }
    oHtml.Append("<form method=\"post\">");
    foreach (KeyValuePair<string, string> oValue in WindowsStatus.Values.Where(v => !v.Key.StartsWith("ZZEvent") && v.Key != "IsPostBack")) {
      oHtml.Append("<input type=\"hidden\" name=\"" + HttpUtility.HtmlAttributeEncode(oValue.Key) + "\" value=\"" + HttpUtility.HtmlAttributeEncode(oValue.Value) + "\">");
    }
    oHtml.Append("<input type=\"hidden\" name=\"IsPostBack\" value=\"YES\"><div class=\"ZZTabs\">");
    foreach (string cTab in _Panels.Tabs) oHtml.Append(WebBTNS.Button(cTab, "RETRIEVE;ACTIVETAB", "VIEW", ""));
    oHtml.Append("</div>");
    foreach (WebBTNS oBTNS in _ToolBars) oHtml.Append(oBTNS.Html());
    foreach (WebLookup oLookup in _Lookups) oHtml.Append(oLookup.Html());
    foreach (XForm oForm in _Forms) oHtml.Append(oForm.Html(VIEW_STATUS_CODE));
    foreach (WebCellsPanel oPanel in _WxfPanels) oHtml.Append(oPanel.Html());
    objTextWriter.Write(oHtml.Append("</form></body></html>").ToString());
  }
}
}
