namespace Mivolix.PrintAdmin.Common.Exception
{
    /// <summary>
    /// The specified name already exists.
    /// </summary>
    public class PrintAdminOverlapNameException : PrintAdminException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintAdminOverlapNameException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message.</param>
        public PrintAdminOverlapNameException(string message)
            : base(message)
        {
        }
    }
}
