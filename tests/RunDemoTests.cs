/*
 * Serves a page from an HttpListener on a loopback port, clicks the demo form's Run Demo button,
 * and checks the statistics and event log the form shows. The page's src attributes name three
 * files: one that exists, one that gets 404, and one on a port nothing listens on. The expected
 * counts come from that mix: four requests, two errors and one HTML file.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace HTTPAnalyzer.Tests
{
    /// <summary>
    /// Job 2: Run Demo records a page served on this machine and prints its statistics.
    /// </summary>
    public class RunDemoTests
    {
        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the probe is stopped so that the
            // listener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void RunDemoPrintsTheStatisticsAndTheEventsOfThePage()
        {
            string site = "http://127.0.0.1:" + FreePort() + "/";
            // logo.png is resolved against the page's URL and served. /missing.js falls through to
            // the 404 body. nobody.png goes to a second free port with no listener, so that
            // request fails without a response and receives no bytes.
            byte[] page = Encoding.UTF8.GetBytes("<html><body><img src=\"logo.png\"><script src=\"/missing.js\"></script>"
                + "<img src=\"http://127.0.0.1:" + FreePort() + "/nobody.png\"></body></html>");
            byte[] image = new byte[1234];
            byte[] notFound = Encoding.UTF8.GetBytes("no such file");
            var listener = new HttpListener();
            listener.Prefixes.Add(site);
            listener.Start();
            // Answers requests on a worker thread while the listener is listening; each request is
            // answered in full before the next GetContext.
            Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    string path = context.Request.Url.AbsolutePath;
                    byte[] body = path == "/" ? page : path == "/logo.png" ? image : notFound;
                    context.Response.StatusCode = body == notFound ? 404 : 200;
                    // Only the page is text/html, which the HTML count of 1 checks.
                    context.Response.ContentType = path == "/" ? "text/html; charset=utf-8" : body == image ? "image/png" : "text/plain";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });

            using (var form = new demo.MainForm())
            {
                // PerformClick raises Click only for a button that can be selected, which needs
                // the form shown. It runs the handler on this thread before returning, so the
                // listener is stopped only after the demo's requests.
                form.Show();
                form.Controls["urlTextBox"].Text = site;
                ((Button) form.Controls["runDemoButton"]).PerformClick();
                listener.Stop();

                string info = form.Controls["infoTextBox"].Text;
                // Bytes are the page length + 1234 + 12, that is, the page plus the image plus the
                // 404 body "no such file". The refused request adds nothing. The two errors are
                // that 404 and the refused request.
                Assert.Contains("Total Bytes received:     " + (page.Length + image.Length + notFound.Length) + "\r\n", info);
                Assert.Contains("Number of errors (hasError or HTTPStatusCode>=400):     2\r\n", info);
                Assert.Contains("Total file received:     4\r\n", info);
                Assert.EndsWith("Total text/html file received:          1", info);
                string events = form.Controls["eventTextBox"].Text;
                // Each event line for the page URL must stand between line breaks, so a longer URL
                // that starts with it does not match.
                Assert.Contains("\r\nOnNewEntry:" + site + "\r\n", events);
                Assert.Contains("\r\nOnUpdateEntry:" + site + "\r\n", events);
            }
        }
    }
}
