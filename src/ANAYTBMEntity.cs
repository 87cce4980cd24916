/*
 * Holds one record as fourteen properties. Each property is a plain get/set over a private backing
 * field and carries an AttributeMapping that names the table ANAYTBM and its own column. No
 * property checks, trims or converts the value it is given.
 */
#region Using Directives
using System;
using Dot.StreamObject;
#endregion
namespace Ixlelin.Entity{
/// <summary>
/// One row of table ANAYTBM (key ANAY_CLASS + ANAY_CODE). Each mapped property matches the column
/// given in its attribute.
/// </summary>
public class ANAYTBMEntity : EntityObject {
  /// <summary>
  /// String fields start as empty strings, not null, so a new instance reads back "" for every text
  /// column until it is set. The setters still accept null.
  /// </summary>
  private string _ANAY_CLASS = "";
  /// <summary>
  /// Only the attribute's TableName and ColumnName tie this property to a column, and every
  /// attribute in the class repeats the same TableName. A new property needs both the field and a
  /// matching attribute.
  /// </summary>
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ANAY_CLASS")]
  public string ANAY_CLASS{
    get { return _ANAY_CLASS; }
    set { _ANAY_CLASS = value; }
  }

  private string _ANAY_CODE = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ANAY_CODE")]
  public string ANAY_CODE{
    get { return _ANAY_CODE; }
    set { _ANAY_CODE = value; }
  }

  private string _ANAY_NAME01 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ANAY_NAME01")]
  public string ANAY_NAME01{
    get { return _ANAY_NAME01; }
    set { _ANAY_NAME01 = value; }
  }

  /// <summary>
  /// Both date fields start at DateTime.MinValue, because DateTime is a value type and cannot be
  /// null. An unset date therefore reads back as that minimum value.
  /// </summary>
  private DateTime _ZADD_DATE = DateTime.MinValue;
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZADD_DATE")]
  public DateTime ZADD_DATE{
    get { return _ZADD_DATE; }
    set { _ZADD_DATE = value; }
  }

  private string _ZADD_USER = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZADD_USER")]
  public string ZADD_USER{
    get { return _ZADD_USER; }
    set { _ZADD_USER = value; }
  }

  private DateTime _ZCHG_DATE = DateTime.MinValue;
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZCHG_DATE")]
  public DateTime ZCHG_DATE{
    get { return _ZCHG_DATE; }
    set { _ZCHG_DATE = value; }
  }

  private string _ZCHG_USER = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZCHG_USER")]
  public string ZCHG_USER{
    get { return _ZCHG_USER; }
    set { _ZCHG_USER = value; }
  }

  /// <summary>
  /// The six ZSECURITY_CODE properties differ only in their number, and each defaults to an empty
  /// string.
  /// </summary>
  private string _ZSECURITY_CODE1 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_CODE1")]
  public string ZSECURITY_CODE1{
    get { return _ZSECURITY_CODE1; }
    set { _ZSECURITY_CODE1 = value; }
  }

  private string _ZSECURITY_CODE2 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_CODE2")]
  public string ZSECURITY_CODE2{
    get { return _ZSECURITY_CODE2; }
    set { _ZSECURITY_CODE2 = value; }
  }

  private string _ZSECURITY_CODE3 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_CODE3")]
  public string ZSECURITY_CODE3{
    get { return _ZSECURITY_CODE3; }
    set { _ZSECURITY_CODE3 = value; }
  }

  private string _ZSECURITY_CODE4 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_CODE4")]
  public string ZSECURITY_CODE4{
    get { return _ZSECURITY_CODE4; }
    set { _ZSECURITY_CODE4 = value; }
  }

  private string _ZSECURITY_CODE5 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_CODE5")]
  public string ZSECURITY_CODE5{
    get { return _ZSECURITY_CODE5; }
    set { _ZSECURITY_CODE5 = value; }
  }

  private string _ZSECURITY_CODE6 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_CODE6")]
  public string ZSECURITY_CODE6{
    get { return _ZSECURITY_CODE6; }
    set { _ZSECURITY_CODE6 = value; }
  }

  /// <summary>
  /// This is the only integer column, and it starts at 0.
  /// </summary>
  private int _ZSECURITY_RIGHT = 0;
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "ZSECURITY_RIGHT")]
  public int ZSECURITY_RIGHT{
    get { return _ZSECURITY_RIGHT; }
    set { _ZSECURITY_RIGHT = value; }
  }
}
}
