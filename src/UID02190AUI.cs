/*
 * Handles the events of panel "UID02190A" for the ANAYTBM entity by passing the view's entity
 * through a model object. OnInit loads the view from the HTTP context and copies its database
 * name, event arguments, status and logon id. Process then opens a writeable StreamContext, gives
 * it to the model and runs base.Process; any exception is rolled back and recorded on the view,
 * and the context is always closed. In the handlers, OnDefault, OnUpdate, OnAddNew and OnDelete
 * commit only when the model returns no exceptions, and every handler copies the returned
 * exceptions to the view. Render pulls values from the view before drawing it.
 */
#region Using Directives
using System;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Dot.StreamObject;
using System.Web;
using System.Web.UI;
#endregion
namespace Ixlelin.UserPanel {

public class UID02190AUI: BaseAction {
   /// <summary>
   /// Tag passed to every ZZTrace call in this class.
   /// </summary>
   private const string ZFILE_NAME = "UID02190AC";
   private const string IXLELIN_EDITION = "MIN";

   /// <summary>
   /// One instance is shared by OnRetrieve and OnUserDef, so Data entries set for a LOOKUP stay on
   /// it for later calls on the same action.
   /// </summary>
   private XEventArgs _XEventArgs = new XEventArgs() ;

   private UID02190AM _UID02190AM = new UID02190AM() ;
   private WebLookup objWebLookup = new WebLookup();
   private WebOption objWebOption = new WebOption();

   private WebCellsPanel oWebWxfPanel = new WebCellsPanel();
   private ZZCaptions _Captions = new ZZCaptions();

   private UID02190AV _UID02190AV = new UID02190AV() ;

   public UID02190AUI() {
   }

