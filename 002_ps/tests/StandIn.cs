using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using cn.norvenex.ps.data;

namespace ps.Tests
{
    /// <summary>The SQL Server stand-in (stubs/sqlserver) on a database and a port of its own, and a config.xml that names it.</summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Fresh database file per fixture.
        /// </summary>
        public readonly string Database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        public readonly int Port;
        Process server;

        public StandIn()
        {
            // Port 0 lets the OS pick a free port; it is released for the server to bind.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Start();
        }

        public void Start()
        {
            // Does nothing while the server runs, so Start may be repeated.
            if (server != null && !server.HasExited)
            {
                return;
            }
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the base directory until a directory holding stubs is found; one must
            // exist.
            while (!Directory.Exists(Path.Combine(folder, "stubs")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(folder, "stubs", "sqlserver", "tds_server.py") + "\" \"" + Database + "\" " + Port) { UseShellExecute = false });
            // Waits up to 100 × 100 ms, about 10 s, for the port to accept; returns silently if it
            // never does.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Stop()
        {
            // Waits so the process is gone before Stop returns.
            if (!server.HasExited)
            {
                server.Kill();
                server.WaitForExit();
            }
        }

        /// <summary>Runs a statement on the database, as the web application does; answers what sqlite3 prints.</summary>
        public string Sql(string statement)
        {
            ProcessStartInfo sqlite = new ProcessStartInfo("sqlite3", "\"" + Database + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process process = Process.Start(sqlite))
            {
                process.StandardInput.WriteLine(statement);
                // Closing stdin ends sqlite3's input; stdout is read to the end before WaitForExit
                // so a full pipe cannot stall it.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            Stop();
            File.Delete(Database);
        }

        /// <summary>
        /// Writes config.xml beside the program, as its users do, and has ps read it anew. The program here is the
        /// test host, so the file is taken away again when the answer is disposed.
        /// </summary>
        public static IDisposable UseConfig(string datasourceId, params string[] printerElements)
        {
            string config = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "config.xml");
            string before = File.Exists(config) ? File.ReadAllText(config) : null;
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><config><datasource id=\"" + datasourceId
                + "\" catalog=\"restaurant\" user=\"ps\" password=\"ps\"/>" + string.Concat(printerElements) + "</config>");
            // Field names must match the private statics; otherwise GetField returns null and the
            // call throws. Resetting them makes the next use read the new file.
            typeof(ConnStrBuilder).GetField("connStr", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            typeof(ConnStrBuilder).GetField("whereClause", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            typeof(DataExecutor).GetField("sqlConn", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return new Restore(config, before);
        }

        sealed class Restore : IDisposable
        {
            readonly string config, before;

            public Restore(string config, string before)
            {
                this.config = config;
                this.before = before;
            }

            public void Dispose()
            {
                // Null means no file existed before, so none is left behind.
                if (before == null)
                {
                    File.Delete(config);
                }
                else
                {
                    File.WriteAllText(config, before);
                }
            }
        }
    }
}
