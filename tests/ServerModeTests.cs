using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// The mobile server stand-in as its own process on a free loopback port (its dll is built into the test
    /// output folder by the project reference); started once for the test class, killed at the end.
    /// </summary>
    public sealed class MobileServerFixture : IDisposable
    {
        private Process process;

        public MobileServerFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            this.Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();
            this.Start();
        }

        public string Url { get; }

        /// <summary>
        /// The version the server sends with GET connection.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// A new server process knows none of the tokens the last one handed out.
        /// </summary>
        public void Restart()
        {
            this.Stop();
            this.Start();
        }

        public void Dispose()
        {
            this.Stop();
        }

        private void Start()
        {
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "MobileServer.dll"));
            start.ArgumentList.Add("--urls");
            start.ArgumentList.Add(this.Url);
            this.process = Process.Start(start);
            // Its log is read and dropped, so a full pipe never stops it.
            this.process.OutputDataReceived += (sender, e) => { };
            this.process.ErrorDataReceived += (sender, e) => { };
            this.process.BeginOutputReadLine();
            this.process.BeginErrorReadLine();

            using (var client = new HttpClient())
            {
                var watch = Stopwatch.StartNew();
                while (true)
                {
                    try
                    {
                        HttpResponseMessage response = client.GetAsync(this.Url + "/connection").Result;
                        if (response.StatusCode == HttpStatusCode.OK)
                        {
                            this.Version = response.Headers.GetValues("ServerVersion").First();
                            return;
                        }
                    }
                    catch (AggregateException)
                    {
                        // not listening yet
                    }

                    if (this.process.HasExited || watch.Elapsed > TimeSpan.FromSeconds(60))
                    {
                        this.Stop();
                        throw new InvalidOperationException($"The mobile server stand-in did not answer at {this.Url}.");
                    }

                    Thread.Sleep(100);
                }
            }
        }

        private void Stop()
        {
            if (!this.process.HasExited)
            {
                this.process.Kill(true);
            }

            this.process.WaitForExit();
            this.process.Dispose();
        }
    }

    /// <summary>
    /// Server mode: the app started through the host with a fresh data folder, against the mobile
    /// server stand-in.
    /// </summary>
    public class ServerModeTests : AppTests, IClassFixture<MobileServerFixture>
    {
        private readonly MobileServerFixture server;

        public ServerModeTests(MobileServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// The server's URL, its test and save lead to the login with the server's users; after login,
        /// Settings → server list shows the tested version and adds, edits and deletes a server.
        /// </summary>
        [Fact]
        public void ConfigureServerAndEditTheServerList()
        {
            ConfigureServer();
            EnterPassword();
            host.Menu();
            Assert.True(host.Tap("Einstellungen"));
            Assert.True(host.Tap("Server verwalten"));
            Assert.True(host.WaitFor("[MobileServerListPage]"));
            Assert.Contains($"- Mobile Server | {server.Url} ({server.Version})", host.Screen());
            Assert.True(host.Tap("Hinzufügen"));
            Assert.True(host.Type("Name", "Zweiter"));
            Assert.True(host.Type("Adresse", server.Url));
            Assert.True(host.WaitFor("-- alert: Test erfolgreich"));
            Assert.True(host.Tap("Speichern"));
            Assert.True(host.WaitFor($"- Zweiter | {server.Url} ({server.Version})"));

            Assert.True(host.Tap("Zweiter"));
            Assert.True(host.Type("Name", "Lager 2"));
            Assert.True(host.Tap("Speichern"));
            Assert.True(host.WaitFor("- Lager 2 |"));
            Assert.DoesNotContain("Zweiter", host.Screen());

            Assert.True(host.Tap("Löschen Lager 2"));
            Assert.DoesNotContain("Lager 2", host.Screen());
            Assert.Contains("- Mobile Server |", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// A wrong password is refused with the server's message; the right one opens the dashboard with
        /// the server's data and the menu.
        /// </summary>
        [Fact]
        public void LoginRefusesAWrongPasswordAndOpensTheDashboard()
        {
            ConfigureServer();

            Assert.True(host.Type("Passwort", "falsch"));
            Assert.True(host.WaitFor("toast: Benutzername oder Passwort ist falsch."));
            Assert.Contains("[LoginPage]", host.Screen());

            EnterPassword();
            Assert.True(host.WaitFor("Inventur: "));
            host.Menu();
            Assert.Contains("[Abmelden]", host.Screen());
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// The licence server's stand-in refuses every licence, so a serial-tracked article stops at the app's
        /// licence check.
        /// </summary>
        [Fact]
        public void SerialArticleStopsAtTheRefusedLicence()
        {
            ConfigureServer();
            EnterPassword();
            host.Menu();
            Assert.True(host.Tap("Plusbuchung"));
            Assert.True(host.Type("Artikelnummer", "AR201604113-SN-VK"));
            Assert.True(host.WaitFor("toast: Keine Lizenz für MHD und Charge."));
            Assert.Contains("[SelectArtikelPage]", host.Screen());
        }

        /// <summary>
        /// Logout leads to the login page; a stored token opens the dashboard at the next start; a token
        /// the server no longer knows (401) leads back to the login page with the session-expired message.
        /// </summary>
        [Fact]
        public void LogoutStoredTokenAndExpiredSession()
        {
            ConfigureServer();
            EnterPassword();
            host.Menu();
            Assert.True(host.Tap("Abmelden"));
            Assert.True(host.WaitFor("[LoginPage]"));

            EnterPassword();
            host.Stop();
            host = new Host();
            host.Start(dataFolder);
            Assert.True(host.WaitFor("[DashboardPage]"));
            Assert.DoesNotContain("[LoginPage]", host.Screen());

            server.Restart();
            host.Menu();
            Assert.True(host.Tap("Dashboard"));
            Assert.True(host.WaitFor("[LoginPage]"));
            Assert.True(host.WaitFor("toast: Ihre Sitzung ist abgelaufen. Bitte melden Sie sich erneut an."));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// First start: the server page; the stand-in's URL, its test and save lead to the login with its users.
        /// </summary>
        private void ConfigureServer()
        {
            ConfigureServer(server.Url);
            Assert.True(host.WaitFor("admin - Admin"));
            Assert.Contains("basisRechte - BasisRechte", host.Screen());
        }
    }
}
