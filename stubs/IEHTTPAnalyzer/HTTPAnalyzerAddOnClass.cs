// Stand-in for the analyzer's browser add-on edition, whose COM server drives a browser and can't
// be had here: it requests a page and the files the page names over HTTP with System.Net, and
// records each request in its log as the add-on would.
namespace IEHTTPAnalyzer
{
    using HTTPAnalyzer;
    using HTTPAnalyzerStd;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;

    public class HTTPAnalyzerAddOnClass : IHTTPAnalyzerAddOn, ILogEvents_Event
    {
        private readonly Log log = new Log();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private ILogEvents_OnNewEntryEventHandler onNewEntry;
        private ILogEvents_OnUpdateEntryEventHandler onUpdateEntry;
        private bool isPaused = true;

        public ILog Log { get { return log; } }
        public bool IsPaused { get { return isPaused; } }
        public void Pause() { isPaused = true; }
        public void Resume() { isPaused = false; }

        public void add_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler) { onNewEntry += handler; }
        public void remove_OnNewEntry(ILogEvents_OnNewEntryEventHandler handler) { onNewEntry -= handler; }
        public void add_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler) { onUpdateEntry += handler; }
        public void remove_OnUpdateEntry(ILogEvents_OnUpdateEntryEventHandler handler) { onUpdateEntry -= handler; }

        /// <summary>
        /// Requests the page and then, for an HTML page, each file it names in a src attribute,
        /// resolved against the page's URL. Timeout is in milliseconds; -1 waits without limit.
        /// </summary>
        public void NavigateAndWait(string URL, int Timeout)
        {
            if (isPaused)
            {
                return;
            }
            LogEntry page = Request(URL, Timeout);
            if (page == null || !page.HeaderContains("Content-Type", "text/html"))
            {
                return;
            }
            foreach (Match src in Regex.Matches(Encoding.UTF8.GetString(page.Body), "src\\s*=\\s*\"([^\"]*)\"", RegexOptions.IgnoreCase))
            {
                Uri file;
                string name = src.Groups[1].Value;
                Request(Uri.TryCreate(new Uri(URL), name, out file) ? file.AbsoluteUri : name, Timeout);
            }
        }

        /// <summary>
        /// Each line of the filter file is "Header-Name: value"; an entry passes when its response
        /// header of that name contains the value, ignoring case.
        /// </summary>
        public void SetFilter(string FilterFile)
        {
            log.Filter = File.ReadAllLines(FilterFile).Where(line => line.Contains(":"))
                .Select(line => line.Split(new[] { ':' }, 2).Select(part => part.Trim()).ToArray()).ToArray();
        }

        public void ClearFilter()
        {
            log.Filter = null;
        }

        /// <summary>
        /// Returns null when an OnNewEntry handler discards the entry.
        /// </summary>
        private LogEntry Request(string url, int timeout)
        {
            LogEntry entry = new LogEntry(url);
            bool discardIt = false;
            if (onNewEntry != null)
            {
                onNewEntry(entry, ref discardIt);
            }
            if (discardIt)
            {
                return null;
            }
            entry.TimeStartSecs = clock.Elapsed.TotalSeconds;
            try
            {
                HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
                request.Timeout = request.ReadWriteTimeout = timeout;
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse) request.GetResponse();
                }
                catch (WebException e) when (e.Response != null)
                {
                    // A status of 400 or more is still a response, logged with its status.
                    response = (HttpWebResponse) e.Response;
                }
                using (response)
                using (MemoryStream body = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(body);
                    entry.HTTPStatusCode = (int) response.StatusCode;
                    entry.Headers = response.Headers;
                    entry.Body = body.ToArray();
                    entry.BytesReceived = entry.Body.Length;
                }
            }
            catch (Exception)
            {
                // No response at all: refused, malformed URL or timed out.
                entry.HasError = true;
            }
            entry.TimeEndSecs = clock.Elapsed.TotalSeconds;
            log.Add(entry);
            if (onUpdateEntry != null)
            {
                onUpdateEntry(entry);
            }
            return entry;
        }
    }
}
