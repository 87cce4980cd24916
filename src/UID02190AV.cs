/*
 * Builds and renders one page: an edit form for the ANAY_CLASS, ANAY_CODE and ANAY_NAME01 fields,
 * plus custom fields loaded from configuration, a permission-gated block of security and audit
 * captions, and a paged grid that can be filtered through a lookup box. OnInit must run first. It
 * reads page state from _STATUS_DATA, creates the StreamContext that every helper shares,
 * configures the controls and attaches the panels, lookup, form and grid to oWindow. setValue
 * copies control text into the entity, and getValue copies entity values back into the controls
 * and panel keys. Render builds the toolbar, writes the view status and stage back into the status
 * data, applies any lookup filter to the grid and writes the window's HTML.
 */
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using System;
using System.Web.UI;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The controls are created with the instance, so OnInit configures and registers the same
    /// objects that setValue and getValue later read and fill.
    /// </summary>
    public class UID02190AV
    {

        #region  variable
        /// <summary>
        /// In the shown code this is used only as the tag on trace messages.
        /// </summary>
        private const String ZFILE_NAME = "UID02190AV";
        private String _ATVT_CODE = "";
        /// <summary>
        /// Keys captions, panel values, permission checks, toolbars and the grid; OnInit assigns
        /// the same literal again.
        /// </summary>
        private String UID_CODE = "UID02190A";
        private String _DbName = "";
        /// <summary>
        /// Starts as "NONE" and is exposed only through the DATA_STATUS_CODE property; Render
        /// passes the entity's DATA_STATUS_CODE to the toolbars, not this field.
        /// </summary>
        private String _DATA_STATUS_CODE = "NONE";
        private String _LOGON_LANG = "";
        private String _ZZLiveBlock = "";
        private String _ZZEventOpts = "";
        private String _ZZVIEW_STATUS_CODE = "";
        private String _ZZVIEW_STAGEU_CODE = "";
        private String _ZZEventStatus = "";
        private String _ZZEventStage = "";
        private String _ZZEventArgs = "";
        private String _ZZLOGON_ID = "";
        private XConvert _Convert = new XConvert();
        private ZZCaptions _Captions = new ZZCaptions();
        private UID02190AE _UID02190AEntity = new UID02190AE();
        private XForm oXForm;
        /// <summary>
        /// Public so callers can add entries; Render hands this same list to oWindow before
        /// rendering.
        /// </summary>
        public List<LogisticException> Exceptions = new List<LogisticException>();
        /// <summary>
        /// Null until OnInit creates it; every helper configured in OnInit and Render receives this
        /// one instance.
        /// </summary>
        private StreamContext Trans;


        /// <summary>
        /// OnInit replaces this instance with the panels built by dbTab, so it is only used if
        /// OnInit never runs or ZZPanels is set afterwards.
        /// </summary>
        private Framework.UI.WebPanels objWebPanels
            = new Framework.UI.WebPanels();
        private Framework.UI.Window oWindow
            = new Framework.UI.Window();
        private Framework.UI.WebBTNS objWebBTNS
            = new Framework.UI.WebBTNS();
        private Ixlelin.Framework.Business.XEventArgs objXEventArgs
            = new Ixlelin.Framework.Business.XEventArgs();
        private Ixlelin.Framework.ZZDocsPermission _DocsPermission
            = new Ixlelin.Framework.ZZDocsPermission();
        private Ixlelin.Framework.UI.XStatus _STATUS_DATA
            = new Ixlelin.Framework.UI.XStatus();
        private Ixlelin.Framework.UI.WebLookup _WebLookup
            = new Ixlelin.Framework.UI.WebLookup();
        private Ixlelin.Framework.UI.WebOption _WebOption
            = new Ixlelin.Framework.UI.WebOption();
        private Ixlelin.Framework.UI.WebCellsPanel _WebCellsPanel
            = new Ixlelin.Framework.UI.WebCellsPanel();
        private Ixlelin.Framework.UI.WebOption objANAYTBM_ANAY_CLASS
            = new Ixlelin.Framework.UI.WebOption();
        private Ixlelin.Framework.UI.WebTextBox objANAYTBM_ANAY_CODE
            = new Ixlelin.Framework.UI.WebTextBox();
        private Ixlelin.Framework.UI.WebTextBox objANAYTBM_ANAY_NAME01
            = new Ixlelin.Framework.UI.WebTextBox();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_CODE1
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_CODE2
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_CODE3
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_CODE4
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_CODE5
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_CODE6
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_UZADD_DATE
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_UZADD_USER
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_UZCHG_DATE
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_UZCHG_USER
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USECURITY_RIGHT
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_USTAGE_CODE
            = new Ixlelin.Framework.UI.WebCaption();
        private Ixlelin.Framework.UI.WebHideBox objDATA_VFS_UXDIR_CODE
            = new Ixlelin.Framework.UI.WebHideBox();
        private Ixlelin.Framework.UI.WebCaption objANAYTBM_XUID_CODE
            = new Ixlelin.Framework.UI.WebCaption();
        /// <summary>
        /// Filled in OnInit with one control per custom-field row, in the order objXCDF.ZZCDFS
        /// yields them.
        /// </summary>
        private List<Framework.Business.AComponent> _ZZCDFElect
            = new List<Framework.Business.AComponent>();
        private const String IXLELIN_EDITION = "MIN";

        #endregion
        #region method
        /// <summary>
        /// Reads the three editable controls into the entity. When the IsPostBack status value is
        /// empty, a non-empty lnk_ request value overrides the control text for class and code. For
        /// example, if lnk_ANAYTBM_ANAY_CODE is "A01", ANAY_CODE becomes "A01" even when the
        /// textbox is blank. The name is always taken from its control.
        /// </summary>
        public void setValue()
        {
            _UID02190AEntity.ANAY_CLASS = _Convert.ToString(objANAYTBM_ANAY_CLASS.Text);
            // The request override is applied only while this status value is the empty string;
            // any other value keeps the control text.
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ANAYTBM_ANAY_CLASS") != "")
                {
                    _UID02190AEntity.ANAY_CLASS = ZZGeneral.XRequest("lnk_ANAYTBM_ANAY_CLASS");
                }
            }
            // Same two-step rule as the class: the control value first, then a non-empty lnk_
            // value on the first pass.
            _UID02190AEntity.ANAY_CODE = _Convert.ToString(objANAYTBM_ANAY_CODE.Text);
            if (_STATUS_DATA["IsPostBack"] == "")
            {
                if (ZZGeneral.XRequest("lnk_ANAYTBM_ANAY_CODE") != "")
                {
                    _UID02190AEntity.ANAY_CODE = ZZGeneral.XRequest("lnk_ANAYTBM_ANAY_CODE");
                }
            }
            _UID02190AEntity.ANAY_NAME01 = _Convert.ToString(objANAYTBM_ANAY_NAME01.Text);
        }

        /// <summary>
        /// Publishes class and code as panel keys XANAY_CLASS and XANAY_CODE, then fills every
        /// control from the entity. The security and audit captions get their text whether or not
        /// OnInit registered them with the form.
        /// </summary>
        public void getValue()
        {
            objWebPanels[UID_CODE, "XANAY_CLASS"]
                = _Convert.ToString(_UID02190AEntity.ANAY_CLASS);
            objWebPanels[UID_CODE, "XANAY_CODE"]
                = _Convert.ToString(_UID02190AEntity.ANAY_CODE);
            // The three editable values go through _Convert.ToString; the caption values below are
            // assigned directly.
            objANAYTBM_ANAY_CLASS.Text = _Convert.ToString(_UID02190AEntity.ANAY_CLASS);
            objANAYTBM_ANAY_CODE.Text = _Convert.ToString(_UID02190AEntity.ANAY_CODE);
            objANAYTBM_ANAY_NAME01.Text = _Convert.ToString(_UID02190AEntity.ANAY_NAME01);
            objANAYTBM_USECURITY_CODE1.Text = _UID02190AEntity.USECURITY_CODE1;
            objANAYTBM_USECURITY_CODE2.Text = _UID02190AEntity.USECURITY_CODE2;
            objANAYTBM_USECURITY_CODE3.Text = _UID02190AEntity.USECURITY_CODE3;
            objANAYTBM_USECURITY_CODE4.Text = _UID02190AEntity.USECURITY_CODE4;
            objANAYTBM_USECURITY_CODE5.Text = _UID02190AEntity.USECURITY_CODE5;
            objANAYTBM_USECURITY_CODE6.Text = _UID02190AEntity.USECURITY_CODE6;
            objANAYTBM_USECURITY_RIGHT.Text = _UID02190AEntity.USECURITY_RIGHT.ToString();
            objANAYTBM_UZADD_DATE.Text = _UID02190AEntity.UZADD_DATE;
            objANAYTBM_UZADD_USER.Text = _UID02190AEntity.UZADD_USER;
            objANAYTBM_UZCHG_DATE.Text = _UID02190AEntity.UZCHG_DATE;
            objANAYTBM_UZCHG_USER.Text = _UID02190AEntity.UZCHG_USER;
        }

        /// <summary>
        /// The order matters: status data before the values read from it, DbName before Trans,
        /// Trans before every helper that receives it, captions loaded before any caption lookup,
        /// and all controls added to oXForm before the form and grid are attached and
        /// oWindow.OnInit runs last.
        /// </summary>
        public void OnInit(System.Web.HttpContext objHttpContext)
        {
            UID_CODE = "UID02190A";
            DbName = ZZGeneral.DbName();
            // Must run before any _STATUS_DATA read below, because the two writes and eight reads
            // that follow depend on it.
            _STATUS_DATA.OnInit(objHttpContext);
            _STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
            _STATUS_DATA["ZZUSQL_CODE"] = "QID02190A";
            // Copies request state into the properties. Render later writes the view status and
            // stage back under the same keys.
            ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
            ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
            LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
            ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
            ZZEventStage = _STATUS_DATA["ZZEventStage"];
            ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
            ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
            ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
            // Created only after DbName is set; every later helper is given this same context.
            Trans = new StreamContext(DbName);
            ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
            XLiveManagement objLive =
                XLiveManagement.getInstance();
            objLive.DbName = DbName;
            // The logon id always comes from the live block. The language falls back to the live
            // block only when status data had none.
            ZZLOGON_ID = objLive[ZZLiveBlock].getValue("LOGON_ID");
            if (LOGON_LANG == "")
            {
                LOGON_LANG = objLive[ZZLiveBlock].getValue("LOGON_LANG");
            }
            _Convert.ZZLiveBlock = ZZLiveBlock;
            _Convert.Trans = Trans;
            _Captions = new ZZCaptions();
            _Captions.DbName = DbName;
            _DocsPermission.Trans = Trans;
            Ixlelin.Framework.UI.dbTab objdbTab = new dbTab();
            objdbTab.UID_CODE = UID_CODE;
            objdbTab.Trans = Trans;
            // Create builds the panels that replace objWebPanels before AddPanels, so getValue and
            // Render write into the panels the window actually holds.
            objdbTab.Create();
            objWebPanels = objdbTab.Panels;
            oWindow.AddPanels(objWebPanels);
            oWindow.Trans = Trans;
            oWindow.ZZLiveBlock = ZZLiveBlock;
            oWindow.LOGON_LANG = LOGON_LANG;
            ZZSetting objZZHide = new ZZSetting();
            objZZHide.Trans = Trans;
            // Loaded before the first Caption call below, which labels the lookup options.
            _Captions.LoadCaption();
            _WebOption.Name = "Txt_Quick_Field";
            _WebOption.STATUS_CODE = "VIEW";
            _WebOption.VIEW_STATUS_CODE = "VIEW";
            // Reads the ZZLOOKUP_ANY_COLUMN setting with "YES" as the default. When it is true,
            // the any-column entry is added ahead of the field entries and the option's
            // STATUS_CODE and VIEW_STAGEU_CODE become "HIDDEN".
            bool Show_ZZLOOKUP_ANY_COLUMN
                = objZZHide.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
            if (Show_ZZLOOKUP_ANY_COLUMN)
            {
                _WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
                _WebOption.STATUS_CODE = "HIDDEN";
                _WebOption.VIEW_STAGEU_CODE = "HIDDEN";
            }
            // Option keys use table.column form. Render passes the selected key to AddXWhereClause
            // as the column to filter on.
            _WebOption.Add("ANAYTBM."+"ANAY_CLASS", _Captions.Caption(UID_CODE, "lbl_"+"ANAY_CLASS"));
            _WebOption.Add("ANAYTBM."+"ANAY_CODE", _Captions.Caption(UID_CODE, "lbl_"+"ANAY_CODE"));
            _WebOption.Add("ANAYTBM."+"ANAY_NAME01", _Captions.Caption(UID_CODE, "lbl_"+"ANAY_NAME01"));

            // The lookup carries the option list, so its text and the option's text together drive
            // the grid filter in Render.
            _WebLookup.UGET_CODE = "QDD02190A";
            _WebLookup.Trans = Trans;
            _WebLookup.DbName = DbName;
            _WebLookup.XWebOption = _WebOption;
            oWindow.AddLookUp(_WebLookup);
            // These three helpers share the screen code and Trans. Each is processed later: the
            // options per column, the custom fields before their loop, and the dependencies after
            // all controls exist.
            Ixlelin.Framework.XOption objXOption = new Ixlelin.Framework.XOption();
            objXOption.UID_CODE = UID_CODE;
            objXOption.Trans = Trans;
            Ixlelin.Framework.XDepend objXDepend = new Ixlelin.Framework.XDepend();
            objXDepend.UID_CODE = UID_CODE;
            objXDepend.Trans = Trans;
            Ixlelin.Framework.ZZCDF objXCDF = new Ixlelin.Framework.ZZCDF();
            objXCDF.UID_CODE = UID_CODE;
            objXCDF.Trans = Trans;



            oXForm = new XForm();
            oXForm.UID_CODE = UID_CODE;
            oXForm.DbName = DbName;

//column
objANAYTBM_ANAY_CLASS.Name = "Txt_ANAYTBM_ANAY_CLASS";
objANAYTBM_ANAY_CLASS.OnBlurEvents = "";
// Class and code are created with STATUS_CODE "ADDNEW". The name below gets "ADDNEW,UPDATE".
objANAYTBM_ANAY_CLASS.Length = 8;
objANAYTBM_ANAY_CLASS.Height = 0;
objANAYTBM_ANAY_CLASS.Decimal_Point = 0;
objANAYTBM_ANAY_CLASS.STATUS_CODE = "ADDNEW";
objANAYTBM_ANAY_CLASS.Compulsory = false;
objANAYTBM_ANAY_CLASS.Caption = _Captions.Caption(UID_CODE, "lbl_"+"ANAY_CLASS");
objANAYTBM_ANAY_CLASS.COLSPAN = 1;
objANAYTBM_ANAY_CLASS.ROWSPAN = 1;
// Indexes 102000, 103000 and 104000 leave gaps. The hidden directory box uses 102002, and custom
// fields use their own ORDINAL values.
objANAYTBM_ANAY_CLASS.Index = 102000;
objANAYTBM_ANAY_CLASS.NEW_LINE = true; 
objANAYTBM_ANAY_CLASS.NEW_CELL = true;
objANAYTBM_ANAY_CLASS.LINE_REVEAL = false;
    
oXForm.AddObject(objANAYTBM_ANAY_CLASS);

// OPT_CODE must be set before Process, and the result is read afterwards. Only the class control
// receives an option list.
objXOption.OPT_CODE = "OPT_"+"ANAY_CLASS";
objXOption.Process();
objANAYTBM_ANAY_CLASS.Option = objXOption.Option;
//column
objANAYTBM_ANAY_CODE.Name = "Txt_ANAYTBM_ANAY_CODE";
objANAYTBM_ANAY_CODE.OnBlurEvents = "";
// Lengths differ per field: 8 for class, 12 for code and 40 for name.
objANAYTBM_ANAY_CODE.Length = 12;
objANAYTBM_ANAY_CODE.Height = 0;
objANAYTBM_ANAY_CODE.Decimal_Point = 0;
objANAYTBM_ANAY_CODE.STATUS_CODE = "ADDNEW";
objANAYTBM_ANAY_CODE.Compulsory = false;
objANAYTBM_ANAY_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_"+"ANAY_CODE");
objANAYTBM_ANAY_CODE.COLSPAN = 1;
objANAYTBM_ANAY_CODE.ROWSPAN = 1;
objANAYTBM_ANAY_CODE.Index = 103000;
objANAYTBM_ANAY_CODE.NEW_LINE = true; 
objANAYTBM_ANAY_CODE.NEW_CELL = true;
objANAYTBM_ANAY_CODE.LINE_REVEAL = false;
    
oXForm.AddObject(objANAYTBM_ANAY_CODE);

//column
objANAYTBM_ANAY_NAME01.Name = "Txt_ANAYTBM_ANAY_NAME01";
objANAYTBM_ANAY_NAME01.OnBlurEvents = "";
objANAYTBM_ANAY_NAME01.Length = 40;
objANAYTBM_ANAY_NAME01.Height = 0;
objANAYTBM_ANAY_NAME01.Decimal_Point = 0;
objANAYTBM_ANAY_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
objANAYTBM_ANAY_NAME01.Compulsory = false;
objANAYTBM_ANAY_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_"+"ANAY_NAME01");
objANAYTBM_ANAY_NAME01.COLSPAN = 1;
objANAYTBM_ANAY_NAME01.ROWSPAN = 1;
objANAYTBM_ANAY_NAME01.Index = 104000;
objANAYTBM_ANAY_NAME01.NEW_LINE = true; 
objANAYTBM_ANAY_NAME01.NEW_CELL = true;
objANAYTBM_ANAY_NAME01.LINE_REVEAL = false;
    
oXForm.AddObject(objANAYTBM_ANAY_NAME01);

            //custom column
            objXCDF.Process();
            // Each row picks its control type by CDF_TP_CODE: "D" gives a date box, "L" a
            // checkbox, "N" a float box, and any other value a textbox. For example, a row with
            // CDF_CODE "X1", CDF_TP_CODE "N" and COLUMN_NULLABLE false becomes a float box named
            // Txt_CDF_X1 with Compulsory true.
            foreach (VContexts xCDF in objXCDF.ZZCDFS)
            {
                Framework.Business.AComponent oCDF;
                if (xCDF.getValue("CDF_TP_CODE") == "D")
                {
                    oCDF = new Ixlelin.Framework.UI.WebDateBox();
                }
                else if (xCDF.getValue("CDF_TP_CODE") == "L")
                {
                    oCDF = new Ixlelin.Framework.UI.WebCheckBox();
                }
                else if (xCDF.getValue("CDF_TP_CODE") == "N")
                {
                    oCDF = new Ixlelin.Framework.UI.WebFloatBox();
                }
                else
                {
                    oCDF = new Ixlelin.Framework.UI.WebTextBox();
                }
                oCDF.Name = "Txt_CDF_" + xCDF.getValue("CDF_CODE");
                oCDF.Length = xCDF.getInteger("CDF_LENGTH");
                oCDF.Height = 1;
                oCDF.Decimal_Point = xCDF.getInteger("DECIMAL_POINT");
                oCDF.STATUS_CODE = xCDF.getValue("STATUS_CODE");
                // Compulsory is the inverse of the column's nullability.
                oCDF.Compulsory = !xCDF.getBoolean("COLUMN_NULLABLE");
                // A non-empty LABEL_ID is resolved through the caption table; otherwise the row's
                // own CDF_NAME01 text is shown as is.
                if (xCDF.getValue("LABEL_ID") != "")
                {
                    oCDF.Caption = _Captions.Caption(UID_CODE,
                                                     xCDF.getValue("LABEL_ID"));
                }
                else
                {
                    oCDF.Caption = xCDF.getValue("CDF_NAME01");
                }
                oCDF.COLSPAN = 1;
                oCDF.ROWSPAN = 1;
                // Unlike the fixed fields, position comes from the row's ORDINAL, so custom fields
                // can sit anywhere among the 102000-range indexes.
                oCDF.Index = xCDF.getInteger("ORDINAL");
                oCDF.NEW_LINE = true;
                oCDF.NEW_CELL = true;
                oCDF.LINE_REVEAL = false;
                // Each control goes both into _ZZCDFElect and onto the form.
                _ZZCDFElect.Add(oCDF);
                oXForm.AddObject(oCDF);
            }

            // The security codes, rights, stage and add/change audit captions are registered only
            // when the logon id has the SECURITY_CODE access right for this screen. They go
            // through AuthObject rather than AddObject.
            if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
            {
                // NEW_LINE is set true on the first of each pair (1, 3, 5, RIGHT, add date, change
                // date) and explicitly false on USTAGE_CODE.
                objANAYTBM_USECURITY_CODE1.NEW_LINE = true;
                objANAYTBM_USECURITY_CODE1.Name = "Txt_ANAYTBM_USECURITY_CODE1";
                objANAYTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_CODE1");
                oXForm.AuthObject(objANAYTBM_USECURITY_CODE1);
                objANAYTBM_USECURITY_CODE2.Name = "Txt_ANAYTBM_USECURITY_CODE2";
                objANAYTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_CODE2");
                oXForm.AuthObject(objANAYTBM_USECURITY_CODE2);
                objANAYTBM_USECURITY_CODE3.NEW_LINE = true;
                objANAYTBM_USECURITY_CODE3.Name = "Txt_ANAYTBM_USECURITY_CODE3";
                objANAYTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_CODE3");
                oXForm.AuthObject(objANAYTBM_USECURITY_CODE3);
                objANAYTBM_USECURITY_CODE4.Name = "Txt_ANAYTBM_USECURITY_CODE4";
                objANAYTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_CODE4");
                oXForm.AuthObject(objANAYTBM_USECURITY_CODE4);
                objANAYTBM_USECURITY_CODE5.NEW_LINE = true;
                objANAYTBM_USECURITY_CODE5.Name = "Txt_ANAYTBM_USECURITY_CODE5";
                objANAYTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_CODE5");
                oXForm.AuthObject(objANAYTBM_USECURITY_CODE5);
                objANAYTBM_USECURITY_CODE6.Name = "Txt_ANAYTBM_USECURITY_CODE6";
                objANAYTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_CODE6");
                oXForm.AuthObject(objANAYTBM_USECURITY_CODE6);
                objANAYTBM_USECURITY_RIGHT.NEW_LINE = true;
                objANAYTBM_USECURITY_RIGHT.Name = "Txt_ANAYTBM_USECURITY_RIGHT";
                objANAYTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USECURITY_RIGHT");
                oXForm.AuthObject(objANAYTBM_USECURITY_RIGHT);
                objANAYTBM_USTAGE_CODE.NEW_LINE = false;
                objANAYTBM_USTAGE_CODE.Name = "Txt_ANAYTBM_USTAGE_CODE";
                objANAYTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_" + "USTAGE_CODE");
                oXForm.AuthObject(objANAYTBM_USTAGE_CODE);
                objANAYTBM_UZADD_DATE.NEW_LINE = true;
                objANAYTBM_UZADD_DATE.Name = "Txt_ANAYTBM_UZADD_DATE";
                objANAYTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_" + "UZADD_DATE");
                oXForm.AuthObject(objANAYTBM_UZADD_DATE);
                objANAYTBM_UZADD_USER.Name = "Txt_ANAYTBM_UZADD_USER";
                objANAYTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_" + "UZADD_USER");
                oXForm.AuthObject(objANAYTBM_UZADD_USER);
                objANAYTBM_UZCHG_DATE.NEW_LINE = true;
                objANAYTBM_UZCHG_DATE.Name = "Txt_ANAYTBM_UZCHG_DATE";
                objANAYTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_" + "UZCHG_DATE");
                oXForm.AuthObject(objANAYTBM_UZCHG_DATE);
                objANAYTBM_UZCHG_USER.Name = "Txt_ANAYTBM_UZCHG_USER";
                objANAYTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_" + "UZCHG_USER");
                oXForm.AuthObject(objANAYTBM_UZCHG_USER);
            }

            // Added on every request regardless of permission, with STATUS_CODE "HIDDEN" and index
            // 102002.
            objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
            objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
            objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
            objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
            objDATA_VFS_UXDIR_CODE.Index = 102002;
            objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
            oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
            // Registered through AuthObject outside the permission check, with its text fixed to
            // the screen code.
            objANAYTBM_XUID_CODE.NEW_LINE = true;
            objANAYTBM_XUID_CODE.Name = "Txt_ANAYTBM_XUID_CODE";
            objANAYTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
            objANAYTBM_XUID_CODE.Text = "UID02190A";
            oXForm.AuthObject(objANAYTBM_XUID_CODE);
            _Captions.Caption(UID_CODE, "lbl_"+"XUID_CODE");
            // Processed only after every control, including custom fields, has been added; its
            // dependencies are then given to the form.
            objXDepend.Process();
            oXForm.AddXDepend(objXDepend.Depends);
            oWindow.AddWebForm(oXForm);
            // The grid shows 15 rows per page. Its OnInit receives the request context before the
            // lookup flag is set.
            _WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
            _WebCellsPanel.Name = "Wxf";
            _WebCellsPanel.UID_CODE = UID_CODE;
            _WebCellsPanel.USQL_CODE = "QID02190A";
            _WebCellsPanel.STATUS_CODE = "VIEW";
            _WebCellsPanel.IsRender = true;
            _WebCellsPanel.DbName = DbName;
            _WebCellsPanel.PageSize = 15;
            _WebCellsPanel.OnInit(objHttpContext);
            _WebCellsPanel.WxfLook_Up = true;
            // USQL_CODE is set to a non-empty literal just above, so the grid is attached here.
            if (_WebCellsPanel.USQL_CODE != "")
            {
                oWindow.AddWxfPanel(_WebCellsPanel);
            }
            oWindow.DbName = DbName;
            // Runs last, after panels, lookup, form and grid are all attached to the window.
            oWindow.OnInit(objHttpContext);
        }

        /// <summary>
        /// Requires OnInit first, because it uses Trans, the grid and the window configured there.
        /// It builds toolbars, syncs view state, filters and processes the grid, then renders.
        /// </summary>
        public void Render(HtmlTextWriter objTextWriter)
        {
            // The grid's current view status and the stage are published as panel values before
            // the window renders them.
            objWebPanels.setValue(UID_CODE, "view_status",
                _WebCellsPanel.VIEW_STATUS);
            objWebPanels[UID_CODE, "stage"]
                = ZZVIEW_STAGEU_CODE;
            // The basic toolbar is processed against the entity's data status, and its buttons
            // become objWebBTNS, which is added to the window below.
            dbToolbar dtbr = new dbToolbar();
            dtbr.BTNS_CODE = "BASIC;";
            dtbr.UID_CODE = UID_CODE;
            dtbr.Trans = Trans;
            dtbr.DATA_STATUS_CODE = _UID02190AEntity.DATA_STATUS_CODE;
            dtbr.Process();
            objWebBTNS = dtbr.XWebBTNS;

            ZZBTNS objFunsBTNS = new ZZBTNS();
            objFunsBTNS.BTNS_CODE = "UID02190A_FUNS;Basic_VFS";
            objFunsBTNS.UID_CODE = UID_CODE;
            objFunsBTNS.BTN_CLASS_CODE = "FUNS";
            objFunsBTNS.Trans = Trans;
            objFunsBTNS.DATA_STATUS_CODE = _UID02190AEntity.DATA_STATUS_CODE;
            objFunsBTNS.Process();
            if (objFunsBTNS.BTNS != null)
            {
            }
            ZZBTNS objAdvanceBTNS = new ZZBTNS();
            objAdvanceBTNS.BTNS_CODE = "ADVANCE;UID02190A";
            objAdvanceBTNS.UID_CODE = UID_CODE;
            objAdvanceBTNS.BTN_CLASS_CODE = "PRINT";
            objAdvanceBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            objAdvanceBTNS.Trans = Trans;
            objAdvanceBTNS.DATA_STATUS_CODE = _UID02190AEntity.DATA_STATUS_CODE;
            objAdvanceBTNS.Process();
            if (objAdvanceBTNS.BTNS != null)
            {
            }
            oWindow.AddToolBar(objWebBTNS);
            // Shows the current stage in the stage caption, which is rendered only when the
            // permission block registered it.
            objANAYTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
            // Writes back under the same keys OnInit read, so the status data given to the window
            // carries the current view status and stage.
            _STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
            _STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
            oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.Trans = Trans;
            _WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
            _WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
            _WebCellsPanel.ZZEventArgs = ZZEventArgs;
            // Ties the grid to the entity's PK_DATA.
            _WebCellsPanel.Pointer_Value = _UID02190AEntity.PK_DATA;
            if (_WebCellsPanel.USQL_CODE != "")
            {
                // A filter is added only when both the chosen option and the lookup text are
                // non-empty. Option text containing ";" is passed on as a column list in
                // any-column mode. The exact value ZZLOOKUP_ANY_COLUMN uses the three fixed
                // columns. Any other value is treated as a single column. For example, option
                // "ANAYTBM.ANAY_CODE" with lookup "A0" calls AddXWhereClause("",
                // "ANAYTBM.ANAY_CODE", "A0").
                if (_WebOption.Text != ""
                   && _WebLookup.Text != "")
                {
                        // Builds ";ANAYTBM.ANAY_CLASS;ANAYTBM.ANAY_CODE;ANAYTBM.ANAY_NAME01", a
                        // list that starts with ";", the same form as the first branch's check.
                        string lookup_table_columns = "";
                        lookup_table_columns += ";" + "ANAYTBM" + "." + "ANAY_CLASS";
                        lookup_table_columns += ";" + "ANAYTBM" + "." + "ANAY_CODE";
                        lookup_table_columns += ";" + "ANAYTBM" + "." + "ANAY_NAME01";

                    ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx"+_WebOption.Text);
                    if (_WebOption.Text.IndexOf(";") >= 0)
                    {
                        _WebCellsPanel.AddXWhereClause(
                        "ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
                    }
                    else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
                    {
                        _WebCellsPanel.AddXWhereClause(
                        "ZZLOOKUP_ANY_COLUMN", lookup_table_columns, _WebLookup.Text);
                    }
                    else
                    {
                        _WebCellsPanel.AddXWhereClause(
                            "", _WebOption.Text, _WebLookup.Text);
                    }
                }
            }
            // Runs after any filter is added and before the window renders, so the grid output
            // reflects the filter.
            _WebCellsPanel.Process();
            // The window receives the status data updated above, along with Trans and the
            // exception list.
            oWindow.WindowsStatus = _STATUS_DATA;
            oWindow.UID_CODE = "UID02190A";
            oWindow.Template = "";
            oWindow.Trans = Trans;
            oWindow.Exceptions = Exceptions;
            oWindow.Render(objTextWriter);
        }






        #endregion

        #region properties
        /// <summary>
        /// Render reads DATA_STATUS_CODE and PK_DATA from whatever entity is set here, and setValue
        /// and getValue work on the same instance.
        /// </summary>
        public UID02190AE Entity
        {
            get { return _UID02190AEntity; }
            set { _UID02190AEntity = value; }
        }
        /// <summary>
        /// Together with ZZWebOption, supplies the text that Render turns into the grid filter; set
        /// both between OnInit and Render.
        /// </summary>
        public String ZZLookup
        {
            get { return _WebLookup.Text; }
            set { _WebLookup.Text = value; }
        }
        public String ZZWebOption
        {
            get { return _WebOption.Text; }
            set { _WebOption.Text = value; }
        }

        /// <summary>
        /// Replacing this after OnInit leaves the window holding the panels it was given in OnInit.
        /// </summary>
        public Ixlelin.Framework.UI.WebPanels ZZPanels
        {
            get { return objWebPanels; }
            set { objWebPanels = value; }
        }

        /// <summary>
        /// OnInit overwrites this with ZZGeneral.DbName() before creating Trans.
        /// </summary>
        public String DbName
        {
            get { return _DbName; }
            set { _DbName = value; }
        }

        public String ZZLiveBlock
        {
            get { return _ZZLiveBlock; }
            set { _ZZLiveBlock = value; }
        }

        public String ZZLOGON_ID
        {
            get { return _ZZLOGON_ID; }
            set { _ZZLOGON_ID = value; }
        }

        public String ZZEventOpts
        {
            get { return _ZZEventOpts; }
            set { _ZZEventOpts = value; }
        }

        /// <summary>
        /// Loaded from status data in OnInit and written back to it in Render.
        /// </summary>
        public String ZZVIEW_STATUS_CODE
        {
            get { return _ZZVIEW_STATUS_CODE; }
            set { _ZZVIEW_STATUS_CODE = value; }
        }

        public String ZZVIEW_STAGEU_CODE
        {
            get { return _ZZVIEW_STAGEU_CODE; }
            set { _ZZVIEW_STAGEU_CODE = value; }
        }

        public String ZZEventStatus
        {
            get { return _ZZEventStatus; }
            set { _ZZEventStatus = value; }
        }

        public String ZZEventStage
        {
            get { return _ZZEventStage; }
            set { _ZZEventStage = value; }
        }

        public String ZZEventArgs
        {
            get { return _ZZEventArgs; }
            set { _ZZEventArgs = value; }
        }

        public String LOGON_LANG
        {
            get { return _LOGON_LANG; }
            set { _LOGON_LANG = value; }
        }

        public String ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        /// <summary>
        /// Independent of the entity's DATA_STATUS_CODE, which is the value the toolbars use.
        /// </summary>
        public String DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }



        #endregion
    }
}
