/*
 * Runs the screen the way a user would, through Browser, on a fresh Database for each test. The
 * first Open's ZZLiveBlock sets up the session: DEMO holds every right and sees the HQ rows A, B
 * and C, while DEMO2 holds ACCESS only and sees D. Each Click then posts the current page's
 * fields, so the session and the page together carry state between steps. Checks read form fields,
 * list rows and message text from the rendered HTML.
 */
#region Using Directives
using Xunit;
#endregion
namespace Ixlelin.Tests {
/// <summary>
/// The screen's jobs as a user runs them: through the start, page by page, in one session.
/// </summary>
public class UID02190AUITests {
  [Fact]
  public void Open_ShowsTheFirstRecord_TheList_TheToolbarAndTheTab() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      // A first open with no postback shows the first record and the full list.
      string cHtml = oBrowser.Open("ZZLiveBlock=DEMO");
      Assert.Equal("A", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      Assert.Equal("Sales department", oBrowser.Field("Txt_ANAYTBM_ANAY_NAME01"));
      Assert.Contains("<tr class=\"ZZPointer\"><td>", cHtml);
      Assert.Equal(3, oBrowser.Rows);
      Assert.Contains(">Next</button>", cHtml);
      Assert.Contains(">UID02190A</button>", cHtml);
      // The security block is shown to the full-rights session.
      Assert.Contains("<span id=\"Txt_ANAYTBM_USECURITY_CODE1\">HQ</span>", cHtml);
      // ZZLiveBlock is written back as a field, so every later click posts it again.
      Assert.Equal("DEMO", oBrowser.Field("ZZLiveBlock"));
    }
  }

