// Stand-in for the maker's framework (Dot.StreamObject): entities, criteria and rows on SQLite
// through Mono.Data.Sqlite. Only the members that the screen calls; values are always parameters.
#region Using Directives
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Mono.Data.Sqlite;
#endregion
namespace Dot.StreamObject {

/// <summary>
/// A mapped column: on an entity's property, or a result column of a stored query.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class AttributeMapping : Attribute {
  private string _TableName = "";
  private string _ColumnName = "";
  private string _Name = "";
  public string TableName {
    get { return _TableName; }
    set { _TableName = value; }
  }
  public string ColumnName {
    get { return _ColumnName; }
    set { _ColumnName = value; }
  }
  public string Name {
    get { return _Name; }
    set { _Name = value; }
  }
}

public class EntityObject {
  private bool _Verified = false;
  public bool Verified {
    get { return _Verified; }
    set { _Verified = value; }
  }
}

public class LogisticException : Exception {
  private string _Name = "";
  private string _Logistic = "";
  private string _Refx = "";
  public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + ": " + cLogistic) {
    _Name = cName;
    _Logistic = cLogistic;
    _Refx = cRefx;
  }
  public string Name {
    get { return _Name; }
  }
  public string Logistic {
    get { return _Logistic; }
  }
  public string Refx {
    get { return _Refx; }
  }
}

/// <summary>
/// SQL text with its parameters (@p0, @p1, ...).
/// </summary>
public class SQLText {
  public string Text = "";
  public List<object> Parameters = new List<object>();
  public SQLText(string cText, params object[] oValues) {
    Text = cText;
    Parameters.AddRange(oValues);
  }
  public string Add(object oValue) {
    Parameters.Add(oValue);
    return "@p" + (Parameters.Count - 1);
  }
}

/// <summary>
/// Terms are ANDed; the children (NewCondition) are alternatives, ORed, that a row must also meet.
/// </summary>
public class Condition {
  private List<string[]> _Terms = new List<string[]>();
  private List<Condition> _Children = new List<Condition>();

  public void Equals(string cField, string cValue) { Term(cField, "=", cValue); }
  public void GreaterThan(string cField, string cValue) { Term(cField, ">", cValue); }
  public void LessThan(string cField, string cValue) { Term(cField, "<", cValue); }
  public void Expression(string cField, string cText) { Term(cField, "LIKE", "%" + cText + "%"); }
  public Condition NewCondition() {
    Condition oCondition = new Condition();
    _Children.Add(oCondition);
    return oCondition;
  }
  private void Term(string cField, string cOperator, string cValue) {
    if (cField != "") _Terms.Add(new string[] { cField, cOperator, cValue });
  }

  /// <summary>
  /// The SQL of this condition, "" when it has no terms; fColumn turns a field into its column.
  /// </summary>
  public string ToSQL(SQLText oSQL, Func<string, string> fColumn) {
    List<string> lParts = _Terms.Select(t => fColumn(t[0]) + " " + t[1] + " " + oSQL.Add(t[2])).ToList();
    List<string> lChildren = _Children.Select(c => c.ToSQL(oSQL, fColumn)).Where(s => s != "").ToList();
    if (lChildren.Count > 0) lParts.Add("(" + string.Join(" OR ", lChildren) + ")");
    return lParts.Count == 0 ? "" : "(" + string.Join(" AND ", lParts) + ")";
  }
}

public class CriteriaRetrieve {
  private Type _EntityType;
  private int _Top = 0;
  private Condition _Condition = new Condition();
  private List<string> _OrderBy = new List<string>();
  public CriteriaRetrieve(Type oEntityType) {
    _EntityType = oEntityType;
  }
  public Type EntityType {
    get { return _EntityType; }
  }
  public int Top {
    get { return _Top; }
    set { _Top = value; }
  }
  public Condition Where {
    get { return _Condition; }
  }
  public List<string> Orders {
    get { return _OrderBy; }
  }
  public Condition NewCondition() {
    return _Condition.NewCondition();
  }
  public void OrderBy(string cField, bool bAsc) {
    _OrderBy.Add(cField + (bAsc ? " ASC" : " DESC"));
  }
}

