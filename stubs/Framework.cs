// Stand-in for the maker's framework (Ixlelin.Framework): sessions, rights, settings, captions,
// defaults, options, dependencies, custom fields, buttons and stored queries, each read from a
// table of stubs/framework.sql.
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
#endregion
namespace Ixlelin.Framework {

/// <summary>
/// Base of the lookups: the context they read through, and their rows as VContexts.
/// </summary>
public class ZZLookups {
  public StreamContext Trans;
  public string ZZLiveBlock = "";
  public string ZZLOGON_ID = "";
  public string UID_CODE = "";
  protected List<VContexts> Rows(string cSQL, params object[] oValues) {
    List<VContexts> lRows = new List<VContexts>();
    foreach (DataRow oRow in Trans.Query(new SQLText(cSQL, oValues)).Rows) {
      VContexts oValuesRow = new VContexts();
      foreach (DataColumn oColumn in oRow.Table.Columns) {
        oValuesRow[oColumn.ColumnName] = Convert.ToString(oRow[oColumn]);
      }
      lRows.Add(oValuesRow);
    }
    return lRows;
  }
  protected VContexts Row(string cSQL, params object[] oValues) {
    return Rows(cSQL, oValues).FirstOrDefault() ?? new VContexts();
  }
}

/// <summary>
/// The live sessions: [block] gives LOGON_ID and LOGON_LANG.
/// </summary>
public class XLiveManagement : ZZLookups {
  private static XLiveManagement _Instance = new XLiveManagement();
  public string DbName = "";
  public static XLiveManagement getInstance() {
    return _Instance;
  }
  public VContexts this[string cZZLiveBlock] {
    get {
      Trans = new StreamContext(DbName);
      return Row("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cZZLiveBlock);
    }
  }
}

public class ZZDocsPermission : ZZLookups {
  public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE) {
    return Rows("SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
      cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
  }
}

/// <summary>
/// The user's data rights on TABLE_NAME: SECURITY_CODE1..6 and SECURITY_RIGHT in ACCESS_AUTH. The
/// conditions keep the rows whose ZSECURITY_CODE1..6 match the user's non-empty codes.
/// </summary>
public class ZZDataPermission : ZZLookups {
  public string TABLE_NAME = "";
  public VContexts ACCESS_AUTH = new VContexts();
  public void DataAccessRight() {
    ACCESS_AUTH = Row("SELECT * FROM ZZDATA_RIGHT WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, TABLE_NAME);
  }
  public void AccessCondition(Condition objCondition) {
    for (int i = 1; i <= 6; i++) {
      if (ACCESS_AUTH["SECURITY_CODE" + i] != "") {
        objCondition.Equals(TABLE_NAME + ".ZSECURITY_CODE" + i, ACCESS_AUTH["SECURITY_CODE" + i]);
      }
    }
  }
  public void UpdateCondition(Condition objCondition) {
    AccessCondition(objCondition);
  }
  public void DeleteCondition(Condition objCondition) {
    AccessCondition(objCondition);
  }
}

public class ZZSetting : ZZLookups {
  public bool getBoolean(string cSETTING_CODE, string cDefault) {
    VContexts oRow = Row("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cSETTING_CODE);
    return (oRow.ContainsKey("SETTING_VALUE") ? oRow["SETTING_VALUE"] : cDefault) == "YES";
  }
}

/// <summary>
/// The screen's captions; Caption gives the label itself when there is none.
/// </summary>
public class ZZCaptions : ZZLookups {
  public string DbName = "";
  private List<VContexts> _Captions = new List<VContexts>();
  public void LoadCaption() {
    Trans = new StreamContext(DbName);
    _Captions = Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION");
  }
  public string Caption(string cUID_CODE, string cLABEL_ID) {
    VContexts oCaption = _Captions.FirstOrDefault(c => c["UID_CODE"] == cUID_CODE && c["LABEL_ID"] == cLABEL_ID);
    return oCaption == null ? cLABEL_ID : oCaption["CAPTION"];
  }
}

public class ZZDefault : ZZLookups {
  public string getDefault(string cCOLUMN_NAME, string cValue) {
    VContexts oRow = Row("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", UID_CODE, cCOLUMN_NAME);
    return oRow.ContainsKey("DEFAULT_VALUE") ? oRow["DEFAULT_VALUE"] : cValue;
  }
}

public class XOption : ZZLookups {
  public string OPT_CODE = "";
  public List<KeyValuePair<string, string>> Option = new List<KeyValuePair<string, string>>();
  public void Process() {
    Option = Rows("SELECT OPT_VALUE, OPT_NAME FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE)
      .Select(r => new KeyValuePair<string, string>(r["OPT_VALUE"], r["OPT_NAME"])).ToList();
  }
}

/// <summary>
/// Dependencies: each row names a field and the field it depends on.
/// </summary>
public class XDepend : ZZLookups {
  public List<VContexts> Depends = new List<VContexts>();
  public void Process() {
    Depends = Rows("SELECT FIELD_NAME, DEPEND_ON FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
  }
}

public class ZZCDF : ZZLookups {
  public List<VContexts> ZZCDFS = new List<VContexts>();
  public void Process() {
    ZZCDFS = Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
  }
}

/// <summary>
/// The buttons of each ';'-code of BTNS_CODE, of class BTN_CLASS_CODE, whose data status is
/// empty or the entity's.
/// </summary>
public class ZZBTNS : ZZLookups {
  public string BTNS_CODE = "";
  public string BTN_CLASS_CODE = "";
  public string DATA_STATUS_CODE = "";
  public string VIEW_STAGEU_CODE = "";
  public List<VContexts> BTNS = new List<VContexts>();
  public virtual void Process() {
    BTNS = BTNS_CODE.Split(';').Where(c => c != "").SelectMany(c => Rows(
      "SELECT * FROM ZZBTNS WHERE BTNS_CODE = @p0 AND BTN_CLASS_CODE = @p1 AND DATA_STATUS_CODE IN ('', @p2) ORDER BY ORDINAL",
      c, BTN_CLASS_CODE, DATA_STATUS_CODE)).ToList();
  }
}

public class ZZHDKeyLib : ZZLookups {
}

public class ZZCOLUMN : ZZLookups {
  public bool PK_COLUMN_BIT = false;
  public void getDefault(string cTABLE_NAME, string cCOLUMN_NAME) {
    bool bKey;
    PK_COLUMN_BIT = Trans.Columns(cTABLE_NAME).TryGetValue(cCOLUMN_NAME, out bKey) && bKey;
  }
}

/// <summary>
/// Loads the stored query USQL_CODE into oZZQLite. With ZZLiveBlock, the user's data rights on
/// the query's table restrict its rows.
/// </summary>
public class ZZSQLStatement : ZZLookups {
  public int Restrict = 0;
  public ZZQLite oZZQLite;
  public void Process(string cUSQL_CODE) {
    VContexts oQuery = Row("SELECT SQL_TEXT, ORDER_BY FROM ZZSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
    if (!oQuery.ContainsKey("SQL_TEXT")) throw new LogisticException(cUSQL_CODE, "NotQuery", "");
    oZZQLite = new ZZQLite(Trans, oQuery["SQL_TEXT"], oQuery["ORDER_BY"]);
    oZZQLite.Restrict = Restrict;
    if (ZZLiveBlock != "" && oZZQLite.AttributeMappings.Count > 0) {
      XLiveManagement oLive = XLiveManagement.getInstance();
      oLive.DbName = Trans.DbName;
      ZZDataPermission oDataPermission = new ZZDataPermission();
      oDataPermission.Trans = Trans;
      oDataPermission.ZZLOGON_ID = oLive[ZZLiveBlock].getValue("LOGON_ID");
      oDataPermission.TABLE_NAME = oZZQLite.AttributeMappings[0].TableName;
      oDataPermission.DataAccessRight();
      oDataPermission.AccessCondition(oZZQLite.Where);
    }
  }
}

/// <summary>
/// A stored query: its result columns, its where clauses and the statement that Make builds.
/// </summary>
public class ZZQLite {
  private StreamContext _Trans;
  private string _SQL = "";
  private string _OrderBy = "";
  public int Restrict = 0;
  public Condition Where = new Condition();
  public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
  public SQLText SQLStatement;

