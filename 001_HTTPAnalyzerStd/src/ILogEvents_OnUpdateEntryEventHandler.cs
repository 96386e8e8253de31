/*
 * Handler signature for updated log entries, receiving only the entry.
 */
namespace HTTPAnalyzerStd
{
    using HTTPAnalyzer;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void ILogEvents_OnUpdateEntryEventHandler([In, MarshalAs(UnmanagedType.Interface)] ILogEntry Entry);
}
