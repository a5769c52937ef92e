namespace Mivolix.PrintAdmin.Common.Logger.Enum
{
    /// <summary>
    /// The operation a configuration log entry records.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// A setting was added.
        /// </summary>
        Add,

        /// <summary>
        /// A setting as it was before a change.
        /// </summary>
        Write,

        /// <summary>
        /// A setting as it was saved by a change.
        /// </summary>
        Save,

        /// <summary>
        /// A setting was removed.
        /// </summary>
        Remove
    }
}
