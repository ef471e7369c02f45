using System;
using System.IO;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Base of the tests that run the app as a person does: the host in a fresh data folder, the server page, the
    /// login and the side menu.
    /// </summary>
    public abstract class AppTests : IDisposable
    {
        protected readonly string dataFolder;
        protected Host host = new Host();

        /// <param name="start">false for a test that sets up the device before the app starts</param>
        protected AppTests(bool start = true)
        {
            dataFolder = Path.Combine(Path.GetTempPath(), GetType().Name + "-" + Guid.NewGuid().ToString("N"));
            if (start)
            {
                host.Start(dataFolder);
            }
        }

        public virtual void Dispose()
        {
            host.Stop();
            Directory.Delete(dataFolder, true);
        }

        /// <summary>
        /// Waits for the text on the screen; a failure shows the screen.
        /// </summary>
        protected void See(string text)
        {
            Assert.True(host.WaitFor(text), host.Screen());
        }

        /// <summary>
        /// First start: the server page; the URL, its test and save lead to the login page.
        /// </summary>
        protected void ConfigureServer(string url)
        {
            See("[EnterMobileServerPage]");
            Assert.True(host.Type("Adresse", url));
            See("-- alert: Test erfolgreich");
            Assert.True(host.Tap("Speichern"));
            See("[LoginPage]");
        }

        /// <summary>
        /// The demo password, up to the dashboard.
        /// </summary>
        protected void EnterPassword()
        {
            Assert.True(host.Type("Passwort", "pass"));
            See("[DashboardPage]");
        }

        /// <summary>
        /// First start with the demo server (or the server at url) and the user's login.
        /// </summary>
        protected void LogIn(string user, string url = "Fake")
        {
            ConfigureServer(url);
            Assert.True(host.Tap(user + " - "));
            EnterPassword();
        }

        protected void OpenFromMenu(string button)
        {
            host.Menu();
            Assert.True(host.Tap(button));
        }

        /// <summary>
        /// Login of the user and the job from the side menu, up to its first page.
        /// </summary>
        protected void StartJob(string user, string menuEntry, string firstPage, string url = "Fake")
        {
            LogIn(user, url);
            OpenFromMenu(menuEntry);
            See(firstPage);
        }
    }
}
