/*
 * Migration settings for MyDb: schema changes are applied automatically, even when they drop data,
 * and the SQL is generated for the SQLite provider.
 */
namespace eadviva.Migrations
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<eadviva.Models.MyDb>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            AutomaticMigrationDataLossAllowed = true;
            ContextKey = "eadviva.Models.MyDb";
            SetSqlGenerator("System.Data.SQLite", new SQLiteMigrationSqlGenerator());
        }

        protected override void Seed(eadviva.Models.MyDb context)
        {
        }
    }
}
