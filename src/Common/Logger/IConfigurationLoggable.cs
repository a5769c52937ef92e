using System.Collections.Generic;

namespace Mivolix.PrintAdmin.Common.Logger
{
    /// <summary>
    /// An object that keeps a configuration log of the changes it makes.
    /// </summary>
    public interface IConfigurationLoggable
    {
        /// <summary>
        /// Gets the configuration log entries.
        /// </summary>
        IList<ConfigurationLogEntry> LogEntry { get; }
    }
}
