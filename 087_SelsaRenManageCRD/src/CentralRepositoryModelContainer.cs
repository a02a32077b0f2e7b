/*
 * Entity Framework context that exposes one set per table of the central repository. Queries and
 * saves made through these sets use the connection string given to the constructor.
 */
using System.Data.Entity;

namespace SelsaRen.Manage.CRD{
  public class CentralRepositoryModelContainer : DbContext{
    public CentralRepositoryModelContainer(string conn)
        : base(conn){
    }

    /// <summary>
    /// Entity Framework calls this only when it builds the model by Code First conventions.
    /// Throwing here means the connection string must supply the model instead.
    /// </summary>
    protected override void OnModelCreating(DbModelBuilder modelBuilder){
      throw new System.Data.Entity.Infrastructure.UnintentionalCodeFirstException();
    }

    public virtual DbSet<serverSQL> serverSQLs { get; set; }

    public virtual DbSet<health_checkSQL> health_checkSQL { get; set; }

    public virtual DbSet<emailconfigurationSQL> emailconfigurationSQLs { get; set; }

    public virtual DbSet<versionSQL> versionSQLs { get; set; }

    public virtual DbSet<job_infoSQL> job_infoSQL { get; set; }

    public virtual DbSet<alertSQL> alertSQLs { get; set; }

    public virtual DbSet<application_dataSQL> application_dataSQL { get; set; }

    public virtual DbSet<activitiesSQL> activitiesSQLs { get; set; }
  }
}
