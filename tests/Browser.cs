/*
 * Runs the screen's start handler in-process as a single browser. Open builds an HttpContext for
 * the given query and attaches the one session container that every call reuses. It then points
 * HttpContext.Current at that context so request reads such as ZZGeneral.XRequest see its values,
 * runs the handler and keeps the page in Html. Click scrapes the form values from that page, lays
 * the typed fields over them and reopens with the button's formaction query. Field and Rows only
 * read the last page, so Open must come first.
 */
#region Using Directives
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.SessionState;
using Ixlelin.UserPanel;
#endregion
namespace Ixlelin.Tests {
/// <summary>
/// Drives the start, UID02190AHandler, as a browser with one session: Click posts the page's
/// fields (as query values) with the button's formaction query.
/// </summary>
public class Browser {
  /// <summary>
  /// Kept for the browser's whole life, so values the handler stores in the session carry from one
  /// Open to the next.
  /// </summary>
  private HttpSessionStateContainer _Session = new HttpSessionStateContainer("test", new SessionStateItemCollection(),
    new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
  public string Html = "";

  public string Open(string cQuery) {
    StringWriter oWriter = new StringWriter();
    // All values, posted or not, travel in the query string, since the handler reads them through
    // Request[name].
    HttpContext oContext = new HttpContext(new HttpRequest("", "http://127.0.0.1/UID02190A.aspx", cQuery), new HttpResponse(oWriter));
    SessionStateUtility.AddHttpSessionStateToContext(oContext, _Session);
    HttpContext.Current = oContext;
    try {
      new UID02190AHandler().ProcessRequest(oContext);
    } finally {
      // Cleared even when the handler throws, so later code outside a request reads "" from
      // XRequest.
      HttpContext.Current = null;
    }
    return Html = oWriter.ToString();
  }

  /// <summary>
  /// Clicks the iNth button cCaption, after typing cFields ("name=value") into the form.
  /// </summary>
  public string Click(string cCaption, int iNth = 0, params string[] cFields) {
    Dictionary<string, string> dFields = new Dictionary<string, string>();
    // Only these four input types are scraped, and only when the value attribute follows the name.
    foreach (Match m in Regex.Matches(Html, "<input type=\"(hidden|text|date|number)\" name=\"([^\"]+)\"[^>]*? value=\"([^\"]*)\"")) {
      dFields[m.Groups[2].Value] = HttpUtility.HtmlDecode(m.Groups[3].Value);
    }
    foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]+)\"[^>]*>.*?<option value=\"([^\"]*)\" selected")) {
      dFields[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
    }
    // Typed fields override scraped ones and split at the first '=', so "A=x=y" sends "x=y" for A
    // and "A=" sends "".
    foreach (string cField in cFields) dFields[cField.Split('=')[0]] = cField.Substring(cField.IndexOf('=') + 1);
    // iNth counts from zero among buttons with exactly this caption; the caption is matched as
    // regex text.
    string cAction = Regex.Matches(Html, "formaction=\"\\?([^\"]*)\">" + cCaption + "</button>")[iNth].Groups[1].Value;
    // The action is HTML-decoded because its '&' is written as &amp; in the attribute; field
    // values are URL-encoded, and the action comes last.
    return Open(string.Join("&", dFields.Select(f => f.Key + "=" + HttpUtility.UrlEncode(f.Value))) + "&" + HttpUtility.HtmlDecode(cAction));
  }

  public string Field(string cName) {
    // Takes the first element of that name whose value attribute follows it; null when there is
    // none.
    Match m = Regex.Match(Html, "name=\"" + cName + "\"[^>]*? value=\"([^\"]*)\"");
    return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
  }

  public int Rows {
    // Each list row has one Pick button, so this counts the rows.
    get { return Regex.Matches(Html, ">Pick</button>").Count; }
  }
}
}
