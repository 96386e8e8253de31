/*
 * Connects managed subscriptions for OnNewEntry and OnUpdateEntry to the COM object's ILogEvents
 * connection point. The constructor only stores the object, and the first add looks up the
 * connection point. Each add then advises a fresh sink helper and keeps it, with its cookie, in a
 * list that both events share. A remove unadvises the first helper whose delegate equals the
 * handler; if that was the last helper, it releases the connection point so that a later add
 * starts over. All of this runs under a lock on the provider instance.
 */
namespace HTTPAnalyzerStd
{
    using HTTPAnalyzer;
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;

    internal sealed partial class ILogEvents_EventProvider : ILogEvents_Event, IDisposable
    {
        /// <summary>
        /// The constructor sets this once; its cast throws if the object does not implement
        /// IConnectionPointContainer.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one helper per subscription, for both events; it is null before the first add and
        /// again after the last remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            Guid riid = typeof(ILogEvents).GUID;
            // If the lookup throws, the exception leaves the add before the list is created.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out this.m_ConnectionPoint);
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public void add_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler)
        {
            // Locking on this serializes adds, removes and the release against each other, and
            // also against any outside code that locks the same instance.
            Monitor.Enter(this);
            try
            {
                int cookie;
                ILogEvents_SinkHelper helper;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // A new sink per call means that adding the same handler twice advises twice, and
                // the handler then runs twice per event.
                helper = new ILogEvents_SinkHelper();
                // The cookie and delegate are set only after Advise returns. An event arriving in
                // between finds no delegate and is ignored, and if Advise throws, the helper never
                // enters the list.
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnNewEntryDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void remove_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int count;
                // A handler that was never added, or a list already released, leaves everything
                // unchanged.
                if (this.m_aEventSinkHelpers != null)
                {
                    count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            ILogEvents_SinkHelper helper = (ILogEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // Helpers made for OnUpdateEntry have no new-entry delegate and are
                            // skipped. Delegate.Equals compares target and method, so a separately
                            // built but equal delegate still matches.
                            if ((helper.m_OnNewEntryDelegate != null) && helper.m_OnNewEntryDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // count was read before RemoveAt, so a value above 1 means helpers
                                // remain. For example, with one OnNewEntry and one OnUpdateEntry
                                // subscriber, count is 2 and the connection point is kept.
                                if (count > 1)
                                {
                                    break;
                                }
                                // With the last helper gone, releasing the connection point and
                                // nulling both fields makes the next add run Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Mirrors add_OnNewEntry but fills the update delegate, using the same list and connection
        /// point.
        /// </summary>
        public void add_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int cookie;
                ILogEvents_SinkHelper helper;
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                helper = new ILogEvents_SinkHelper();
                this.m_ConnectionPoint.Advise(helper, out cookie);
                helper.m_dwCookie = cookie;
                helper.m_OnUpdateEntryDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Mirrors remove_OnNewEntry for update handlers; removing the last helper of either event
        /// releases the shared connection point.
        /// </summary>
        public void remove_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler)
        {
            Monitor.Enter(this);
            try
            {
                int count;
                if (this.m_aEventSinkHelpers != null)
                {
                    count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            ILogEvents_SinkHelper helper = (ILogEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            if ((helper.m_OnUpdateEntryDelegate != null) && helper.m_OnUpdateEntryDelegate.Equals(handler))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                            if (index >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// No COM call happens here; the container is first queried on the first add.
        /// </summary>
        public ILogEvents_EventProvider(object aContainer)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer) aContainer;
        }

        ~ILogEvents_EventProvider()
        {
            this.UnadviseAndRelease();
        }

        /// <summary>
        /// Unadvises every sink still advised and releases the connection point. It runs on the
        /// way out, from the finalizer or Dispose, so a failure here is swallowed.
        /// </summary>
        private void UnadviseAndRelease()
        {
            Monitor.Enter(this);
            try
            {
                // Null means nothing was advised or the last remove already released it.
                if (this.m_ConnectionPoint != null)
                {
                    foreach (ILogEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                    {
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            this.UnadviseAndRelease();
            // The finalizer is suppressed only after the release has run, so it does not repeat
            // the work.
            GC.SuppressFinalize(this);
        }
    }
}
