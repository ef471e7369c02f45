using System;
using System.IO;
using AndroidHost;
using Xunit;

// The app keeps static state (ServiceProvider, Application.Current): tests that start it run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// The app as a person runs it in demo mode, started through the host with a fresh data folder.
    /// </summary>
    public class HostTests : AppTests
    {

        [Fact]
        public void DemoServerLoginShowsDashboardAndMenu()
        {
            ConfigureDemoServer();

            Assert.True(host.Type("Passwort", "pass"));
            Assert.True(host.WaitFor("[DashboardPage]"));
            host.Menu();
            Assert.Contains("-- menu", host.Screen());
            Assert.Contains("[Abmelden]", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void WrongPasswordShowsTheAlert()
        {
            ConfigureDemoServer();

            Assert.True(host.Type("Passwort", "falsch"));
            Assert.True(host.WaitFor("-- alert: Anmeldung fehlgeschlagen"));
            Assert.True(host.Tap("OK"));
            Assert.DoesNotContain("-- alert", host.Screen());
            Assert.Contains("[LoginPage]", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void LoginPageRightAfterTheFirstStartOpensTheServerList()
        {
            ConfigureDemoServer();

            Assert.True(host.Tap("Server hinzufügen"));
            Assert.True(host.WaitFor("[MobileServerListPage]"));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// First start: the server page; the URL Fake, its test and save lead to the login with the demo users.
        /// </summary>
        private void ConfigureDemoServer()
        {
            ConfigureServer("Fake");
            Assert.Contains("admin - Admin", host.Screen());
        }
    }
}
