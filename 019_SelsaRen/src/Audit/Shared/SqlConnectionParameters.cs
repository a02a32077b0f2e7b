/*
 * Parses a SQL Server connection string into editable server, database and credential fields and
 * tests whether it reaches a usable repository database. SetParameters writes the fields back into
 * the held builder, which ConnectionString reads, and clears any earlier test result. Check runs
 * the test off the calling thread and sets IsTestSuccess only when the query counts rows.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace SelsaRen.Audit.Shared
{
  public class SqlConnectionParameters
  {
    public SqlConnectionParameters(string connectionString)
    {
      SqlBuilder = new SqlConnectionStringBuilder(connectionString);

      Server = SqlBuilder.DataSource;
      Database = SqlBuilder.InitialCatalog;
      WindowsAuthentication = SqlBuilder.IntegratedSecurity;

      // Under integrated security the credentials are not read, so Username and Password stay
      // null.
      if (!WindowsAuthentication)
      {
        Username = SqlBuilder.UserID;
        Password = SqlBuilder.Password;
      }
    }

    public async Task<Tuple<bool, string>> Check()
    {
      IsTestSuccess = false;

      // An exception from the query becomes a false result carrying its message, so it is not
      // thrown to the awaiting caller.
      return await Task<Tuple<bool, string>>.Factory.StartNew(() =>
      {
        try
        {
          return ConnectToCrd();
        }
        catch (Exception ex)
        {
          return new Tuple<bool, string>(false, "Failed to open a connection to the data source: " + ex.Message);
        }
      });
    }

    private SqlConnectionStringBuilder SqlBuilder
    {
      get;
      set;
    }

    public void SetParameters(string server, string database, bool windowsAuth, string username = null, string password = null)
    {
      Server = server;
      Database = database;
      WindowsAuthentication = windowsAuth;
      Username = username;
      Password = password;

      RecreateConnectionString();
    }

    public string ConnectionString
    {
      get { return SqlBuilder.ConnectionString; }
    }

    public string Database
    {
      get;
      private set;
    }

    public bool IsTestSuccess
    {
      get;
      set;
    }

    public string Password
    {
      get;
      private set;
    }

    public string Server
    {
      get;
      private set;
    }

    public string TestStatus
    {
      get;
      set;
    }

    public string Username
    {
      get;
      private set;
    }

    public bool WindowsAuthentication
    {
      get;
      private set;
    }

    #region [Private]

    private Tuple<bool, string> ConnectToCrd()
    {
      // A count of zero means the table is empty, and this is reported as an invalid database as
      // well.
      if (SqlHelper.GetInt(ConnectionString, "SELECT COUNT(*) FROM SelsaRen.CentralRepository#Var") <= 0)
      {
        return new Tuple<bool, string>(false, "Database is invalid");
      }

      IsTestSuccess = true;

      return new Tuple<bool, string>(true, "Connection parameters are valid");
    }

    private void RecreateConnectionString()
    {
      ResetTestStatus();

      SqlBuilder.IntegratedSecurity = WindowsAuthentication;

      // Integrated security clears the stored credentials and removes both keys so they no longer
      // appear in ConnectionString. With SQL authentication, null credentials become empty
      // strings.
      if (WindowsAuthentication)
      {
        Username = string.Empty;
        Password = string.Empty;
        SqlBuilder.Remove("User ID");
        SqlBuilder.Remove("Password");
      }
      else
      {
        SqlBuilder.UserID = Username ?? string.Empty;
        SqlBuilder.Password = Password ?? string.Empty;
      }

      SqlBuilder.DataSource = Server;
      SqlBuilder.InitialCatalog = Database;
    }

    private void ResetTestStatus()
    {
      TestStatus = string.Empty;
      IsTestSuccess = false;
    }


    #endregion
  }
}
