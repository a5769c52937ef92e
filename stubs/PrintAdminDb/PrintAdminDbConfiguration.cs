using System.Data.Entity;
using System.Data.SQLite;

namespace PrintAdminDb
{
    /// <summary>
    /// The stand-in for the product's SQL Server database: registers a SQLite file behind the EF6 SQLite
    /// provider. The host registers it once, before the first context, with
    /// <c>DbConfiguration.SetConfiguration(new PrintAdminDbConfiguration(path))</c>.
    /// </summary>
    public class PrintAdminDbConfiguration : DbConfiguration
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="databasePath">The path of the database file; the tables are created when it is new.</param>
        public PrintAdminDbConfiguration(string databasePath)
        {
            this.SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            this.SetProviderServices("System.Data.SQLite", new SQLiteTimeProviderServices());
            this.SetDefaultConnectionFactory(new SQLiteConnectionFactory(databasePath));
        }
    }
}