   /// <summary>
   /// cDefined_Code decides how the search entity is prepared before Retrieves. LOOKUP sets lookup
   /// data and column, PICKUP decodes a key, and ACTIVETAB restores saved panel values. Any other
   /// code, such as "NEXT" from OnDelete, retrieves with the entity unchanged. The key assignments
   /// go to the object that the view's Entity property returns.
   /// </summary>
   public override void OnRetrieve(string cDefined_Code ) {
   	  _XEventArgs.UDEF_CODE = cDefined_Code;
      UID02190AE oUID02190AE = _UID02190AV.Entity;
      string cOptions;
      Spliter oSpliter;
      if (cDefined_Code == "LOOKUP") {
                // Three cases: an empty option searches column ANAY_CLASS, "ZZLOOKUP_ANY_COLUMN"
                // searches a fixed column list, and any other option is used as the column name.
                // Each case saves lookup and column in the panel store so ACTIVETAB can restore
                // them.
                if (_UID02190AV.ZZWebOption != "") {
                    if (_UID02190AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02190AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02190AV.ZZWebOption;
                        _UID02190AV.ZZPanels["UID02190A", "lookup"] = _UID02190AV.ZZLookup;
                        _UID02190AV.ZZPanels["UID02190A", "column"] = _UID02190AV.ZZWebOption;
                    } else {
                        // Each name is prefixed with ';', giving
                        // ";ANAYTBM.ANAY_CLASS;ANAYTBM.ANAY_CODE;ANAYTBM.ANAY_NAME01".
                        cOptions = "";
                        cOptions += ";ANAYTBM.ANAY_CLASS";
                        cOptions += ";ANAYTBM.ANAY_CODE";
                        cOptions += ";ANAYTBM.ANAY_NAME01";
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02190AV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cOptions;
                        _UID02190AV.ZZPanels["UID02190A", "lookup"] = _UID02190AV.ZZLookup;
                        _UID02190AV.ZZPanels["UID02190A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                } else {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02190AV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ANAY_CLASS";
                    _UID02190AV.ZZPanels["UID02190A", "lookup"] = _UID02190AV.ZZLookup;
                    // Saves the option, which is empty here and not "ANAY_CLASS". A later
                    // ACTIVETAB therefore restores an empty option, and the next LOOKUP falls back
                    // to ANAY_CLASS again.
                    _UID02190AV.ZZPanels["UID02190A", "column"] = _UID02190AV.ZZWebOption;
                }
            } else if (cDefined_Code == "PICKUP") {
                // ZZEventOpts is read as pairs split on '|', with names and values split on '='
                // and values Base64-decoded, the same layout PK_DATA produces.
                oSpliter = new Spliter(_UID02190AV.ZZEventOpts);
                oSpliter.Separator = '|';
                oSpliter.Separatorb = '=';
                oSpliter.DecodeBase64 = true;
                oSpliter.Split();
                oUID02190AE.ANAY_CLASS = oSpliter["ANAY_CLASS"];
                oUID02190AE.ANAY_CODE = oSpliter["ANAY_CODE"];
            } else if (cDefined_Code == "ACTIVETAB") {
                // Restores lookup, column, stage, view status and the X-prefixed key values saved
                // under panel "UID02190A".
                _UID02190AV.ZZLookup = _UID02190AV.ZZPanels["UID02190A", "lookup"];
                _UID02190AV.ZZWebOption = _UID02190AV.ZZPanels["UID02190A", "column"];
                _UID02190AV.ZZEventStage = _UID02190AV.ZZPanels["UID02190A", "stage"];
                oWebWxfPanel.VIEW_STATUS = _UID02190AV.ZZPanels.getVContexts("UID02190A", "view_status");
                oUID02190AE.ANAY_CLASS = _UID02190AV.ZZPanels["UID02190A", "XANAY_CLASS"];
                oUID02190AE.ANAY_CODE = _UID02190AV.ZZPanels["UID02190A", "XANAY_CODE"];
            }

      ZZTrace.Debug(ZFILE_NAME,  "...123456...DATA_STATUS_CODE1 ");

      // The view takes this result only when its DATA_STATUS_CODE is "Verified". Otherwise it
      // keeps its entity, but it still receives the exceptions.
      UID02190AE oUID02190AE1 = _UID02190AM.Retrieves(_XEventArgs, oUID02190AE);

      ZZTrace.Debug(ZFILE_NAME,  "...123456...DATA_STATUS_CODE2 " + oUID02190AE1.DATA_STATUS_CODE);
      foreach(LogisticException xException in oUID02190AE1.Exceptions){
      	ZZTrace.Debug(ZFILE_NAME,  "...123456...Exceptions " + xException.Name + " - " + xException.Logistic + " - " + xException.Refx);
      }
      ZZTrace.Debug(ZFILE_NAME,  "...123456...Count " + oUID02190AE1.Exceptions.Count);

      ZZTrace.Debug(ZFILE_NAME,  oUID02190AE1.ANAY_CLASS);
      ZZTrace.Debug(ZFILE_NAME,  oUID02190AE1.ANAY_CODE);
      // Both branches apply the same "Verified" check and assignments.
      if(cDefined_Code == "LOOKUP") {
              if(oUID02190AE1.DATA_STATUS_CODE == "Verified") {
                               _UID02190AV.Entity = oUID02190AE1;
                 _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
                 _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
              }
      }else {
              if(oUID02190AE1.DATA_STATUS_CODE == "Verified") {
                               _UID02190AV.Entity = oUID02190AE1;
                 _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
                 _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
              }
      }
      _UID02190AV.Exceptions = oUID02190AE1.Exceptions;
   }

   /// <summary>
   /// Follows the same pattern as OnUpdate, without tracing.
   /// </summary>
   public override void OnDefault() {
      UID02190AE oUID02190AE = _UID02190AM.Default(_UID02190AV.Entity);
       if(oUID02190AE.Exceptions.Count == 0) {
                    // Commits before the view is updated. With exceptions, nothing is committed
                    // here, and Process closes the context in its finally block.
                    Trans.Commit();
       _UID02190AV.Entity = oUID02190AE;
        _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
        _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
      }
      _UID02190AV.Exceptions = oUID02190AE.Exceptions;
   }

   public override void OnUpdate() {
      UID02190AE oUID02190AE = _UID02190AM.Update(_UID02190AV.Entity);
      ZZTrace.Debug(ZFILE_NAME,  "...123456...DATA_STATUS_CODE2 " + oUID02190AE.DATA_STATUS_CODE);
      foreach(LogisticException xException in oUID02190AE.Exceptions){
      	ZZTrace.Debug(ZFILE_NAME,  "...123456...Exceptions " + xException.Name + " - " + xException.Logistic + " - " + xException.Refx);
      }
      ZZTrace.Debug(ZFILE_NAME,  "...123456...Count " + oUID02190AE.Exceptions.Count);
      if(oUID02190AE.Exceptions.Count == 0) {
                    Trans.Commit();
       _UID02190AV.Entity = oUID02190AE;
        _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
        _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
      }
      _UID02190AV.Exceptions = oUID02190AE.Exceptions;
   }

   public override void OnAddNew() {
      UID02190AE oUID02190AE = _UID02190AM.AddNew(_UID02190AV.Entity);
      ZZTrace.Debug(ZFILE_NAME,  "...123456...DATA_STATUS_CODE2 " + oUID02190AE.DATA_STATUS_CODE);
      foreach(LogisticException xException in oUID02190AE.Exceptions){
      	ZZTrace.Debug(ZFILE_NAME,  "...123456...Exceptions " + xException.Name + " - " + xException.Logistic + " - " + xException.Refx);
      }
      ZZTrace.Debug(ZFILE_NAME,  "...123456...Count " + oUID02190AE.Exceptions.Count);
      if(oUID02190AE.Exceptions.Count == 0) {
                    Trans.Commit();
       _UID02190AV.Entity = oUID02190AE;
        _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
        _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
      }
      _UID02190AV.Exceptions = oUID02190AE.Exceptions;
   }

   /// <summary>
   /// After a commit, OnRetrieve("NEXT") skips all three preparation branches and retrieves with
   /// the view's current entity. The view changes only if that result is "Verified". The delete's
   /// exceptions are then written last, replacing those set by the retrieve.
   /// </summary>
   public override void OnDelete() {
      UID02190AE oUID02190AE = _UID02190AM.Delete(_UID02190AV.Entity);
       if(oUID02190AE.Exceptions.Count == 0) {
                    Trans.Commit();
       OnRetrieve("NEXT") ;
         _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
         _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
      }
      _UID02190AV.Exceptions = oUID02190AE.Exceptions;
   }

   /// <summary>
   /// Fills the shared event arguments with action, code, current view status and sender before
   /// calling UserDefine. Unlike the other handlers, it never calls Commit.
   /// </summary>
   public override void OnUserDef(string cAction_Code, string cDefined_Code) {
      _XEventArgs.UDEF_CODE = cDefined_Code;
      _XEventArgs.Events = cAction_Code;
      _XEventArgs.STATUS_CODE = _UID02190AV.ZZVIEW_STATUS_CODE;
      _XEventArgs.Sender= "UID02190A";
      UID02190AE oUID02190AE = _UID02190AM.UserDefine(_XEventArgs ,_UID02190AV.Entity);
      if (oUID02190AE.Exceptions.Count == 0) {
        _UID02190AV.Entity = oUID02190AE;
        _UID02190AV.ZZVIEW_STATUS_CODE = _UID02190AV.ZZEventStatus;
        _UID02190AV.ZZVIEW_STAGEU_CODE = _UID02190AV.ZZEventStage;
        ZZTrace.Debug(ZFILE_NAME,  cAction_Code + "," + cDefined_Code);
      }
      _UID02190AV.Exceptions = oUID02190AE.Exceptions;
   }

   /// <summary>
   /// Order matters: the context must exist before the model receives it, and the model is
   /// initialized before base.Process runs. DbName comes from OnInit.
   /// </summary>
   public override void Process () {
      try {
        Trans= new StreamContext(DbName);
        Trans.Writeable = true;
        _UID02190AM.Trans= Trans;
        _UID02190AM.ZZLiveBlock= _UID02190AV.ZZLiveBlock;
        _UID02190AM.Initialize();
        base.Process();
        ZZTrace.Debug(ZFILE_NAME,  "Process");
      }catch ( LogisticException xException ) {
        _UID02190AV.Exceptions.Add(xException);
        ZZTrace.Error(ZFILE_NAME, xException);
        try {
          Trans.RollBack(); 
        } catch ( Exception xe ){
          ZZTrace.Error(ZFILE_NAME, xe);
        }
      } catch ( Exception xe ) {
        ZZTrace.Error(ZFILE_NAME, xe);
        _UID02190AV.Exceptions.Add(new LogisticException("UID02190A", xe.Message, ""));
        try {
          Trans.RollBack(); 
        } catch ( Exception) {}
      } finally {
      	Trans.Close() ;
        ZZTrace.Debug(ZFILE_NAME, "Finally");
      }
   }

   /// <summary>
   /// The view is initialized first because DbName, event arguments, status and logon id are read
   /// from it, and setValue is called only after they are copied.
   /// </summary>
   public override void OnInit ( HttpContext objHttpContext ) {
      _UID02190AV.OnInit(objHttpContext);
      DbName = _UID02190AV.DbName;
      ZZEventArgs = _UID02190AV.ZZEventArgs;
      ZZVIEW_STATUS_CODE = _UID02190AV.ZZVIEW_STATUS_CODE;
      _UID02190AM.ZZLOGON_ID = _UID02190AV.ZZLOGON_ID;   
      _UID02190AV.setValue(); 
   }

   /// <summary>
   /// getValue runs before Render so the view draws its current values.
   /// </summary>
   public override void Render(HtmlTextWriter objTextWriter) {
      _UID02190AV.getValue(); 
      _UID02190AV.Render(objTextWriter);
    }
} }
