namespace HTTPAnalyzerStd
{
    using HTTPAnalyzer;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event interface of ILogEvents. Each add method advises one sink on the server's
    /// connection point through ILogEvents_EventProvider; each remove unadvises it.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(ILogEvents), typeof(ILogEvents_EventProvider))]
    public interface ILogEvents_Event
    {
        void add_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler);
        void remove_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler);
        void add_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler);
        void remove_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler);
    }
}
