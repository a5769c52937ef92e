using System.Collections.Generic;
using Mivolix.PrintAdmin.Common.Logger.Enum;

namespace Mivolix.PrintAdmin.Common.Logger
{
    /// <summary>
    /// One entry of the configuration log: an operation and the values of the object it was done on.
    /// </summary>
    public class ConfigurationLogEntry
    {
        /// <summary>
        /// Gets or sets the operation.
        /// </summary>
        public OperationType Operation { get; set; }

        /// <summary>
        /// Gets or sets the property values of the object, by property name.
        /// </summary>
        public IDictionary<string, object> Values { get; set; }
    }
}
