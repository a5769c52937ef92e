using System;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Globalization;
using System.IO;

namespace PrintAdminDb
{
    /// <summary>
    /// The stand-in for the product's SQL Server database: opens the SQLite file, creating its tables
    /// from schema.sql when the file is new, and reads the <c>time</c> columns back as TimeSpan.
    /// </summary>
    public class SQLiteConnectionFactory : IDbConnectionFactory
    {
        /// <summary>
        /// The path of the database file.
        /// </summary>
        private readonly string databasePath;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="databasePath">The path of the database file.</param>
        public SQLiteConnectionFactory(string databasePath)
        {
            this.databasePath = databasePath;
        }

        /// <summary>
        /// Creates a connection to the database file, whatever name the context asks for.
        /// </summary>
        /// <param name="nameOrConnectionString">The name the context asks for.</param>
        /// <returns>The connection.</returns>
        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            var isNew = !File.Exists(this.databasePath);
            var builder = new SQLiteConnectionStringBuilder
            {
                DataSource = this.databasePath,
                Enlist = false,
                ForeignKeys = true,
                Flags = SQLiteConnectionFlags.Default | SQLiteConnectionFlags.UseConnectionReadValueCallbacks
            };
            var connection = new SQLiteConnection(builder.ConnectionString);
            connection.SetTypeCallbacks("time", SQLiteTypeCallbacks.Create(null, ReadTime, null, null));
            if (isNew)
            {
                using (var reader = new StreamReader(
                    typeof(SQLiteConnectionFactory).Assembly.GetManifestResourceStream("PrintAdminDb.schema.sql")))
                using (var command = connection.CreateCommand())
                {
                    connection.Open();
                    command.CommandText = reader.ReadToEnd();
                    command.ExecuteNonQuery();
                    connection.Close();
                }
            }

            return connection;
        }

        /// <summary>
        /// Reads the text of a <c>time</c> column as a TimeSpan.
        /// </summary>
        private static void ReadTime(
            SQLiteConvert convert,
            SQLiteDataReader dataReader,
            SQLiteConnectionFlags flags,
            SQLiteReadEventArgs eventArgs,
            string typeName,
            int index,
            object userData,
            out bool complete)
        {
            var args = eventArgs as SQLiteReadValueEventArgs;
            complete = args != null && args.MethodName == "GetValue" && !dataReader.IsDBNull(index);
            if (complete)
            {
                args.Value.Value = TimeSpan.Parse(dataReader.GetString(index), CultureInfo.InvariantCulture);
            }
        }
    }
}
