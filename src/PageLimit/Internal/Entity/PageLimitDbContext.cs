using System.Data.Common;
using System.Data.Entity;
using Mivolix.PrintAdmin.Common.Entity;
using Mivolix.PrintAdmin.PageLimit.Model;

namespace Mivolix.PrintAdmin.PageLimit.Internal.Entity
{
    /// <summary>
    /// The context of PageLimit.
    /// </summary>
    public class PageLimitDbContext : PrintAdminDbContext
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PageLimitDbContext()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connection">Connection.</param>
        public PageLimitDbContext(DbConnection connection)
            : base(connection, true)
        {
        }

        /// <summary>
        /// Gets or sets the page limit list.
        /// </summary>
        /// <value>The page limit lists.</value>
        public DbSet<Model.PageLimit> PageLimits { get; set; }

        /// <summary>
        /// Gets or sets the detail list of page limit.
        /// </summary>
        /// <value>The details list of page limit.</value>
        public DbSet<PageLimitDetail> PageLimitDetails { get; set; }

        /// <summary>
        /// Gets or sets the used user group ID.
        /// </summary>
        /// <value>The Id of the used user group.</value>
        public DbSet<UsingUserGroupId> UsingUserGroupIds { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public DbSet<UsingUserId> UsingUserIds { get; set; }

        /// <summary>
        /// Create PageLimitDBContext.
        /// </summary>
        /// <returns>PageLimitDBContext.</returns>
        public static PageLimitDbContext CreateDbContext()
        {
            // Each call returns a new context that the caller must dispose, as Update does with a
            // using block. It uses the parameterless constructor, so it does not take the
            // connection overload that passes true to the base class; the base class decides the
            // connection.
            return new PageLimitDbContext();
        }
    }
}