/// <summary>
/// One connection to the SQLite file. Writeable opens a transaction, which Commit ends and Close
/// drops when it was not committed. Without one, each statement opens and closes its own
/// connection.
/// </summary>
public class StreamContext {
  private string _DbName = "";
  private SqliteConnection _Connection;
  private SqliteTransaction _Transaction;

  public StreamContext(string cDbName) {
    _DbName = cDbName;
  }
  public string DbName {
    get { return _DbName; }
  }
  public bool Writeable {
    get { return _Transaction != null; }
    set {
      if (value && _Transaction == null) {
        _Connection = Connect();
        _Transaction = _Connection.BeginTransaction();
      }
    }
  }
  public void Commit() {
    if (_Transaction != null) _Transaction.Commit();
    Close();
  }
  public void RollBack() {
    if (_Transaction != null) _Transaction.Rollback();
    Close();
  }
  public void Close() {
    if (_Transaction != null) _Transaction.Dispose();
    if (_Connection != null) _Connection.Close();
    _Transaction = null;
    _Connection = null;
  }

  private SqliteConnection Connect() {
    SqliteConnection oConnection = new SqliteConnection("Data Source=" + _DbName + ";Default Timeout=30");
    oConnection.Open();
    return oConnection;
  }
  private T Run<T>(SQLText oSQL, Func<SqliteCommand, T> fRun) {
    SqliteConnection oConnection = _Connection ?? Connect();
    try {
      using (SqliteCommand oCommand = oConnection.CreateCommand()) {
        oCommand.CommandText = oSQL.Text;
        oCommand.Transaction = _Transaction;
        for (int i = 0; i < oSQL.Parameters.Count; i++) {
          oCommand.Parameters.AddWithValue("@p" + i, oSQL.Parameters[i]);
        }
        return fRun(oCommand);
      }
    } finally {
      if (oConnection != _Connection) oConnection.Close();
    }
  }
  /// <summary>
  /// The rows of a statement; with bSchema each column carries its BaseTableName and BaseColumnName.
  /// </summary>
  public DataTable Query(SQLText oSQL, bool bSchema = false) {
    return Run(oSQL, c => {
      DataTable oTable = new DataTable();
      using (SqliteDataReader oReader = c.ExecuteReader()) {
        DataTable oSchema = bSchema ? oReader.GetSchemaTable() : null;
        for (int i = 0; i < oReader.FieldCount; i++) {
          DataColumn oColumn = oTable.Columns.Add(oReader.GetName(i), typeof(object));
          if (bSchema) {
            oColumn.ExtendedProperties["BaseTableName"] = Convert.ToString(oSchema.Rows[i]["BaseTableName"]);
            oColumn.ExtendedProperties["BaseColumnName"] = Convert.ToString(oSchema.Rows[i]["BaseColumnName"]);
          }
        }
        while (oReader.Read()) {
          object[] oValues = new object[oReader.FieldCount];
          oReader.GetValues(oValues);
          oTable.Rows.Add(oValues);
        }
      }
      return oTable;
    });
  }
  public int Execute(SQLText oSQL) {
    return Run(oSQL, c => c.ExecuteNonQuery());
  }

  /// <summary>
  /// The table's columns with their primary-key flag, from PRAGMA table_info.
  /// </summary>
  public Dictionary<string, bool> Columns(string cTable) {
    Dictionary<string, bool> dColumns = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
    foreach (DataRow oRow in Query(new SQLText("SELECT name, pk FROM pragma_table_info(@p0)", cTable)).Rows) {
      dColumns[(string)oRow["name"]] = Convert.ToInt32(oRow["pk"]) > 0;
    }
    return dColumns;
  }

