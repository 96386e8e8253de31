/*
 * Checks ILogEvents_EventProvider against Server, an in-process connection point container that
 * hands out cookies and calls its advised sinks directly. Each test builds a provider on the
 * shared server, adds or removes handlers, and raises a callback through Server. It then reads the
 * effect from the handlers' side effects or from the cookies left in Sinks. Every add here advises
 * one sink, so the cookie list shows which handlers are still connected, and its sorted order is
 * the order in which the callbacks run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using HTTPAnalyzer;
using HTTPAnalyzerStd;
using Xunit;

namespace HTTPAnalyzer.Tests
{
    /// <summary>
    /// Job 4: ILogEvents_EventProvider against a small connection point standing in for the server.
    /// </summary>
    public class LogEventsTests
    {
        private class Server : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// Keyed by cookie and sorted, so Keys lists the sinks in the order they were advised.
            /// The Raise methods call the sinks in that same order, which the tests compare
            /// against.
            /// </summary>
            public readonly SortedDictionary<int, ILogEvents> Sinks = new SortedDictionary<int, ILogEvents>();
            /// <summary>
            /// Cookies start at 100 and grow by one per Advise, so the first three adds of a test
            /// get 100, 101 and 102. Each test starts from a fresh Server because xUnit makes a new
            /// instance of the class for every test.
            /// </summary>
            private int nextCookie = 100;

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
            {
                // Only the ILogEvents GUID finds this connection point; any other interface gets
                // null.
                ppCP = riid == new Guid("B2077F52-4E22-4A6E-9055-1BE6DE830661") ? this : null;
            }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            public void GetConnectionInterface(out Guid pIID) { pIID = typeof(ILogEvents).GUID; }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
            /// <summary>
            /// The cast throws for a sink that does not implement ILogEvents, so the provider has
            /// to advise an object of that type.
            /// </summary>
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = nextCookie++; Sinks.Add(pdwCookie, (ILogEvents) pUnkSink); }
            public void Unadvise(int dwCookie) { Sinks.Remove(dwCookie); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

            public bool RaiseNewEntry(ILogEntry entry)
            {
                bool discardIt = false;
                // ToList copies the sinks first, so a sink that unadvises during its callback does
                // not change the dictionary under the loop. A single discardIt is passed by ref to
                // every sink in turn, so each sink sees what the one before it set, and the last
                // value is returned.
                foreach (ILogEvents sink in Sinks.Values.ToList()) sink.OnNewEntry(entry, ref discardIt);
                return discardIt;
            }
            public void RaiseUpdateEntry(ILogEntry entry)
            {
                foreach (ILogEvents sink in Sinks.Values.ToList()) sink.OnUpdateEntry(entry);
            }
        }

        /// <summary>
        /// Fixed values; the tests only compare this object's identity.
        /// </summary>
        private class Entry : ILogEntry
        {
            public string URL { get { return "http://example.test/"; } }
            public double TimeStartSecs { get { return 0; } }
            public double TimeEndSecs { get { return 0; } }
            public int HTTPStatusCode { get { return 200; } }
            public bool HasError { get { return false; } }
            public int BytesReceived { get { return 0; } }
        }

        private readonly Server server = new Server();
        private readonly Entry entry = new Entry();

        [Fact]
        public void NewEntryHandlerReceivesTheEntryAndItsDiscardItReachesTheServer()
        {
            var provider = new ILogEvents_EventProvider(server);
            ILogEntry received = null;
            // The handler sets discardIt to true. RaiseNewEntry returning true shows that the
            // value written in the handler reaches the server through the ref parameter.
            provider.add_OnNewEntry((ILogEntry e, ref bool discardIt) => { received = e; discardIt = true; });

            Assert.True(server.RaiseNewEntry(entry));
            Assert.Same(entry, received);
        }

        [Fact]
        public void EachCallbackReachesOnlyTheHandlersOfItsEvent()
        {
            var provider = new ILogEvents_EventProvider(server);
            int newEntries = 0, updates = 0;
            provider.add_OnNewEntry((ILogEntry e, ref bool discardIt) => newEntries++);
            provider.add_OnUpdateEntry(e => updates++);

            // An update must not reach the OnNewEntry handler, and a new entry must not reach the
            // OnUpdateEntry handler: the counts go from 0,1 to 1,1.
            server.RaiseUpdateEntry(entry);
            Assert.Equal(new[] { 0, 1 }, new[] { newEntries, updates });
            server.RaiseNewEntry(entry);
            Assert.Equal(new[] { 1, 1 }, new[] { newEntries, updates });
        }

        [Fact]
        public void RemoveTakesOffOnlyTheFirstMatchingHandlerAndIgnoresAnUnknownOne()
        {
            var provider = new ILogEvents_EventProvider(server);
            var calls = new List<string>();
            ILogEvents_OnUpdateEntryEventHandler twice = e => calls.Add("twice");
            provider.add_OnUpdateEntry(twice);
            provider.add_OnUpdateEntry(e => calls.Add("other"));
            // The same delegate is added twice, taking cookies 100 and 102, with the other handler
            // at 101.
            provider.add_OnUpdateEntry(twice);

            // A fresh lambda is a different delegate from every one added. OnNewEntry has no
            // handlers at all, so removing from it must change nothing either, and all three
            // cookies stay.
            provider.remove_OnUpdateEntry(e => calls.Add("unknown"));
            provider.remove_OnNewEntry((ILogEntry e, ref bool discardIt) => { });
            Assert.Equal(new[] { 100, 101, 102 }, server.Sinks.Keys);

            // Only the first match, cookie 100, goes. The sink at 102 still calls twice, after
            // other at 101 in cookie order.
            provider.remove_OnUpdateEntry(twice);
            Assert.Equal(new[] { 101, 102 }, server.Sinks.Keys);
            server.RaiseUpdateEntry(entry);
            Assert.Equal(new[] { "other", "twice" }, calls);
        }

        [Fact]
        public void DisposeUnadvisesTheSinksStillThere()
        {
            var provider = new ILogEvents_EventProvider(server);
            provider.add_OnNewEntry((ILogEntry e, ref bool discardIt) => { });
            provider.add_OnUpdateEntry(e => { });

            // Dispose must unadvise both sinks, one for each event.
            provider.Dispose();
            Assert.Empty(server.Sinks);
        }

        [Fact]
        public void AProviderCollectedWithoutDisposeUnadvisesItsSinks()
        {
            var held = new ILogEvents_EventProvider[1];
            // The provider is made and used on another thread so that no local on this thread's
            // stack keeps it reachable; only held[0] refers to it.
            var thread = new Thread(() => (held[0] = new ILogEvents_EventProvider(server)).add_OnUpdateEntry(e => { }));
            thread.Start();
            thread.Join();
            Assert.Single(server.Sinks);

            held[0] = null;
            // After held[0] is cleared, the server still holds the sink, so the provider is
            // collected only if the sink does not reference it. Its finalizer, run before
            // WaitForPendingFinalizers returns, must then unadvise that sink.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Empty(server.Sinks);
        }
    }
}
