/*
 * Runs the mobile app in demo mode through a host in end-to-end scenarios: each test starts it in
 * the data folder, logs in a named user, then taps, scans, presses keys and pairs devices, and
 * asserts on the rendered screen text. The host, dataFolder, See and LogIn come from AppTests.
 * Tone and speech checks count only entries added during the test, because those lists are static.
 * Dispose swaps in a new default Bluetooth adapter so that pairing does not outlive the test.
 */
using System;
using System.IO;
using Android.Bluetooth;
using Android.Media;
using Android.Speech.Tts;
using AndroidHost;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    /// <summary>
    /// Dashboard, workflows, settings, scanners and keys, run in demo mode through the host.
    /// </summary>
    public class PlatformJobTests : AppTests
    {
        /// <summary>
        /// Passing start: false leaves starting to the tests. That lets SettingsStayAfterARestart
        /// stop the host and start it again on the same data folder.
        /// </summary>
        public PlatformJobTests() : base(start: false)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
            // Runs after the base cleanup and replaces the static default adapter. The device
            // paired in the Bluetooth test is then absent in the next test, which otherwise would
            // not show the empty paired-device list.
            BluetoothAdapter.DefaultAdapter = new BluetoothAdapter();
        }

        [Fact]
        public void DashboardWidgetMovesToTheTappedCell()
        {
            StartAndLogIn("admin");

            Assert.True(host.Tap("Picklisten"));
            Assert.Contains("-- popup SelectDashboardWidgetPosition", host.Screen());
            // Before any move, the widget's own colour sits at cell 0,0, which marks its current
            // position in the popup.
            Assert.Contains("[cell 0,0] #FFA1CDA8", host.Screen());
            // Picking one free-standing target cell and confirming swaps the widget with the one
            // already there.
            Assert.True(host.Tap("cell 1,0"));
            Assert.True(host.Tap("Übernehmen"));
            Assert.DoesNotContain("-- popup", host.Screen());

            // Picklisten took Pakete's cell and Pakete the old one.
            Assert.True(host.Tap("Picklisten"));
            // The marker colour has followed the widget to 1,0, and the former cell now shows the
            // neighbour's colour instead.
            Assert.Contains("[cell 1,0] #FFA1CDA8", host.Screen());
            Assert.Contains("[cell 0,0] #FFC2C2C2", host.Screen());

            // a range over several widgets hides the covered ones and asks for their new cells, Pakete's first
            Assert.True(host.Tap("cell 0,0"));
            // The second tap spans a range from 0,0 to 1,1 rather than a single cell.
            Assert.True(host.Tap("cell 1,1"));
            Assert.True(host.Tap("Übernehmen"));
            Assert.Contains("-- popup SelectDashboardWidgetPosition\n  Position: Pakete", host.Screen());
            Assert.DoesNotContain("Aufträge:", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void WorkflowOfTheShownArticleIsExecuted()
        {
            StartAndLogIn("admin");
            host.Menu();
            Assert.True(host.Tap("Info"));
            host.Scan("01-02-08");
            // Scan results arrive asynchronously, so WaitFor polls the screen instead of reading
            // it once.
            Assert.True(host.WaitFor("[ArtikelPage]"));

            Assert.True(host.Tap("Workflows"));
            Assert.Contains("-- popup WorkflowPage", host.Screen());
            Assert.True(host.Tap("Artikel_Ereignis_manuell"));
            Assert.True(host.WaitFor("toast: Workflow ausgeführt."));
            Assert.DoesNotContain("-- popup", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void UserWithoutTheWorkflowRightGetsNoWorkflowButton()
        {
            StartAndLogIn("keineWorkflows");
            host.Menu();
            Assert.True(host.Tap("Info"));
            host.Scan("01-02-08");
            Assert.True(host.WaitFor("[ArtikelPage]"));

            // The article page for a user without the workflow right is otherwise the same, but it
            // has no Workflows button.
            Assert.DoesNotContain("[Workflows]", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void SettingsStayAfterARestart()
        {
            StartAndLogIn("admin");
            host.Menu();
            Assert.True(host.Tap("Einstellungen"));
            Assert.True(host.Tap("Eingabe"));
            Assert.True(host.Tap("Boxenbestätigung"));
            Assert.True(host.Tap("Lagerplatzsortierung"));
            Assert.True(host.Tap("Absteigend"));
            host.Back();
            Assert.True(host.Tap("Dashboard"));
            Assert.True(host.Tap("Anzeigen"));
            Assert.True(host.Tap("Kreis"));
            host.Back();
            host.Back();
            // Turning Anzeigen off for Picklisten removes that widget from the dashboard, which
            // this checks before the restart.
            See("[DashboardPage]");
            Assert.DoesNotContain("Picklisten", host.Screen());

            // The stored token logs in again at the start.
            host.Stop();
            // The same folder is reused, and LogIn is not called here. The dashboard can only
            // appear if the stored settings and token are read back.
            host.Start(dataFolder);
            Assert.True(host.WaitFor("[DashboardPage]"));
            Assert.DoesNotContain("Picklisten", host.Screen());
            host.Menu();
            Assert.True(host.Tap("Einstellungen"));
            Assert.True(host.Tap("Eingabe"));
            Assert.Contains("- Boxenbestätigung | Box nach Ablauf der Zeit automatisch bestätigen. | on", host.Screen());
            Assert.Contains("- Nachschub | Sortierung | Lagerplatzsortierung", host.Screen());
            Assert.Contains("- Reihenfolge | Absteigend", host.Screen());
            host.Back();
            Assert.True(host.Tap("Dashboard"));
            // The Picklisten section must keep both the hidden state and the Kreis chart type.
            Assert.Contains("# Picklisten\n  - Anzeigen | Widget im Dashboard anzeigen. | off\n  - Diagrammtyp | Balken- oder Kreisdiagramm. | Kreis", host.Screen());
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void ScannerBroadcastsAndKeysReachTheCurrentPage()
        {
            StartAndLogIn("admin");
            host.Menu();
            Assert.Contains("-- menu", host.Screen());
            host.Menu();
            Assert.DoesNotContain("-- menu", host.Screen());
            // A long back press opens the same menu as the menu key.
            host.LongBack();
            Assert.Contains("-- menu", host.Screen());
            Assert.True(host.Tap("Info"));

            host.Scan("01-02-08");
            Assert.True(host.WaitFor("- Artikelname | Crosstrainer"));
            host.Back();
            Assert.True(host.WaitFor("[SearchPage]"));

            // The Newland scanner's broadcast, sent only with the status ok.
            host.ScanNewland("01-02-09", "fail");
            // The fail broadcast must be ignored: the page stays on search and does not show the
            // article.
            Assert.Contains("[SearchPage]", host.Screen());
            host.ScanNewland("01-02-09", "ok");
            Assert.True(host.WaitFor("- Artikelname | Fitnesstracker"));
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void UnknownArticleIsReportedWithErrorToneAndSpeech()
        {
            StartAndLogIn("admin");
            host.Menu();
            Assert.True(host.Tap("Info"));
            // The sound lists only grow, so their lengths are recorded first. For example, if 3
            // tones exist before the scan and 5 after, GetRange(3, 2) checks only the two new
            // ones.
            int tones = ToneGenerator.PlayedTones.Count;
            int spoken = TextToSpeech.SpokenTexts.Count;

            host.Scan("gibt-es-nicht");
            Assert.True(host.WaitFor("toast: Nicht gefunden."));
            Assert.Contains(Tone.PropNack, ToneGenerator.PlayedTones.GetRange(tones, ToneGenerator.PlayedTones.Count - tones));
            Assert.Contains("Nicht gefunden.", TextToSpeech.SpokenTexts.GetRange(spoken, TextToSpeech.SpokenTexts.Count - spoken));
            Assert.Empty(host.Crashes);
        }

        [Fact]
        public void PairedBluetoothScannerSendsBarcodesToTheCurrentPage()
        {
            StartAndLogIn("admin");
            host.Menu();
            Assert.True(host.Tap("Einstellungen"));
            Assert.True(host.Tap("Bluetooth"));
            See("Keine gekoppelten Geräte gefunden.");
            host.Pair("00:11:22:33:44:55", "Handscanner");
            See("- Handscanner");
            Assert.DoesNotContain("Keine gekoppelten Geräte gefunden.", host.Screen());
            Assert.True(host.Tap("Handscanner"));
            Assert.True(host.Tap("Verbinden"));
            Assert.True(host.WaitFor("- Handscanner | Verbunden"));
            Assert.True(host.WaitFor("toast: Verbunden mit Handscanner."));
            Assert.True(host.Tap("Handscanner"));
            Assert.True(host.Tap("Trennen"));
            // The trailing newline requires the entry to end right after the name, with no
            // connection status.
            Assert.True(host.WaitFor("- Handscanner\n"));

            // Auto-connect takes the last-used scanner again.
            Assert.True(host.Tap("Automatisch verbinden"));
            // Auto-connect reconnects to Handscanner without the user choosing it again.
            Assert.True(host.WaitFor("- Handscanner | Verbunden"));

            host.Menu();
            // The menu shows the connection state under Bluetooth.
            Assert.Contains("Bluetooth\n  Verbunden", host.Screen());
            Assert.True(host.Tap("Info"));
            Assert.True(host.ScanBluetooth("01-02-08"));
            Assert.True(host.WaitFor("- Artikelname | Crosstrainer"));
            Assert.Empty(host.Crashes);
        }

        /// <summary>
        /// First start in the fresh data folder, then the user's login.
        /// </summary>
        private void StartAndLogIn(string user)
        {
            // Starts in the test's data folder, so LogIn runs against the freshly started app.
            host.Start(dataFolder);
            LogIn(user);
        }
    }
}