  private static List<PropertyInfo> Mapped(Type oType) {
    return oType.GetProperties().Where(p => p.GetCustomAttribute<AttributeMapping>() != null).ToList();
  }
  private static string Table(Type oType) {
    return Mapped(oType)[0].GetCustomAttribute<AttributeMapping>().TableName;
  }
  private static string Column(PropertyInfo oProperty) {
    return oProperty.GetCustomAttribute<AttributeMapping>().ColumnName;
  }
  /// <summary>
  /// A field is a mapped column, bare or as TABLE.COLUMN; any other name is refused.
  /// </summary>
  private static string Field(Type oType, string cField) {
    foreach (PropertyInfo oProperty in Mapped(oType)) {
      AttributeMapping oMapping = oProperty.GetCustomAttribute<AttributeMapping>();
      if (string.Equals(cField, oMapping.ColumnName, StringComparison.OrdinalIgnoreCase)
          || string.Equals(cField, oMapping.TableName + "." + oMapping.ColumnName, StringComparison.OrdinalIgnoreCase)) {
        return "\"" + oMapping.ColumnName + "\"";
      }
    }
    throw new LogisticException(cField, "NotColumn", oType.Name);
  }
  private static object ToDb(object oValue) {
    if (oValue is DateTime) {
      DateTime dValue = (DateTime)oValue;
      return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }
    return oValue;
  }
  private static void Fill(EntityObject oEntity, DataRow oRow) {
    foreach (PropertyInfo oProperty in Mapped(oEntity.GetType())) {
      object oValue = oRow[Column(oProperty)];
      if (oProperty.PropertyType == typeof(DateTime)) {
        DateTime dValue;
        oProperty.SetValue(oEntity, DateTime.TryParse(Convert.ToString(oValue), CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue);
      } else if (oProperty.PropertyType == typeof(int)) {
        oProperty.SetValue(oEntity, oValue == DBNull.Value ? 0 : Convert.ToInt32(oValue));
      } else {
        oProperty.SetValue(oEntity, Convert.ToString(oValue));
      }
    }
    oEntity.Verified = true;
  }
  private string KeyWhere(EntityObject oEntity, SQLText oSQL) {
    Dictionary<string, bool> dColumns = Columns(Table(oEntity.GetType()));
    return string.Join(" AND ", Mapped(oEntity.GetType()).Where(p => dColumns[Column(p)])
      .Select(p => "\"" + Column(p) + "\" = " + oSQL.Add(ToDb(p.GetValue(oEntity)))));
  }

  /// <summary>
  /// Reads the row with the entity's key into it; Verified tells whether there was one.
  /// </summary>
  public void RetrieveEntity(EntityObject oEntity) {
    SQLText oSQL = new SQLText("");
    oSQL.Text = "SELECT * FROM " + Table(oEntity.GetType()) + " WHERE " + KeyWhere(oEntity, oSQL);
    DataTable oTable = Query(oSQL);
    if (oTable.Rows.Count > 0) Fill(oEntity, oTable.Rows[0]);
  }
  public EntityObject RetrieveEntity(CriteriaRetrieve oCriteria) {
    oCriteria.Top = 1;
    System.Collections.IList lEntitys = Retrieve(oCriteria);
    return lEntitys.Count > 0 ? (EntityObject)lEntitys[0] : null;
  }
  public List<T> RetrieveEntitys<T>(CriteriaRetrieve oCriteria) where T : EntityObject {
    return Retrieve(oCriteria).Cast<T>().ToList();
  }
  private System.Collections.IList Retrieve(CriteriaRetrieve oCriteria) {
    Type oType = oCriteria.EntityType;
    SQLText oSQL = new SQLText("");
    string cWhere = oCriteria.Where.ToSQL(oSQL, f => Field(oType, f));
    oSQL.Text = "SELECT * FROM " + Table(oType) + (cWhere == "" ? "" : " WHERE " + cWhere);
    if (oCriteria.Orders.Count > 0) {
      oSQL.Text += " ORDER BY " + string.Join(", ", oCriteria.Orders.Select(o => Field(oType, o.Split(' ')[0]) + " " + o.Split(' ')[1]));
    }
    if (oCriteria.Top > 0) oSQL.Text += " LIMIT " + oCriteria.Top;
    System.Collections.IList lEntitys = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(oType));
    foreach (DataRow oRow in Query(oSQL).Rows) {
      EntityObject oEntity = (EntityObject)Activator.CreateInstance(oType);
      Fill(oEntity, oRow);
      lEntitys.Add(oEntity);
    }
    return lEntitys;
  }

