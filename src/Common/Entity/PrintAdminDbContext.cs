using System.Data.Common;
using System.Data.Entity;

namespace Mivolix.PrintAdmin.Common.Entity
{
    /// <summary>
    /// The base of the PrintAdmin database contexts.
    /// </summary>
    public class PrintAdminDbContext : DbContext
    {
        /// <summary>
        /// Constructor: the connection string named "PrintAdmin", else the connection factory's.
        /// Proxies are off: what the contexts load is used after they are disposed.
        /// </summary>
        public PrintAdminDbContext()
            : base("PrintAdmin")
        {
            this.Configuration.ProxyCreationEnabled = false;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Connection.</param>
        /// <param name="contextOwnsConnection">Whether the context disposes the connection.</param>
        public PrintAdminDbContext(DbConnection connection, bool contextOwnsConnection)
            : base(connection, contextOwnsConnection)
        {
        }
    }
}
