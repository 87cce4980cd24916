/*
 * Tests the model's jobs directly, each on its own fresh Database. A test joins the model through
 * oDb.Model with a logon id, calls a job, and checks the returned entity's fields, its
 * DATA_STATUS_CODE and the Logistic codes of its Exceptions. The model works in a writeable
 * transaction, so a change is visible to oDb.Scalar, which opens its own connection, only after
 * Trans.Commit. A second oDb.Model call closes the model before it.
 */
#region Using Directives
using System.Linq;
using System.Data;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;
#endregion
namespace Ixlelin.Tests {
/// <summary>
/// The model's jobs on a fresh database. ADMIN holds every right and sees the HQ rows A, B, C;
/// CLERK holds ACCESS only and sees the BR row D.
/// </summary>
public class UID02190AMTests {
  /// <summary>
  /// The UDEF_CODE picks the retrieve: FIRST, NEXT, PREV, LAST, PICKUP or LOOKUP; only LOOKUP
  /// carries lookup data.
  /// </summary>
  private static UID02190AE Retrieve(UID02190AM oModel, string cCode, UID02190AE oEntity, string cLOOKUP_COLUMN_NAME = "", string cLOOKUP_DATA = "") {
    XEventArgs oArgs = new XEventArgs();
    oArgs.UDEF_CODE = cCode;
    if (cCode == "LOOKUP") {
      oArgs.Data["LOOKUP_DATA"] = cLOOKUP_DATA;
      oArgs.Data["LOOKUP_COLUMN_NAME"] = cLOOKUP_COLUMN_NAME;
    }
    return oModel.Retrieves(oArgs, oEntity);
  }
  private static UID02190AE Entity(string cANAY_CLASS, string cANAY_CODE, string cANAY_NAME01 = "") {
    UID02190AE oEntity = new UID02190AE();
    oEntity.ANAY_CLASS = cANAY_CLASS;
    oEntity.ANAY_CODE = cANAY_CODE;
    oEntity.ANAY_NAME01 = cANAY_NAME01;
    return oEntity;
  }
  /// <summary>
  /// The codes are joined in order with commas, so "" means no exceptions and two missing keys read
  /// "DataMiss,DataMiss".
  /// </summary>
  private static string Messages(UID02190AE oEntity) {
    return string.Join(",", oEntity.Exceptions.Select(e => e.Logistic));
  }

  [Fact]
  public void Navigation_MovesByClass_AndStopsAtBothEnds() {
    using (Database oDb = new Database()) {
      UID02190AM oModel = oDb.Model("ADMIN");
      UID02190AE oEntity = Retrieve(oModel, "FIRST", new UID02190AE());
      Assert.Equal("A", oEntity.ANAY_CLASS);
      Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);
      // NEXT and PREV start from the key of the entity passed in, not from where the model was
      // last.
      Assert.Equal("B", Retrieve(oModel, "NEXT", Entity("A", "100")).ANAY_CLASS);
      Assert.Equal("A", Retrieve(oModel, "PREV", Entity("B", "P01")).ANAY_CLASS);
      Assert.Equal("C", Retrieve(oModel, "LAST", new UID02190AE()).ANAY_CLASS);
      // Moving past the last class gives DataEOF and leaves the entity Unproven.
      UID02190AE oEnd = Retrieve(oModel, "NEXT", Entity("C", "NORTH"));
      Assert.Equal("DataEOF", Messages(oEnd));
      Assert.Equal("Unproven", oEnd.DATA_STATUS_CODE);
      Assert.Equal("DataBOF", Messages(Retrieve(oModel, "PREV", Entity("A", "100"))));
    }
  }

  [Fact]
  public void Navigation_OrderByAscNo_Reverses() {
    using (Database oDb = new Database()) {
      // With ZZOrderByAsc set to NO the order flips: FIRST gives C, and NEXT from B goes to A.
      oDb.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
      UID02190AM oModel = oDb.Model("ADMIN");
      Assert.Equal("C", Retrieve(oModel, "FIRST", new UID02190AE()).ANAY_CLASS);
      Assert.Equal("A", Retrieve(oModel, "NEXT", Entity("B", "P01")).ANAY_CLASS);
      Assert.Equal("C", Retrieve(oModel, "PREV", Entity("B", "P01")).ANAY_CLASS);
    }
  }

  [Fact]
  public void First_OnEmptyTable_GivesDataBlank() {
    using (Database oDb = new Database()) {
      oDb.Execute("DELETE FROM ANAYTBM");
      Assert.Equal("DataBlank", Messages(Retrieve(oDb.Model("ADMIN"), "FIRST", new UID02190AE())));
    }
  }

