/*
 * The event provider advises one such sink on the COM connection point per subscription. Each
 * callback forwards only when its delegate is set, so a sink made for one event ignores the other.
 * The cookie is kept for unadvising.
 */
namespace HTTPAnalyzerStd
{
    using System.Runtime.InteropServices;
    using HTTPAnalyzer;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class ILogEvents_SinkHelper : ILogEvents
    {
        public ILogEvents_OnNewEntryEventHandler m_OnNewEntryDelegate;
        public ILogEvents_OnUpdateEntryEventHandler m_OnUpdateEntryDelegate;
        public int m_dwCookie;

        public void OnNewEntry(ILogEntry entry, ref bool discardIt)
        {
            if (m_OnNewEntryDelegate != null)
            {
                // Because discardIt is passed by ref, a value the handler sets goes back to the
                // caller.
                m_OnNewEntryDelegate(entry, ref discardIt);
            }
        }

        public void OnUpdateEntry(ILogEntry entry)
        {
            if (m_OnUpdateEntryDelegate != null)
            {
                m_OnUpdateEntryDelegate(entry);
            }
        }

        internal ILogEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnNewEntryDelegate = null;
            this.m_OnUpdateEntryDelegate = null;
        }
    }
}
