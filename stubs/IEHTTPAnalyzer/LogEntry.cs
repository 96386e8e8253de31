// Stand-in for the analyzer's browser add-on edition: one recorded request.
namespace IEHTTPAnalyzer
{
    using HTTPAnalyzer;
    using System;
    using System.Net;

    internal class LogEntry : ILogEntry
    {
        internal LogEntry(string url) { URL = url; }

        public string URL { get; private set; }
        public double TimeStartSecs { get; internal set; }
        public double TimeEndSecs { get; internal set; }
        public int HTTPStatusCode { get; internal set; }
        public bool HasError { get; internal set; }
        public int BytesReceived { get; internal set; }
        internal WebHeaderCollection Headers;
        internal byte[] Body;

        internal bool HeaderContains(string name, string value)
        {
            string header = Headers == null ? null : Headers[name];
            return header != null && header.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
