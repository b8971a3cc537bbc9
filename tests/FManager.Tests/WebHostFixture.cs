/*
 * Runs the web example through its real host so tests can request pages and post uploads over
 * HTTP. The constructor copies the site into a temp folder and adds a page whose file manager
 * holds at most one file. It then starts the run script with free ports and the site folder as
 * environment variables. It polls Default.aspx until it answers OK, and gives up after 120 seconds
 * or if the host exits. Get and Upload block on the shared client, and Dispose stops the host and
 * releases the client.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;

namespace FManager.Tests
{
    /// <summary>
    /// Starts the web example's host (example/web/run: nginx + fastcgi-mono-server4) over a copy of
    /// the site on free loopback ports, and stops it afterwards.
    /// </summary>
    public sealed class WebHostFixture : IDisposable
    {
        /// <summary>
        /// The copied site folder; tests can inspect files that pages write into it.
        /// </summary>
        public readonly string Site;
        public readonly HttpClient Client;
        private readonly Process m_Host;

        public WebHostFixture()
        {
            string root = TestPaths.RepoRoot;
            Site = TestPaths.NewTempDir();
            // The copy leaves out every folder named bin.
            CopyDir(Path.Combine(root, "example", "web"), Site);
            // A page with a file-count limit of one, over its own folder that already holds a file.
            Directory.CreateDirectory(Path.Combine(Site, "LimitFolder"));
            File.WriteAllText(Path.Combine(Site, "LimitFolder", "one.txt"), "1");
            File.WriteAllText(Path.Combine(Site, "Limited.aspx"),
                "<%@ Page Language=\"C#\" %>\n<%@ Register TagPrefix=\"fm\" Namespace=\"filemanager\" Assembly=\"FManager\" %>\n" +
                "<html><body><fm:Filemanager runat=\"server\" RootFolder=\"LimitFolder\" Maxfile_count=\"1\" /></body></html>\n");

            // Each call lets the OS pick a free loopback port and then releases it, so the script
            // can bind that port itself.
            int port = FreePort(), fcgiPort = FreePort();
            // The script path is wrapped in quotes so bash still gets it as one argument when the
            // path has spaces.
            var start = new ProcessStartInfo("bash", "\"" + Path.Combine(root, "example", "web", "run") + "\"") { UseShellExecute = false };
            start.EnvironmentVariables["PORT"] = port.ToString();
            start.EnvironmentVariables["FCGI_PORT"] = fcgiPort.ToString();
            start.EnvironmentVariables["SITE"] = Site;
            m_Host = Process.Start(start);

            Client = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port + "/"), Timeout = TimeSpan.FromSeconds(60) };
            DateTime deadline = DateTime.Now.AddSeconds(120);
            while (true)
            {
                try
                {
                    // .Result wraps connection failures in AggregateException, which is caught so
                    // polling goes on while the host is still starting.
                    if (Client.GetAsync("Default.aspx").Result.StatusCode == HttpStatusCode.OK)
                    {
                        break;
                    }
                }
                catch (AggregateException)
                {
                }
                // A throwing constructor leaves no object for the caller to dispose, so the host
                // is stopped here before the exception.
                if (DateTime.Now > deadline || m_Host.HasExited)
                {
                    Dispose();
                    throw new InvalidOperationException("The web example's host did not start.");
                }
                // Polling every half second gives up to about 240 tries before the 120-second
                // deadline.
                Thread.Sleep(500);
            }
        }

        public string Get(string pathAndQuery)
        {
            // Blocks until the body arrives; a status other than success makes GetStringAsync
            // fail, and .Result throws that failure wrapped in an AggregateException.
            return Client.GetStringAsync(pathAndQuery).Result;
        }

        public string Upload(string page, string fileName, byte[] content)
        {
            // The file goes in the "file" field, and the extra "thefile_update_ok" field is sent
            // with the value "ok" on every upload.
            var form = new MultipartFormDataContent();
            form.Add(new ByteArrayContent(content), "file", fileName);
            form.Add(new StringContent("ok"), "thefile_update_ok");
            // Returns the response body whatever the status code.
            return Client.PostAsync(page, form).Result.Content.ReadAsStringAsync().Result;
        }

        public void Dispose()
        {
            if (!m_Host.HasExited)
            {
                // Sends TERM through a separate kill process, then waits up to 30 seconds for the
                // host to end.
                Process.Start("kill", "-TERM " + m_Host.Id).WaitForExit();
                m_Host.WaitForExit(30000);
            }
            // The client is disposed even when the host had already exited.
            Client.Dispose();
        }

        private static int FreePort()
        {
            // Port 0 asks the OS for any free port; the listener is stopped right after its number
            // is read.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Copies recursively; bin folders are skipped at every depth. File.Copy does not
        /// overwrite, which is fine here because the target is always a new folder.
        /// </summary>
        private static void CopyDir(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string dir in Directory.GetDirectories(from))
            {
                if (Path.GetFileName(dir) != "bin")
                {
                    CopyDir(dir, Path.Combine(to, Path.GetFileName(dir)));
                }
            }
        }
    }
}
