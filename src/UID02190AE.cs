/*
 * Holds one row of table ANAYTBM: each property carrying an AttributeMapping attribute is tied to
 * a column of that table, with strings starting empty and USECURITY_RIGHT starting at 50. The
 * remaining members are not mapped and carry state between the page action and its model:
 * Exceptions collects errors, DATA_STATUS_CODE starts as "Unproven", and PK_DATA derives a key
 * from ANAY_CLASS and ANAY_CODE. The action passes this object into the model's Retrieves, Update,
 * AddNew, Delete, Default and UserDefine calls and reads the returned object's status and
 * exceptions to decide whether to commit and show it.
 */
#region Using Directives
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;
#endregion
namespace Ixlelin.UserPanel{
public class UID02190AE : EntityObject {
  private string _ANAY_CLASS = "";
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
  /// Created non-null with each entity, so callers can read Count directly; the action commits only
  /// when Count is 0 and always copies the list to the view.
  /// </summary>
  public List<LogisticException> Exceptions= new List<LogisticException>();
  private string _DATA_ATVT_CODE = "";
  /// <summary>
  /// OnRetrieve shows a retrieved entity only when this value is "Verified", so a fresh entity that
  /// keeps "Unproven" is never put on the view by a retrieve.
  /// </summary>
  private string _DATA_STATUS_CODE = "Unproven";
  private string _ATVT_CODE = "";
  private string _P_DATA = "";
  /// <summary>
  /// Each entity gets its own Wxf instance, so the property is not null until a caller sets it.
  /// </summary>
  private Wxf _Wxf = new Wxf();
  public string DATA_STATUS_CODE {
    get { return _DATA_STATUS_CODE; }
    set { _DATA_STATUS_CODE = value; }
  }
  public string DATA_ATVT_CODE {
    get { return _DATA_ATVT_CODE; }
    set { _DATA_ATVT_CODE = value; }
  }
  public string ATVT_CODE {
    get { return _ATVT_CODE; }
    set { _ATVT_CODE = value; }
  }
  public string P_DATA {
    get { return _P_DATA; }
    set { _P_DATA = value; }
  }
  public Wxf Wxf {
    get { return _Wxf; }
    set { _Wxf = value; }
  }
  /// <summary>
  /// Builds a key in two parts joined by "|": ZZGeneral.Base64Encoder is applied to "ANAY_CLASS="
  /// plus the class and to "ANAY_CODE=" plus the code. With class "A" and code "B", the inputs are
  /// "ANAY_CLASS=A" and "ANAY_CODE=B". This matches the layout that the PICKUP branch of the action
  /// splits, using '|', '=' and Base64 decoding.
  /// </summary>
  public string PK_DATA{
    get {
      string cOptions = ZZGeneral.Base64Encoder("ANAY_CLASS=" + ANAY_CLASS);
      cOptions += "|" + ZZGeneral.Base64Encoder("ANAY_CODE=" + ANAY_CODE);
      return cOptions;
    }
  }

  private string _USECURITY_CODE1 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_CODE1")]
  public string USECURITY_CODE1{
    get { return _USECURITY_CODE1; }
    set { _USECURITY_CODE1 = value; }
  }

  private string _USECURITY_CODE2 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_CODE2")]
  public string USECURITY_CODE2{
    get { return _USECURITY_CODE2; }
    set { _USECURITY_CODE2 = value; }
  }

  private string _USECURITY_CODE3 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_CODE3")]
  public string USECURITY_CODE3{
    get { return _USECURITY_CODE3; }
    set { _USECURITY_CODE3 = value; }
  }

  private string _USECURITY_CODE4 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_CODE4")]
  public string USECURITY_CODE4{
    get { return _USECURITY_CODE4; }
    set { _USECURITY_CODE4 = value; }
  }

  private string _USECURITY_CODE5 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_CODE5")]
  public string USECURITY_CODE5{
    get { return _USECURITY_CODE5; }
    set { _USECURITY_CODE5 = value; }
  }

  private string _USECURITY_CODE6 = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_CODE6")]
  public string USECURITY_CODE6{
    get { return _USECURITY_CODE6; }
    set { _USECURITY_CODE6 = value; }
  }

  /// <summary>
  /// Unlike the string columns, this mapped column starts at 50 rather than at its type's default.
  /// </summary>
  private int _USECURITY_RIGHT = 50;
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "USECURITY_RIGHT")]
  public int USECURITY_RIGHT{
    get { return _USECURITY_RIGHT; }
    set { _USECURITY_RIGHT = value; }
  }

  private string _UZADD_DATE = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "UZADD_DATE")]
  public string UZADD_DATE{
    get { return _UZADD_DATE; }
    set { _UZADD_DATE = value; }
  }

  private string _UZADD_USER = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "UZADD_USER")]
  public string UZADD_USER{
    get { return _UZADD_USER; }
    set { _UZADD_USER = value; }
  }

  private string _UZCHG_DATE = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "UZCHG_DATE")]
  public string UZCHG_DATE{
    get { return _UZCHG_DATE; }
    set { _UZCHG_DATE = value; }
  }

  private string _UZCHG_USER = "";
  [AttributeMapping(TableName = "ANAYTBM", ColumnName = "UZCHG_USER")]
  public string UZCHG_USER{
    get { return _UZCHG_USER; }
    set { _UZCHG_USER = value; }
  }

   /// <summary>
   /// Does nothing; every default comes from the field initializers above.
   /// </summary>
   public UID02190AE() {
   }
}
}