  [Fact]
  public void Lookup_ByOneColumn_AndByAnyColumnOfTheList() {
    using (Database oDb = new Database()) {
      UID02190AM oModel = oDb.Model("ADMIN");
      Assert.Equal("B", Retrieve(oModel, "LOOKUP", new UID02190AE(), "ANAY_CLASS", "B").ANAY_CLASS);
      // A list led by ';' searches every column in it; "north" finds the code NORTH, so the match
      // ignores case.
      UID02190AE oEntity = Retrieve(oModel, "LOOKUP", new UID02190AE(), ";ANAYTBM.ANAY_CLASS;ANAYTBM.ANAY_CODE;ANAYTBM.ANAY_NAME01", "north");
      Assert.Equal("NORTH", oEntity.ANAY_CODE);
      Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);
      Assert.Equal("Unproven", Retrieve(oModel, "LOOKUP", new UID02190AE(), "ANAY_NAME01", "nothing like it").DATA_STATUS_CODE);
      // A column name carrying extra SQL is refused with a LogisticException instead of being run.
      Assert.Throws<Dot.StreamObject.LogisticException>(() => Retrieve(oModel, "LOOKUP", new UID02190AE(), "ANAY_CLASS OR 1", "x"));
    }
  }

  [Fact]
  public void Retrieve_ByClassAndCode_FillsTheEntity() {
    using (Database oDb = new Database()) {
      UID02190AE oEntity = Retrieve(oDb.Model("ADMIN"), "PICKUP", Entity("B", "P01"));
      Assert.Equal("Warehouse project", oEntity.ANAY_NAME01);
      Assert.Equal("2026-01-05 09:00:00", oEntity.UZADD_DATE);
      Assert.Equal("HQ", oEntity.USECURITY_CODE1);
      // The security code HQ and right 90 belong to ADMIN's rows.
      Assert.Equal(90, oEntity.USECURITY_RIGHT);
      Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);
    }
  }

  [Fact]
  public void AddNew_StoresTheRowWithUserAndCodes_AndRefusesADuplicate() {
    using (Database oDb = new Database()) {
      UID02190AM oModel = oDb.Model("ADMIN");
      // The class " E " is stored trimmed, since the check below finds it as 'E'.
      UID02190AE oEntity = oModel.AddNew(Entity(" E ", "E1", "New code"));
      Assert.Empty(oEntity.Exceptions);
      Assert.Equal("Verified", oEntity.DATA_STATUS_CODE);
      oModel.Trans.Commit();
      // The last part, (ZADD_DATE = ''), reads 0, which shows the add date was filled in.
      Assert.Equal("New code|ADMIN|HQ|90|0", oDb.Scalar("SELECT ANAY_NAME01 || '|' || ZADD_USER || '|' || ZSECURITY_CODE1 || '|' || ZSECURITY_RIGHT"
        + " || '|' || (ZADD_DATE = '') FROM ANAYTBM WHERE ANAY_CLASS = 'E' AND ANAY_CODE = 'E1'"));
      // The same class and code again are refused with DataExist.
      Assert.Equal("DataExist", Messages(oDb.Model("ADMIN").AddNew(Entity("E", "E1", "Again"))));
    }
  }

  [Fact]
  public void Update_ChangesTheName_OrTellsWhatIsMissing() {
    using (Database oDb = new Database()) {
      UID02190AM oModel = oDb.Model("ADMIN");
      UID02190AE oEntity = oModel.Update(Entity("A", "100", "Sales and marketing"));
      Assert.Empty(oEntity.Exceptions);
      Assert.Equal("ADMIN", oEntity.UZCHG_USER);
      oModel.Trans.Commit();
      Assert.Equal("Sales and marketing|ADMIN", oDb.Scalar("SELECT ANAY_NAME01 || '|' || ZCHG_USER FROM ANAYTBM WHERE ANAY_CLASS = 'A'"));
      // An empty class and an empty code each give their own DataMiss.
      Assert.Equal("DataMiss,DataMiss", Messages(oDb.Model("ADMIN").Update(Entity("", ""))));
      Assert.Equal("DataNotFd", Messages(oDb.Model("ADMIN").Update(Entity("A", "999"))));
    }
  }

  [Fact]
  public void Delete_RemovesTheRow_OrTellsItIsNotFound() {
    using (Database oDb = new Database()) {
      UID02190AM oModel = oDb.Model("ADMIN");
      Assert.Empty(oModel.Delete(Entity("B", "P01")).Exceptions);
      oModel.Trans.Commit();
      Assert.Equal("0", oDb.Scalar("SELECT COUNT(*) FROM ANAYTBM WHERE ANAY_CLASS = 'B'"));
      Assert.Equal("DataNotFd", Messages(oDb.Model("ADMIN").Delete(Entity("B", "P01"))));
      // Only the code is missing here, so there is a single DataMiss.
      Assert.Equal("DataMiss", Messages(oDb.Model("ADMIN").Delete(Entity("B", ""))));
    }
  }

  [Fact]
  public void Default_TakesTheScreensDefaults_AndKeepsTheOthers() {
    using (Database oDb = new Database()) {
      // ANAY_CLASS loses its default row and ANAY_CODE gets '001'.
      oDb.Execute("DELETE FROM ZZDEFAULT WHERE COLUMN_NAME = 'ANAY_CLASS'; UPDATE ZZDEFAULT SET DEFAULT_VALUE = '001' WHERE COLUMN_NAME = 'ANAY_CODE'");
      UID02190AE oEntity = oDb.Model("ADMIN").Default(Entity("A", "100", "Sales department"));
      // The class keeps "A" because it has no default, the code takes "001", and the name is
      // replaced and ends up empty.
      Assert.Equal("A|001|", oEntity.ANAY_CLASS + "|" + oEntity.ANAY_CODE + "|" + oEntity.ANAY_NAME01);
    }
  }

  [Fact]
  public void Search_FiltersTheListQuery_AndKeysEachRow() {
    using (Database oDb = new Database()) {
      // Adds twelve HQ rows, F1 to F12, all named "Forwarding", so the list is longer than the
      // three seeded HQ rows.
      oDb.Execute("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 12)"
        + " INSERT INTO ANAYTBM (ANAY_CLASS, ANAY_CODE, ANAY_NAME01, ZSECURITY_CODE1) SELECT 'F', 'F' || i, 'Forwarding', 'HQ' FROM n");
      XEventArgs oArgs = new XEventArgs();
      oArgs.Top = 20;
      oArgs.Data["T1"] = "ANAYTBM.ANAY_NAME01";
      // T1 names the column and V1 the text it must contain: "Sales department" has no 'o', so A
      // drops out.
      oArgs.Data["V1"] = "o";
      DataTable oTable = oDb.Model("ADMIN").Search(oArgs, new UID02190AE()).Wxf.Table;
      // Top 20 covers all 14 matches: B, C and the twelve F rows.
      Assert.Equal(new[] { "B", "C" }.Concat(Enumerable.Repeat("F", 12)), oTable.Rows.Cast<DataRow>().Select(r => (string)r["ANAY_CLASS"]));
      // Each row's PK_DATA is made the same way as the entity's own key.
      Assert.Equal(Entity("C", "NORTH").PK_DATA, oTable.Rows[1]["PK_DATA"]);
    }
  }

  [Fact]
  public void Rights_AreCheckedForEachJob() {
    using (Database oDb = new Database()) {
      UID02190AM oClerk = oDb.Model("CLERK");
      Assert.Equal("NotAddnewRight", Messages(oClerk.AddNew(Entity("E", "E1"))));
      Assert.Equal("NotUpdateRight", Messages(oClerk.Update(Entity("D", "BR1"))));
      Assert.Equal("NotDeleteRight", Messages(oClerk.Delete(Entity("D", "BR1"))));
      // NOBODY holds no right at all, so even retrieve and search are refused.
      Assert.Equal("NotAccessRight", Messages(Retrieve(oDb.Model("NOBODY"), "FIRST", new UID02190AE())));
      Assert.Equal("NotAccessRight", Messages(oDb.Model("NOBODY").Search(new XEventArgs(), new UID02190AE())));
    }
  }

  [Fact]
  public void SecurityCodes_HideTheRowsOfOtherCodes() {
    using (Database oDb = new Database()) {
      UID02190AM oClerk = oDb.Model("CLERK");
      Assert.Equal("D", Retrieve(oClerk, "FIRST", new UID02190AE()).ANAY_CLASS);
      // For CLERK, D is both first and last, so PREV gives DataBOF.
      Assert.Equal("DataBOF", Messages(Retrieve(oClerk, "PREV", Entity("D", "BR1"))));
      // The HQ row A is hidden from CLERK, so picking it up leaves the entity Unproven.
      Assert.Equal("Unproven", Retrieve(oClerk, "PICKUP", Entity("A", "100")).DATA_STATUS_CODE);
      XEventArgs oArgs = new XEventArgs();
      oArgs.Top = 20;
      Assert.Equal(1, oClerk.Search(oArgs, new UID02190AE()).Wxf.Table.Rows.Count);
      // The security codes hide rows from writes as well: ADMIN, holding HQ, cannot find the BR
      // row D to update it.
      Assert.Equal("DataNotFd", Messages(oDb.Model("ADMIN").Update(Entity("D", "BR1", "Not mine"))));
    }
  }
}
}
