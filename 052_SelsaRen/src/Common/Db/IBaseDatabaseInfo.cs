namespace SelsaRen.Common.Db
{
    /// <summary>
    /// What a database connection needs from its session: where to connect, as whom, and for how
    /// long a command may run.
    /// </summary>
    public interface IBaseDatabaseInfo
    {
        string ServerName { get; set; }

        string DatabaseName { get; set; }

        string Login { get; set; }

        string Password { get; set; }

        string ConnectionString { get; }

        int ExecutionTimeout { get; set; }
    }
}
