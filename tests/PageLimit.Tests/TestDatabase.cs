using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Mivolix.PrintAdmin.PageLimit.Model;
using PrintAdminDb;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mivolix.PrintAdmin.PageLimit.Tests
{
    /// <summary>
    /// Registers a fresh stand-in database once for the test assembly; each test works on page limits of its own names.
    /// </summary>
    internal static class TestDatabase
    {
        /// <summary>
        /// Runs at module load, before any test, so the configuration is set before the first
        /// context exists.
        /// </summary>
        [ModuleInitializer]
        internal static void Register()
        {
            var path = Path.Combine(Path.GetTempPath(), "PageLimit.Tests.db");
            // Starts each run empty; File.Delete does nothing when the file is absent.
            File.Delete(path);
            DbConfiguration.SetConfiguration(new PrintAdminDbConfiguration(path));
        }

        /// <summary>
        /// Creates a page limit with a detail row for each initial page number, and returns it as stored.
        /// </summary>
        internal static Model.PageLimit Create(PageLimitGroup group, string name, params int[] initialPages)
        {
            group.Create(new Model.PageLimit
            {
                Name = name,
                PageLimitDetailList = initialPages.Select(x => new PageLimitDetail { InitialPage = x }).ToList()
            });
            // Single throws unless exactly one limit has this name.
            return group.GetPageLimitList().Single(x => x.Name == name);
        }
    }
}
