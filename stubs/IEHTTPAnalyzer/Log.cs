// Stand-in for the analyzer's browser add-on edition: the log of recorded entries.
namespace IEHTTPAnalyzer
{
    using HTTPAnalyzer;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    internal class Log : ILog
    {
        private readonly List<LogEntry> entries = new List<LogEntry>();

        /// <summary>
        /// The header name and value of each filter line; null when no filter is set.
        /// </summary>
        internal string[][] Filter;

        internal void Add(LogEntry entry) { entries.Add(entry); }

        public IEnumerator GetEnumerator() { return entries.GetEnumerator(); }
        public int Count { get { return entries.Count; } }
        public int FilteredCount
        {
            get { return entries.Count(entry => Filter == null || Filter.All(line => entry.HeaderContains(line[0], line[1]))); }
        }
    }
}