  public ZZQLite(StreamContext oTrans, string cSQL, string cOrderBy) {
    _Trans = oTrans;
    _SQL = cSQL;
    _OrderBy = cOrderBy;
    foreach (DataColumn oColumn in oTrans.Query(new SQLText("SELECT * FROM (" + cSQL + ") LIMIT 0"), true).Columns) {
      AttributeMapping oMapping = new AttributeMapping();
      oMapping.Name = oColumn.ColumnName;
      oMapping.TableName = (string)oColumn.ExtendedProperties["BaseTableName"];
      oMapping.ColumnName = (string)oColumn.ExtendedProperties["BaseColumnName"];
      AttributeMappings.Add(oMapping);
    }
  }

  /// <summary>
  /// Key "": cColumn contains cValue. Key ZZLOOKUP_ANY_COLUMN: any column of the ';'-list does.
  /// </summary>
  public void AddXWhereClause(string cKey, string cColumn, string cValue) {
    if (cColumn == "" || cValue == "") return;
    if (cKey == "ZZLOOKUP_ANY_COLUMN") {
      Condition oAny = Where.NewCondition();
      foreach (string cAny in cColumn.Split(';')) {
        oAny.NewCondition().Expression(cAny, cValue);
      }
    } else {
      Where.Expression(cColumn, cValue);
    }
  }

  /// <summary>
  /// A field is a column of a table of the query, bare or as TABLE.COLUMN.
  /// </summary>
  private string Field(string cField) {
    foreach (string cTable in AttributeMappings.Select(m => m.TableName).Where(t => t != "").Distinct()) {
      foreach (string cColumn in _Trans.Columns(cTable).Keys) {
        if (string.Equals(cField, cColumn, StringComparison.OrdinalIgnoreCase)
            || string.Equals(cField, cTable + "." + cColumn, StringComparison.OrdinalIgnoreCase)) {
          return cTable + "." + cColumn;
        }
      }
    }
    throw new LogisticException(cField, "NotColumn", "");
  }

  public void Make() {
    SQLStatement = new SQLText("");
    string cWhere = Where.ToSQL(SQLStatement, Field);
    SQLStatement.Text = _SQL;
    if (cWhere != "") {
      SQLStatement.Text += (Regex.IsMatch(_SQL, @"\bWHERE\b", RegexOptions.IgnoreCase) ? " AND " : " WHERE ") + cWhere;
    }
    if (_OrderBy != "") SQLStatement.Text += " ORDER BY " + _OrderBy;
    if (Restrict > 0) SQLStatement.Text += " LIMIT " + Restrict;
  }
}
}
