using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.SQLite.EF6;

namespace PrintAdminDb
{
    /// <summary>
    /// The stand-in for the product's SQL Server database: SQLite's EF6 provider services, with the
    /// <c>time</c> store type that SQLite's provider lacks for TimeSpan properties.
    /// </summary>
    public class SQLiteTimeProviderServices : DbProviderServices
    {
        /// <summary>
        /// SQLite's own provider services.
        /// </summary>
        private readonly DbProviderServices inner =
            (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices));

        /// <summary>
        /// Gets the manifest token of SQLite's provider.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return this.inner.GetProviderManifestToken(connection);
        }

        /// <summary>
        /// Gets SQLite's manifest with the <c>time</c> type.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return new SQLiteTimeProviderManifest(this.inner.GetProviderManifest(manifestToken));
        }

        /// <summary>
        /// Hands the tree to SQLite's services, with the TimeSpan values that it sets written as text.
        /// </summary>
        protected override DbCommandDefinition CreateDbCommandDefinition(
            DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var inserting = commandTree as DbInsertCommandTree;
            var updating = commandTree as DbUpdateCommandTree;
            if (inserting != null)
            {
                commandTree = new DbInsertCommandTree(inserting.MetadataWorkspace, inserting.DataSpace,
                    inserting.Target, TimeAsText(inserting.SetClauses), inserting.Returning);
            }
            else if (updating != null)
            {
                commandTree = new DbUpdateCommandTree(updating.MetadataWorkspace, updating.DataSpace,
                    updating.Target, updating.Predicate, TimeAsText(updating.SetClauses), updating.Returning);
            }

            return this.inner.CreateCommandDefinition(
                ((SQLiteTimeProviderManifest)providerManifest).Inner, commandTree);
        }

        /// <summary>
        /// Turns the TimeSpan constants of the set clauses into their text.
        /// </summary>
        private static ReadOnlyCollection<DbModificationClause> TimeAsText(IList<DbModificationClause> clauses)
        {
            var result = new List<DbModificationClause>();
            foreach (DbSetClause clause in clauses)
            {
                var constant = clause.Value as DbConstantExpression;
                result.Add(constant != null && constant.Value is TimeSpan
                    ? DbExpressionBuilder.SetClause(clause.Property, DbExpression.FromString(constant.Value.ToString()))
                    : clause);
            }

            return result.AsReadOnly();
        }
    }
}
