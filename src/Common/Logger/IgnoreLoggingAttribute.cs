using System;

namespace Mivolix.PrintAdmin.Common.Logger
{
    /// <summary>
    /// Marks a property that the configuration log leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnoreLoggingAttribute : Attribute
    {
    }
}