  /// <summary>
  /// Updates a Verified entity by its key, else inserts it.
  /// </summary>
  public void SaveChanges(EntityObject oEntity) {
    List<PropertyInfo> lProperties = Mapped(oEntity.GetType());
    SQLText oSQL = new SQLText("");
    if (oEntity.Verified) {
      string cSet = string.Join(", ", lProperties.Select(p => "\"" + Column(p) + "\" = " + oSQL.Add(ToDb(p.GetValue(oEntity)))));
      oSQL.Text = "UPDATE " + Table(oEntity.GetType()) + " SET " + cSet + " WHERE " + KeyWhere(oEntity, oSQL);
    } else {
      oSQL.Text = "INSERT INTO " + Table(oEntity.GetType()) + " (" + string.Join(", ", lProperties.Select(p => "\"" + Column(p) + "\""))
        + ") VALUES (" + string.Join(", ", lProperties.Select(p => oSQL.Add(ToDb(p.GetValue(oEntity))))) + ")";
    }
    Execute(oSQL);
    oEntity.Verified = true;
  }
  public void DeleteEntity(EntityObject oEntity) {
    SQLText oSQL = new SQLText("");
    oSQL.Text = "DELETE FROM " + Table(oEntity.GetType()) + " WHERE " + KeyWhere(oEntity, oSQL);
    Execute(oSQL);
  }
}

/// <summary>
/// The rows of a statement, read at Open, at most Top of them (0 = all).
/// </summary>
public class QueryRows {
  private StreamContext _Trans;
  private DataTable _Table;
  private int _Row = 0;
  public SQLText CommandText;
  public int Top = 0;
  public QueryRows(StreamContext oTrans) {
    _Trans = oTrans;
  }
  public void Open() {
    _Table = _Trans.Query(CommandText);
    _Row = 0;
  }
  public bool EOF {
    get { return _Row >= _Table.Rows.Count || (Top > 0 && _Row >= Top); }
  }
  public object this[int i] {
    get { return _Table.Rows[_Row][i]; }
  }
  public void MoveNext() {
    _Row++;
  }
  public void Close() {
    _Table = null;
  }
}

/// <summary>
/// A grid of rows: XDeclare* declares the columns, AddNew, the indexer, PK_DATA and Update add a row.
/// </summary>
public class Wxf {
  private DataTable _Table = new DataTable();
  private DataRow _Row;
  public DataTable Table {
    get { return _Table; }
  }
  public void XDeclareStart() {
    _Table = new DataTable();
  }
  public void XDeclare(AttributeMapping oMapping) {
    _Table.Columns.Add(oMapping.Name, typeof(object));
  }
  public void XDeclareFinal() {
    _Table.Columns.Add("PK_DATA", typeof(string));
  }
  public void AddNew() {
    _Row = _Table.NewRow();
  }
  public object this[string cName] {
    get { return _Row[cName]; }
    set { _Row[cName] = value; }
  }
  public string PK_DATA {
    get { return (string)_Row["PK_DATA"]; }
    set { _Row["PK_DATA"] = value; }
  }
  public void Update() {
    _Table.Rows.Add(_Row);
  }
}
}
