using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Mivolix.PrintAdmin.Common.Logger
{
    /// <summary>
    /// Writes the values handed to it as one trace line of the member that called <see cref="DebugLog.Write()"/>.
    /// </summary>
    /// <param name="values">The values to write.</param>
    public delegate void DebugLogWriter(params object[] values);

    /// <summary>
    /// Writes debug trace lines naming the calling member.
    /// </summary>
    public static class DebugLog
    {
        /// <summary>
        /// Writes a trace line naming the calling member.
        /// </summary>
        /// <param name="memberName">The calling member.</param>
        /// <param name="filePath">The source file of the calling member.</param>
        /// <returns>The writer of the calling member's values.</returns>
        public static DebugLogWriter Write(
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string filePath = "")
        {
            var caller = Path.GetFileNameWithoutExtension(filePath) + "." + memberName;
            Trace.WriteLine(caller);
            return values => Trace.WriteLine(
                caller + ": " + string.Join(", ", values));
        }

        /// <summary>
        /// Writes a trace line naming the calling member and the value.
        /// </summary>
        /// <typeparam name="T">The type of the value.</typeparam>
        /// <param name="value">The value to write.</param>
        /// <param name="memberName">The calling member.</param>
        /// <param name="filePath">The source file of the calling member.</param>
        public static void Write<T>(
            T value,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string filePath = "")
        {
            Trace.WriteLine(Path.GetFileNameWithoutExtension(filePath) + "." + memberName + ": " + value);
        }
    }
}
