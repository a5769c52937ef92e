namespace Mivolix.PrintAdmin.Common.Exception
{
    /// <summary>
    /// The specified target does not exist.
    /// </summary>
    public class PrintAdminNotExistException : PrintAdminException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintAdminNotExistException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message.</param>
        public PrintAdminNotExistException(string message)
            : base(message)
        {
        }
    }
}
