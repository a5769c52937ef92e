namespace Mivolix.PrintAdmin.Common.Exception
{
    /// <summary>
    /// The base of the exceptions that PrintAdmin throws to its callers.
    /// </summary>
    public class PrintAdminException : System.Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintAdminException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message.</param>
        public PrintAdminException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="innerException">The cause.</param>
        public PrintAdminException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