  [Fact]
  public void Navigation_ShowsDataEOFAtTheEnd() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      oBrowser.Click("Last");
      Assert.Equal("C", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      // The message names the key column: NEXT past C gives DataEOF.
      Assert.Contains("ANAY_CLASS: DataEOF", oBrowser.Click("Next"));
    }
  }

  [Fact]
  public void Lookup_FiltersTheList_AndTheTabBringsItBack() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      // A quick search through the lookup box narrows the list to the one matching row.
      oBrowser.Click("Search", 0, "Txt_Quick_Data=north");
      Assert.Equal("NORTH", oBrowser.Field("Txt_ANAYTBM_ANAY_CODE"));
      Assert.Equal(1, oBrowser.Rows);
      // Clearing the lookup text and moving brings back all three rows.
      oBrowser.Click("First", 0, "Txt_Quick_Data=");
      Assert.Equal(3, oBrowser.Rows);
      oBrowser.Click("UID02190A");
      // The tab restores the saved lookup text and its one-row list, while the record shown is A.
      Assert.Equal("north", oBrowser.Field("Txt_Quick_Data"));
      Assert.Equal("A", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      Assert.Equal(1, oBrowser.Rows);
    }
  }

  [Fact]
  public void Lookup_WithoutAColumn_SearchesTheClass_AndTheTabBringsItBack() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      // A LOOKUP posted with no Txt_Quick_Field searches the class; %3b is the ';' in
      // "RETRIEVE;LOOKUP".
      oBrowser.Open("ZZLiveBlock=DEMO&IsPostBack=YES&Txt_Quick_Data=B&ZZEventArgs=RETRIEVE%3bLOOKUP&ZZEventStatus=VIEW");
      Assert.Equal("B", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      oBrowser.Click("UID02190A");
      Assert.Equal("B", oBrowser.Field("Txt_Quick_Data"));
      Assert.Equal("B", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
    }
  }

  [Fact]
  public void Lookup_ByOneColumn_WhenAnyColumnIsOff() {
    using (Database oDb = new Database()) {
      // With ZZLOOKUP_ANY_COLUMN off, the page offers a column picker for the lookup.
      oDb.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
      Browser oBrowser = new Browser();
      Assert.Contains("<select name=\"Txt_Quick_Field\">", oBrowser.Open("ZZLiveBlock=DEMO"));
      // "p0" matches P01 only in part and in another case.
      oBrowser.Click("Search", 0, "Txt_Quick_Field=ANAYTBM.ANAY_CODE", "Txt_Quick_Data=p0");
      Assert.Equal("B", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      Assert.Equal(1, oBrowser.Rows);
      // "region" is only in the name "North region", not in any code, so the list is empty.
      oBrowser.Click("Search", 0, "Txt_Quick_Field=ANAYTBM.ANAY_CODE", "Txt_Quick_Data=region");
      Assert.Equal(0, oBrowser.Rows);
    }
  }

  [Fact]
  public void Pick_ShowsTheRowOfTheList() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      // The third Pick button, index 2, belongs to row C.
      oBrowser.Click("Pick", 2);
      Assert.Equal("North region", oBrowser.Field("Txt_ANAYTBM_ANAY_NAME01"));
      // The picked row is marked ZZPointer, and its button carries a PICKUP event whose
      // ZZEventOpts holds the row's key pairs in Base64.
      Assert.Contains("<tr class=\"ZZPointer\"><td><button type=\"submit\" formaction=\"?ZZEventArgs=RETRIEVE%3bPICKUP&amp;ZZEventStatus=VIEW&amp;ZZEventOpts=QU5BWV9DTEFTUz1D", oBrowser.Html);
    }
  }

  [Fact]
  public void NewThenSave_AddsTheRow_AndTheSameKeyAgainGivesDataExist() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      oBrowser.Click("New");
      Assert.Equal("", oBrowser.Field("Txt_ANAYTBM_ANAY_CODE"));
      // A new record leaves every field editable.
      Assert.DoesNotContain("readonly", oBrowser.Html);
      string[] cFields = { "Txt_ANAYTBM_ANAY_CLASS=D", "Txt_ANAYTBM_ANAY_CODE=X9", "Txt_ANAYTBM_ANAY_NAME01=Export line" };
      oBrowser.Click("Save new", 0, cFields);
      // The new row gets the session's HQ code, so it joins the list as a fourth row.
      Assert.Equal(4, oBrowser.Rows);
      Assert.Contains("<span id=\"Txt_ANAYTBM_UZADD_USER\">ADMIN</span>", oBrowser.Html);
      oBrowser.Click("New");
      // The duplicate key is refused, with the class shown in brackets, and the page stays in
      // ADDNEW so the entry can be corrected.
      Assert.Contains("ANAY_CLASS: DataExist (D)", oBrowser.Click("Save new", 0, cFields));
      Assert.Equal("ADDNEW", oBrowser.Field("ZZVIEW_STATUS_CODE"));
    }
  }

  [Fact]
  public void EditThenSave_ShowsTheNewNameWithTheChange_OrTheDatabasesRefusal() {
    using (Database oDb = new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      oBrowser.Click("Edit");
      // In edit mode the key stays read-only while the name can be changed.
      Assert.Contains("name=\"Txt_ANAYTBM_ANAY_CODE\" readonly", oBrowser.Html);
      Assert.DoesNotContain("name=\"Txt_ANAYTBM_ANAY_NAME01\" readonly", oBrowser.Html);
      oBrowser.Click("Save", 0, "Txt_ANAYTBM_ANAY_NAME01=Sales and marketing");
      Assert.Equal("Sales and marketing", oBrowser.Field("Txt_ANAYTBM_ANAY_NAME01"));
      Assert.Contains("<span id=\"Txt_ANAYTBM_UZCHG_USER\">ADMIN</span>", oBrowser.Html);
      // The trigger makes every UPDATE fail, so the database's own message reaches the page.
      oDb.Execute("CREATE TRIGGER ANAYTBM_LOCKED BEFORE UPDATE ON ANAYTBM BEGIN SELECT RAISE(ABORT, 'ANAYTBM is locked'); END");
      oBrowser.Click("Edit");
      Assert.Contains("ANAYTBM is locked", oBrowser.Click("Save", 0, "Txt_ANAYTBM_ANAY_NAME01=Sales"));
    }
  }

  [Fact]
  public void Delete_ShowsTheNextRecord() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      // Deleting the first record A shows B, with two rows left.
      oBrowser.Click("Delete");
      Assert.Equal("B", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      Assert.Equal(2, oBrowser.Rows);
    }
  }

  [Fact]
  public void Cancel_LeavesNewForTheFirstRecord() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      oBrowser.Click("Next");
      oBrowser.Click("New");
      oBrowser.Click("Cancel");
      // Cancel after New shows the first record, A, not B, which was shown before New.
      Assert.Equal("A", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      Assert.Equal("VIEW", oBrowser.Field("ZZVIEW_STATUS_CODE"));
    }
  }

  [Fact]
  public void UserDef_KeepsTheRecord_AndTakesTheNewViewStatus() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      oBrowser.Open("ZZLiveBlock=DEMO");
      // USERDEF keeps the posted record B/P01 and takes ZZEventStatus as the new view status.
      oBrowser.Open("ZZLiveBlock=DEMO&IsPostBack=YES&Txt_ANAYTBM_ANAY_CLASS=B&Txt_ANAYTBM_ANAY_CODE=P01&ZZEventArgs=USERDEF%3bPRINT%3bX&ZZEventStatus=PRINTED");
      Assert.Equal("P01", oBrowser.Field("Txt_ANAYTBM_ANAY_CODE"));
      Assert.Equal("PRINTED", oBrowser.Field("ZZVIEW_STATUS_CODE"));
    }
  }

  [Fact]
  public void AccessOnlySession_SeesOnlyItsRows_WithoutTheSecurityBlock_AndCannotSave() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      string cHtml = oBrowser.Open("ZZLiveBlock=DEMO2");
      Assert.Equal("D", oBrowser.Field("Txt_ANAYTBM_ANAY_CLASS"));
      Assert.Equal(1, oBrowser.Rows);
      // The access-only session does not see the security block.
      Assert.DoesNotContain("Txt_ANAYTBM_USECURITY_CODE1", cHtml);
      oBrowser.Click("New");
      // The refusal is given under the screen's id, not a column.
      Assert.Contains("UID02190A: NotAddnewRight", oBrowser.Click("Save new", 0, "Txt_ANAYTBM_ANAY_CODE=Z1"));
    }
  }

  [Fact]
  public void SessionWithoutAccess_GetsNotAccessRight_OverAnEmptyList() {
    using (new Database()) {
      Browser oBrowser = new Browser();
      // With no ZZLiveBlock the session holds no right, so the page shows NotAccessRight over an
      // empty list.
      Assert.Contains("UID02190A: NotAccessRight", oBrowser.Open(""));
      Assert.Equal(0, oBrowser.Rows);
    }
  }
}
}
