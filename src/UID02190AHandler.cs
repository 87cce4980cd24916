#region Using Directives
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
#endregion
namespace Ixlelin.UserPanel {
/// <summary>
/// The start: ASP.NET calls this for UID02190A.aspx (Web.config). It drives the page action as
/// the host does: OnInit, Process, then Render into the response.
/// </summary>
public class UID02190AHandler : IHttpHandler, IRequiresSessionState {
   public bool IsReusable {
      get { return false; }
   }

   public void ProcessRequest(HttpContext objHttpContext) {
      objHttpContext.Response.ContentType = "text/html";
      UID02190AUI oUID02190AUI = new UID02190AUI();
      oUID02190AUI.OnInit(objHttpContext);
      oUID02190AUI.Process();
      oUID02190AUI.Render(new HtmlTextWriter(objHttpContext.Response.Output));
   }
}
}
