/*
 * Runs the site for the tests under fastcgi-mono-server4 and nginx from a throwaway copy of web/,
 * and runs the database server that copy's connection string points to. SiteFixture copies web/
 * and rewrites its ports and paths, starts both processes on first use, and answers requests with
 * a null body on any WebException. DatabaseFixture starts the server in a fresh data folder on
 * Repo.DatabasePort, the port SiteFixture writes into web.config. The "shop" collection shares one
 * instance of each fixture across every test class in it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using SqlServerStandIn;
using Xunit;

namespace Cosmetic.Tests
{
    /// <summary>
    /// The site as README.md starts it (fastcgi-mono-server4 and nginx over web/), on loopback ports of the
    /// tests' own, from a copy of web/ whose connection strings point at the tests' database.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        /// <summary>
        /// WebTests also listens on HttpPort + 1 (18081), so that port must stay free too.
        /// </summary>
        public const int HttpPort = 18080, FastCgiPort = 19000;
        /// <summary>
        /// A new folder per fixture instance, so parallel or leftover runs never share files.
        /// </summary>
        private readonly string webFolder = Path.Combine(Path.GetTempPath(), "cosmetic-site-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Null until Start runs, so it doubles as the "site started" flag checked by WebFolder,
        /// Get and Dispose.
        /// </summary>
        private Process fastCgi;

        /// <summary>The copy of web/ that the site serves; the site starts at the first use.</summary>
        public string WebFolder
        {
            get
            {
                if (fastCgi == null) Start();
                return webFolder;
            }
        }

        /// <summary>
        /// fastCgi is set before the polling loop, so the Get calls there skip Start instead of
        /// recursing.
        /// </summary>
        private void Start()
        {
            CopyFolder(Path.Combine(Repo.Root, "web"), webFolder);
            // Replace is plain text, so if the expected text is not in the file the copy keeps its
            // original value without any error.
            Patch("web.config", "127.0.0.1,1433;", "127.0.0.1," + Repo.DatabasePort + ";");
            Patch("nginx.conf", "127.0.0.1:8080", "127.0.0.1:" + HttpPort);
            Patch("nginx.conf", "127.0.0.1:9000", "127.0.0.1:" + FastCgiPort);
            Patch("nginx.conf", "/tmp/cosmetic-nginx", Path.Combine(webFolder, "nginx"));
            fastCgi = Process.Start(new ProcessStartInfo("fastcgi-mono-server4",
                "/applications=/:" + webFolder + " /socket=tcp:127.0.0.1:" + FastCgiPort) { UseShellExecute = false });
            Nginx("");
            // Polls every 500 ms for at most 120 tries (60 s), then returns even if the site never
            // answered.
            for (int i = 0; i < 120 && Get("/hello.wml") == null; i++) Thread.Sleep(500);
        }

        public string Get(string path)
        {
            string contentType;
            return Get(path, out contentType);
        }

        /// <summary>
        /// A failed connection or a non-success status both give null, and contentType then stays
        /// null.
        /// </summary>
        public string Get(string path, out string contentType)
        {
            contentType = null;
            if (fastCgi == null) Start();
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                try
                {
                    string body = client.DownloadString("http://127.0.0.1:" + HttpPort + path);
                    contentType = client.ResponseHeaders["Content-Type"];
                    return body;
                }
                catch (WebException)
                {
                    return null;
                }
            }
        }

        private void Patch(string file, string from, string to)
        {
            string path = Path.Combine(webFolder, file);
            File.WriteAllText(path, File.ReadAllText(path).Replace(from, to));
        }

        /// <summary>
        /// With -p, nginx resolves nginx.conf and its relative paths under the copy, so the patched
        /// paths apply.
        /// </summary>
        private void Nginx(string arguments)
        {
            Process.Start(new ProcessStartInfo("nginx", "-p " + webFolder + "/ -c nginx.conf " + arguments) { UseShellExecute = false });
        }

        /// <summary>
        /// File.Copy fails on an existing file, which the fresh folder avoids.
        /// </summary>
        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(from)) CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
        }

        /// <summary>
        /// Does nothing if the site never started, because no processes were launched.
        /// </summary>
        public void Dispose()
        {
            if (fastCgi == null) return;
            Nginx("-s stop");
            fastCgi.Kill();
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// The SQL Server stand-in on the tests' own port (App.config), with a fresh data folder, for the whole run.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        private readonly TdsServer server;

        public DatabaseFixture()
        {
            string data = Path.Combine(Path.GetTempPath(), "cosmetic-db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            // Same port as the one SiteFixture writes into the copied web.config, so the site's
            // queries reach this server.
            server = new TdsServer(Repo.DatabasePort, data, Path.Combine(Repo.Root, "CosmeticLogic", "db"), Path.Combine(Repo.Root, "stubs", "SqlServer"));
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    /// <summary>
    /// xUnit builds each collection fixture once for the collection and disposes it afterwards. The
    /// site starts lazily, so the database already exists at the first request.
    /// </summary>
    [CollectionDefinition("shop")]
    public class ShopCollection : ICollectionFixture<DatabaseFixture>, ICollectionFixture<SiteFixture>
    {
    }
}
