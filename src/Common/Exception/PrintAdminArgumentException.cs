namespace Mivolix.PrintAdmin.Common.Exception
{
    /// <summary>
    /// An argument is not specified.
    /// </summary>
    public class PrintAdminArgumentException : PrintAdminException
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PrintAdminArgumentException()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message.</param>
        public PrintAdminArgumentException(string message)
            : base(message)
        {
        }
    }
}
