#region Using Directives
using System;
using System.IO;
using Mono.Data.Sqlite;
using Dot.StreamObject;
using Ixlelin.UserPanel;
#endregion
// IXLELIN_DB names one database for the whole process: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
namespace Ixlelin.Tests {
/// <summary>
/// A fresh SQLite file made from the project's SQL files, named by IXLELIN_DB as the web start does.
/// </summary>
public class Database : IDisposable {
  public string DbName = Path.Combine(Path.GetTempPath(), "uid02190a-" + Guid.NewGuid().ToString("N") + ".db");

  public Database() {
    Environment.SetEnvironmentVariable("IXLELIN_DB", DbName);
    string cDir = AppDomain.CurrentDomain.BaseDirectory;
    Execute(File.ReadAllText(Path.Combine(cDir, "framework.sql")) + File.ReadAllText(Path.Combine(cDir, "UID02190A.sql")));
  }

  public void Execute(string cSQL) {
    using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + DbName)) {
      oConnection.Open();
      using (SqliteCommand oCommand = new SqliteCommand(cSQL, oConnection)) oCommand.ExecuteNonQuery();
    }
  }

  public string Scalar(string cSQL) {
    using (SqliteConnection oConnection = new SqliteConnection("Data Source=" + DbName)) {
      oConnection.Open();
      using (SqliteCommand oCommand = new SqliteCommand(cSQL, oConnection)) return Convert.ToString(oCommand.ExecuteScalar());
    }
  }

  private UID02190AM _Model;

  /// <summary>
  /// The model joined as UID02190AUI.Process joins it, in a writeable transaction. As on the web,
  /// one at a time: the one before is closed, without a commit if it had none.
  /// </summary>
  public UID02190AM Model(string cZZLOGON_ID) {
    if (_Model != null) _Model.Trans.Close();
    UID02190AM oModel = _Model = new UID02190AM();
    oModel.Trans = new StreamContext(DbName);
    oModel.Trans.Writeable = true;
    oModel.ZZLiveBlock = cZZLOGON_ID == "CLERK" ? "DEMO2" : "DEMO";
    oModel.ZZLOGON_ID = cZZLOGON_ID;
    oModel.Initialize();
    return oModel;
  }

  public void Dispose() {
    File.Delete(DbName);
  }
}
}
