/*
 * Configures Entity Framework migrations for the AuditDB context, enabling automatic schema
 * updates and seeding no data.
 */
namespace SelsaRen.Audit.BeforeAfter.AppLogic.Migrations
{
    using AuditDB;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB.AuditDB>
    {
        public Configuration()
        {
            // Lets model changes apply without hand-written migration classes.
            AutomaticMigrationsEnabled = true;
        }

        protected override void Seed(SelsaRen.Audit.BeforeAfter.AppLogic.AuditDB.AuditDB context)
        { }
    }
}
