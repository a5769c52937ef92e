using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mivolix.PrintAdmin.Common.Logger.Enum;

namespace Mivolix.PrintAdmin.Common.Logger
{
    /// <summary>
    /// Keeps the configuration log entries in the order they are stored.
    /// </summary>
    public class ConfigurationLogContainer
    {
        /// <summary>
        /// The log entries.
        /// </summary>
        private readonly List<ConfigurationLogEntry> entries = new List<ConfigurationLogEntry>();

        /// <summary>
        /// Gets the configuration log entries.
        /// </summary>
        public IList<ConfigurationLogEntry> LogEntry
        {
            get { return this.entries.AsReadOnly(); }
        }

        /// <summary>
        /// Stores an entry holding the operation and the public property values of the target,
        /// less those marked with <see cref="IgnoreLoggingAttribute"/>.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="target">The object the operation was done on.</param>
        public void Store(OperationType operation, object target)
        {
            var values = target.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(x => x.CanRead && x.GetIndexParameters().Length == 0
                    && x.GetCustomAttribute<IgnoreLoggingAttribute>() == null)
                .ToDictionary(x => x.Name, x => x.GetValue(target));
            this.entries.Add(new ConfigurationLogEntry { Operation = operation, Values = values });
        }
    }
}
