/*
 * Handler signature for new log entries; DiscardIt passes by reference, in and out.
 */
namespace HTTPAnalyzerStd
{
    using HTTPAnalyzer;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ILogEvents_OnNewEntryEventHandler([In, MarshalAs(UnmanagedType.Interface)] ILogEntry Entry, [In, Out] ref bool DiscardIt);
}
