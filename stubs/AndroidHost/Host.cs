// Stands in for Android starting the app and for its window: the process with its main thread and loop,
// MainApplication and the launcher MainActivity with their lifecycle, the screen (shown as text) and a person's
// input (taps, swipes, typing, hardware keys, scanner broadcasts, a paired Bluetooth scanner). Calls from other
// threads run on the main thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidHUD;
using CYLATRO.WMS.MobileApp.Xamarin.Android;
using GalaSoft.MvvmLight.Ioc;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    public sealed class Host : MessageQueue.IIdleHandler
    {
        private const string SerialPortProfile = "00001101-0000-1000-8000-00805f9b34fb";

        private readonly TextWriter output;
        private readonly List<object> dialogs = new List<object>();
        private List<Page> attachedPages = new List<Page>();
        private Thread mainThread;
        private Handler handler;
        private MainActivity activity;
        private bool running;
        private int idleCount;
        private int poolThreadsBefore;
        private int toastMark;
        private int commandDepth;
        private string shownState;

        /// <summary>
        /// Screens that change by themselves (not after a command) are written to output.
        /// </summary>
        public Host(TextWriter output = null)
        {
            this.output = output;
        }

        public List<Exception> Crashes { get; } = new List<Exception>();

        /// <summary>
        /// The activity finished (the back key on the first page) and was destroyed.
        /// </summary>
        public bool Finished { get; private set; }

        /// <summary>
        /// Starts the app as Android does from the launcher, with its data in dataDir (null: ANDROID_DATA or the
        /// stand-in's default), and returns once it is idle.
        /// </summary>
        public void Start(string dataDir = null)
        {
            if (dataDir != null)
            {
                Directory.CreateDirectory(dataDir);
                System.Environment.SetEnvironmentVariable("ANDROID_DATA", Path.GetFullPath(dataDir));
            }

            var ready = new ManualResetEventSlim();
            this.poolThreadsBefore = PoolThreadsAtWork();
            this.running = true;
            this.Finished = false;
            this.commandDepth = 1;
            this.mainThread = new Thread(() =>
            {
                Looper.PrepareMainLooper();
                this.handler = new Handler(Looper.MainLooper);
                Looper.MainLooper.Queue.AddIdleHandler(this);
                this.handler.Post(this.Launch);
                ready.Set();
                while (this.running)
                {
                    try
                    {
                        Looper.Loop();
                    }
                    catch (Exception e)
                    {
                        this.Crash(e);
                    }
                }
            });
            this.mainThread.Name = "main";
            this.mainThread.IsBackground = true;
            this.mainThread.Start();
            ready.Wait();
            this.WaitIdle();
            this.OnMain(() => this.commandDepth--);
        }

        /// <summary>
        /// Closes the activity, ends the main loop and drops what the process kept, so a later Start begins as
        /// a fresh process.
        /// </summary>
        public void Stop()
        {
            if (!this.running)
            {
                return;
            }

            this.OnMain(this.Finish);
            this.WaitIdle();
            this.OnMain(() =>
            {
                this.running = false;
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
                MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
                while (PopupNavigation.Instance.PopupStack.Count > 0)
                {
                    PopupNavigation.Instance.PopAsync();
                }

                Looper.MainLooper.Quit();
            });
            this.mainThread.Join();
            global::Android.OS.Process.KillProcess(global::Android.OS.Process.MyPid());
            SimpleIoc.Default.Reset();
            Application.ClearCurrent();
            AndHUD.Shared.Dismiss();
            this.dialogs.Clear();
            this.attachedPages.Clear();
        }

        /// <summary>
        /// One command line as a person types it; returns what to show, or null after quit.
        /// </summary>
        public string Execute(string line)
        {
            string[] parts = (line ?? string.Empty).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string command = parts.Length > 0 ? parts[0].ToLowerInvariant() : string.Empty;
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            string reply;
            switch (command)
            {
                case "":
                    return this.Screen();
                case "tap":
                    reply = this.Tap(rest) ? null : $"Nothing to tap: {rest}" + (this.OnMain(() => this.dialogs.Count > 0 || AndHUD.Shared.ShownStatus != null) ? " (a dialog is open)" : string.Empty);
                    break;
                case "type":
                    // A field of several words is quoted: type "Adresse (URL)" Fake
                    string[] field = rest.StartsWith('"') ? rest.Substring(1).Split('"', 2) : rest.Split(' ', 2);
                    reply = this.Type(field[0], field.Length > 1 ? field[1].Trim() : string.Empty) ? null : this.Refused(field[0]);
                    break;
                case "scan":
                    // scan <code>, scan newland <status> <code>, scan bluetooth <code>
                    string[] scanner = rest.Split(' ', 3);
                    if (scanner[0] == "newland" && scanner.Length == 3)
                    {
                        this.ScanNewland(scanner[2], scanner[1]);
                        reply = null;
                    }
                    else if (scanner[0] == "bluetooth" && scanner.Length > 1)
                    {
                        reply = this.ScanBluetooth(rest.Substring(scanner[0].Length + 1)) ? null : "No Bluetooth scanner is connected";
                    }
                    else
                    {
                        this.Scan(rest);
                        reply = null;
                    }

                    break;
                case "scroll":
                    reply = this.Scroll() ? null : "No list to scroll";
                    break;
                case "slide":
                    reply = int.TryParse(rest, out int number) && this.Slide(number) ? null : $"No slide: {rest}";
                    break;
                case "pair":
                    string[] device = rest.Split(' ', 2);
                    this.Pair(device[0], device.Length > 1 ? device[1].Trim() : null);
                    reply = null;
                    break;
                case "back":
                    this.Back();
                    if (this.Finished)
                    {
                        return "The activity finished (back on the app's first page), as on Android; the host ends.";
                    }

                    reply = null;
                    break;
                case "menu":
                    this.Menu();
                    reply = null;
                    break;
                case "longback":
                    this.LongBack();
                    reply = null;
                    break;
                case "quit":
                    this.Stop();
                    return null;
                default:
                    return $"Unknown command: {line.Trim()} (tap <text>, type <field> <text>, scan <code>, scroll, slide <n>, pair <address> <name>, back, longback, menu, quit)";
            }

            return reply == null ? this.Screen() : reply + System.Environment.NewLine + this.Screen();
        }

        /// <summary>
        /// Taps the open dialog's choice, the popup's, the menu's or the page's element whose text contains
        /// text (an equal text first). False when there is none.
        /// </summary>
        public bool Tap(string text)
        {
            return this.Input(() =>
            {
                if (this.dialogs.Count > 0)
                {
                    return this.AnswerDialog(text);
                }

                if (AndHUD.Shared.ShownStatus != null)
                {
                    return false;
                }

                Item item = Find(this.Items(false).Where(i => i.Tap != null), text);
                item?.Tap();
                return item != null;
            });
        }

        /// <summary>
        /// Types text into the entry found by its placeholder, label or name and completes it as the Enter key
        /// does. False when there is none, or a view laid over it takes the taps (a person can't type into it).
        /// </summary>
        public bool Type(string field, string text)
        {
            return this.Input(() =>
            {
                if (this.dialogs.Count > 0 || AndHUD.Shared.ShownStatus != null)
                {
                    return false;
                }

                Item item = this.FindEntry(field);
                if (item == null || Screens.Cover(item.Entry) != null)
                {
                    return false;
                }

                item.Entry.Text = text;
                item.Entry.SendCompleted();
                return true;
            });
        }

        /// <summary>
        /// The hand-held's scanner: the broadcast DefaultBarcodeScanReceiver listens for.
        /// </summary>
        public void Scan(string code)
        {
            this.Input(() =>
            {
                this.activity.SendBroadcast(new Intent(DefaultBarcodeScanReceiver.IntentAction).PutExtra("barcode_string", code));
                return true;
            });
        }

        /// <summary>
        /// The Newland scanner's broadcast (NewlandBarcodeScanReceiver), with the scan's status.
        /// </summary>
        public void ScanNewland(string code, string status)
        {
            this.Input(() =>
            {
                this.activity.SendBroadcast(new Intent(NewlandBarcodeScanReceiver.ReceiverIntentAction).PutExtra("SCAN_BARCODE1", code).PutExtra("SCAN_STATE", status));
                return true;
            });
        }

        /// <summary>
        /// A paired Bluetooth scanner sends the barcode and a line end over the app's connection; false when no
        /// scanner is connected.
        /// </summary>
        public bool ScanBluetooth(string code)
        {
            return this.Input(() =>
            {
                List<BluetoothDevice> connected = BluetoothAdapter.DefaultAdapter?.BondedDevices.Where(d => d.IsConnected).ToList() ?? new List<BluetoothDevice>();
                connected.ForEach(d => d.Send(code + "\r\n"));
                return connected.Count > 0;
            });
        }

        /// <summary>
        /// Pairs a serial-port Bluetooth scanner as Android's Bluetooth settings do: the app's activity is paused
        /// while the settings are in front, the adapter bonds the device and announces the bond, then the app
        /// comes back. Its pages disappear on the pause and appear on the resume, as Forms sends them by default.
        /// </summary>
        public void Pair(string address, string name)
        {
            this.Input(() =>
            {
                this.activity.PerformPause();
                this.attachedPages.ForEach(page => page.SendDisappearing());
                var device = new BluetoothDevice(address, name, new ParcelUuid(Java.Util.UUID.FromString(SerialPortProfile)));
                BluetoothAdapter.DefaultAdapter.BondedDevices.Add(device);
                this.activity.SendBroadcast(new Intent(BluetoothDevice.ActionBondStateChanged).PutExtra(BluetoothDevice.ExtraBondState, (int)Bond.Bonded).PutExtra(BluetoothDevice.ExtraDevice, device));
                this.handler.Post(() =>
                {
                    this.activity.PerformResume();
                    this.attachedPages.ForEach(page => page.SendAppearing());
                });
                return true;
            });
        }

        /// <summary>
        /// A swipe up on the lists that take input: their last rows come into view. False when there is none.
        /// </summary>
        public bool Scroll()
        {
            return this.Input(() =>
            {
                if (this.dialogs.Count > 0 || AndHUD.Shared.ShownStatus != null)
                {
                    return false;
                }

                List<Item> lists = this.Items(false).Where(i => i.Scroll != null).ToList();
                lists.ForEach(i => i.Scroll());
                return lists.Count > 0;
            });
        }

        /// <summary>
        /// A swipe on the slide view that takes input, to the slide with the number (from 1). False when there is
        /// none.
        /// </summary>
        public bool Slide(int number)
        {
            return this.Input(() => this.dialogs.Count == 0 && AndHUD.Shared.ShownStatus == null
                && this.Items(false).FirstOrDefault(i => i.Slide != null)?.Slide(number) == true);
        }

        /// <summary>
        /// The back key: an open dialog takes it and closes, else it goes to the activity.
        /// </summary>
        public void Back()
        {
            this.Input(() =>
            {
                if (this.dialogs.Count > 0)
                {
                    this.CancelDialog();
                }
                else if (AndHUD.Shared.ShownStatus != null)
                {
                    Action cancel = AndHUD.Shared.ShownCancelCallback;
                    if (cancel != null)
                    {
                        AndHUD.Shared.Dismiss();
                        cancel();
                    }
                }
                else
                {
                    this.PressKey(Keycode.Back);
                    if (this.activity.IsFinishing)
                    {
                        this.Finish();
                    }
                }

                return true;
            });
        }

        public void Menu()
        {
            this.Input(() =>
            {
                this.PressKey(Keycode.Menu);
                return true;
            });
        }

        /// <summary>
        /// The back key held down: its first down, the repeat Android flags as a long press, then its up.
        /// </summary>
        public void LongBack()
        {
            this.Input(() =>
            {
                var down = new KeyEvent(KeyEventActions.Down, Keycode.Back);
                this.activity.DispatchKeyEvent(down);
                this.activity.DispatchKeyEvent(KeyEvent.ChangeTimeRepeat(down, 0, 1, KeyEventFlags.LongPress));
                this.activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, Keycode.Back));
                return true;
            });
        }

        /// <summary>
        /// The screen as text: page, menu when open, popups, dialogs, and the toasts since the last input.
        /// </summary>
        public string Screen()
        {
            return this.OnMain(() =>
            {
                var text = new StringBuilder();
                foreach (Item item in this.Items(true))
                {
                    if (item.Line != null)
                    {
                        text.AppendLine(item.Line);
                    }
                }

                foreach (object dialog in this.dialogs)
                {
                    if (dialog is AlertArguments alert)
                    {
                        text.AppendLine($"-- alert: {alert.Title}");
                        text.AppendLine($"  {alert.Message}");
                        text.AppendLine((alert.Accept != null ? $"  [{alert.Accept}] " : "  ") + $"[{alert.Cancel}]");
                    }
                    else if (dialog is ActionSheetArguments sheet)
                    {
                        text.AppendLine($"-- action sheet: {sheet.Title}");
                        foreach (string button in sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Where(b => b != null))
                        {
                            text.AppendLine($"  [{button}]");
                        }
                    }
                }

                if (AndHUD.Shared.ShownStatus != null)
                {
                    text.AppendLine($"-- progress: {AndHUD.Shared.ShownStatus}" + (AndHUD.Shared.ShownCancelCallback != null ? " (back cancels)" : string.Empty));
                }

                lock (global::Android.Widget.Toast.ShownTexts)
                {
                    foreach (string toast in global::Android.Widget.Toast.ShownTexts.Skip(this.toastMark))
                    {
                        text.AppendLine($"toast: {toast}");
                    }
                }

                return text.ToString().TrimEnd();
            });
        }

        /// <summary>
        /// Waits until the screen shows text; false after timeout.
        /// </summary>
        public bool WaitFor(string text, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!this.Screen().Contains(text, StringComparison.OrdinalIgnoreCase))
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }

                Thread.Sleep(50);
            }

            return true;
        }

        /// <summary>
        /// Waits until the main loop ran no message and the thread pool did no work for quietMs (awaits and HTTP
        /// answers come back as messages), at most timeoutMs.
        /// </summary>
        public void WaitIdle(int quietMs = 400, int timeoutMs = 15000)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < timeoutMs)
            {
                int before = this.OnMain(() => this.idleCount);
                bool poolBusy = false;
                for (int waited = 0; waited < quietMs; waited += 50)
                {
                    Thread.Sleep(50);
                    poolBusy |= PoolThreadsAtWork() > this.poolThreadsBefore + BluetoothReaders(out bool unread) || unread;
                }

                int after = this.OnMain(() => this.idleCount);

                // The first reading's own message leaves one idle pass behind it; work running on the thread
                // pool (a request, the demo data being made) comes back to the main thread later.
                if (after - before <= 1 && !poolBusy)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// A connected Bluetooth scanner's reader keeps a pool thread polling its socket; bytes the scanner sent and
        /// the reader has not taken yet are work still to come (unread).
        /// </summary>
        private static int BluetoothReaders(out bool unread)
        {
            List<BluetoothDevice> devices = BluetoothAdapter.DefaultAdapter?.BondedDevices.ToList() ?? new List<BluetoothDevice>();
            unread = devices.Any(d => d.HasUnreadInput);
            return devices.Count(d => d.IsConnected);
        }

        /// <summary>
        /// Pool threads at work, the caller's (a test runner's) included.
        /// </summary>
        private static int PoolThreadsAtWork()
        {
            ThreadPool.GetAvailableThreads(out int available, out int ports);
            ThreadPool.GetMaxThreads(out int max, out ports);
            return max - available;
        }

        /// <summary>
        /// Android draws when the main thread has nothing to do: pages that came on screen get Appearing,
        /// those that left get Disappearing.
        /// </summary>
        bool MessageQueue.IIdleHandler.QueueIdle()
        {
            this.idleCount++;
            this.Render();
            return true;
        }

        /// <summary>
        /// The first item whose key is text, else the first (by rank) whose key contains it; with text#n the n-th
        /// of the items equal to that one.
        /// </summary>
        private static Item Find(IEnumerable<Item> items, string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }

            int hash = text.LastIndexOf('#');
            int nth = hash > 0 && int.TryParse(text.Substring(hash + 1), out int n) && n > 0 ? n : 0;
            text = nth > 0 ? text.Substring(0, hash) : text;
            List<Item> list = items.Where(i => i.Key != null).ToList();
            Item first = list.FirstOrDefault(i => string.Equals(i.Key.Trim(), text, StringComparison.OrdinalIgnoreCase))
                ?? list.OrderBy(i => i.Rank).FirstOrDefault(i => i.Key.Contains(text, StringComparison.OrdinalIgnoreCase));
            return first == null || nth <= 1 ? first : list.Where(i => i.Key == first.Key && i.Rank == first.Rank).ElementAtOrDefault(nth - 1);
        }

        /// <summary>
        /// The entry that takes input found by its placeholder, label or name.
        /// </summary>
        private Item FindEntry(string field)
        {
            List<Item> entries = this.Items(false).Where(i => i.Entry != null).ToList();
            return Find(entries, field) ?? entries.FirstOrDefault(i => Screens.HasName(i.Entry, field));
        }

        /// <summary>
        /// Why text can't be typed into the field: there is no entry, or a view laid over it takes the taps.
        /// </summary>
        private string Refused(string field)
        {
            Xamarin.Forms.View cover = this.OnMain(() => this.FindEntry(field) is Item item ? Screens.Cover(item.Entry) : null);
            return cover == null ? $"No entry: {field}" : $"{field} can't be typed into: {cover.AutomationId} lies over it; tap {cover.AutomationId} instead";
        }

        private static string Describe(Page page)
        {
            return string.IsNullOrEmpty(page.Title) ? page.GetType().Name : $"{page.Title} [{page.GetType().Name}]";
        }

        private static Page TopPage(Page page)
        {
            while (true)
            {
                switch (page)
                {
                    case MasterDetailPage masterDetail:
                        page = masterDetail.Detail;
                        break;
                    case IPageContainer<Page> container when container.CurrentPage != null:
                        page = container.CurrentPage;
                        break;
                    default:
                        return page;
                }
            }
        }

        private static Page Menu(Page page)
        {
            switch (page)
            {
                case MasterDetailPage masterDetail when masterDetail.IsPresented:
                    return masterDetail.Master;
                default:
                    return null;
            }
        }

        private static void Attach(Page page, List<Page> pages)
        {
            if (page == null)
            {
                return;
            }

            pages.Add(page);
            switch (page)
            {
                case MasterDetailPage masterDetail:
                    Attach(masterDetail.Master, pages);
                    Attach(masterDetail.Detail, pages);
                    break;
                case IPageContainer<Page> container:
                    Attach(container.CurrentPage, pages);
                    break;
            }
        }

        private void Launch()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => this.dialogs.Add(alert));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => this.dialogs.Add(sheet));
            var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            application.OnCreate();
            this.activity = new MainActivity();
            this.activity.PerformCreate(null);
            this.activity.PerformStart();
            this.activity.PerformResume();
        }

        private void Render()
        {
            Page main = Application.Current?.MainPage;
            var pages = new List<Page>();
            Attach(main, pages);
            pages.AddRange(PopupNavigation.Instance.PopupStack);
            List<Page> previous = this.attachedPages;
            this.attachedPages = pages;
            foreach (Page page in previous.Where(p => !pages.Contains(p)))
            {
                page.SendDisappearing();
            }

            // The window is the screen: its pages are laid out to it, a page that came in by its parent.
            Size screen = Device.Info.ScaledScreenSize;
            foreach (IMasterDetailPageController masterDetail in pages.OfType<MasterDetailPage>())
            {
                masterDetail.DetailBounds = new Rectangle(Point.Zero, screen);
                masterDetail.MasterBounds = new Rectangle(0, 0, Math.Min(screen.Width - 56, 320), screen.Height);
            }

            foreach (Page root in pages.Where(p => p == main || p is PopupPage).ToList())
            {
                if (root.Width != screen.Width || root.Height != screen.Height)
                {
                    root.Layout(new Rectangle(Point.Zero, screen));
                }
            }

            foreach (Page page in pages)
            {
                page.IsPlatformEnabled = true;
                if (page.Width < 0 && page.Parent is Page parent && parent.Width >= 0)
                {
                    parent.ForceLayout();
                }

                if (!previous.Contains(page))
                {
                    page.SendAppearing();
                }
            }

            string state = main == null ? null : $"{TopPage(main).GetHashCode()} {Menu(main) != null} {PopupNavigation.Instance.PopupStack.Count} {this.dialogs.Count} {AndHUD.Shared.ShownStatus}";
            if (state != this.shownState)
            {
                this.shownState = state;
                if (this.commandDepth == 0 && this.output != null && main != null)
                {
                    lock (this.output)
                    {
                        this.output.WriteLine(this.Screen());
                    }
                }
            }
        }

        private void Finish()
        {
            if (!this.Finished)
            {
                this.Finished = true;
                this.activity.PerformPause();
                this.activity.PerformStop();
                this.activity.PerformDestroy();
            }
        }

        private void PressKey(Keycode key)
        {
            this.activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, key));
            this.activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, key));
        }

        private bool AnswerDialog(string text)
        {
            object dialog = this.dialogs[this.dialogs.Count - 1];
            if (dialog is AlertArguments alert)
            {
                var choices = new List<(string Text, bool Result)>();
                if (alert.Accept != null)
                {
                    choices.Add((alert.Accept, true));
                }

                choices.Add((alert.Cancel, false));
                Item choice = Find(choices.Select(c => new Item { Key = c.Text, Tap = () => alert.SetResult(c.Result) }), text);
                if (choice == null)
                {
                    return false;
                }

                this.dialogs.Remove(dialog);
                choice.Tap();
                return true;
            }

            var sheet = (ActionSheetArguments)dialog;
            string button = Find(sheet.Buttons.Append(sheet.Destruction).Append(sheet.Cancel).Select(b => new Item { Key = b }), text)?.Key;
            if (button == null)
            {
                return false;
            }

            this.dialogs.Remove(dialog);
            sheet.SetResult(button);
            return true;
        }

        private void CancelDialog()
        {
            object dialog = this.dialogs[this.dialogs.Count - 1];
            this.dialogs.Remove(dialog);
            if (dialog is AlertArguments alert)
            {
                alert.SetResult(false);
            }
            else
            {
                ((ActionSheetArguments)dialog).SetResult(null);
            }
        }

        /// <summary>
        /// Runs one input on the main thread and waits until the app is idle again.
        /// </summary>
        private bool Input(Func<bool> input)
        {
            bool done = this.OnMain(() =>
            {
                this.commandDepth++;
                lock (global::Android.Widget.Toast.ShownTexts)
                {
                    this.toastMark = global::Android.Widget.Toast.ShownTexts.Count;
                }

                try
                {
                    return input();
                }
                catch (Exception e)
                {
                    this.Crash(e);
                    return true;
                }
            });
            try
            {
                this.WaitIdle();
                return done;
            }
            finally
            {
                this.OnMain(() => this.commandDepth--);
            }
        }

        private T OnMain<T>(Func<T> function)
        {
            if (Thread.CurrentThread == this.mainThread)
            {
                return function();
            }

            if (!this.running)
            {
                throw new InvalidOperationException("The app is not running: Start it first.");
            }

            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                this.handler.Post(() =>
                {
                    try
                    {
                        result = function();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }

            if (error != null)
            {
                throw new InvalidOperationException(error.Message, error);
            }

            return result;
        }

        private void OnMain(Action action)
        {
            this.OnMain(() =>
            {
                action();
                return 0;
            });
        }

        /// <summary>
        /// An exception on the main thread ends an Android app; here it is shown and the loop goes on.
        /// </summary>
        private void Crash(Exception e)
        {
            this.Crashes.Add(e);
            if (this.output != null)
            {
                lock (this.output)
                {
                    this.output.WriteLine($"The app crashed: {e}");
                }
            }
        }

        /// <summary>
        /// What is on screen, top to bottom: the lines shown and what can be tapped or typed into. With
        /// everything, the page under the menu is listed too; else only what takes input (a popup covers the
        /// page and the menu, the open menu covers the page).
        /// </summary>
        private List<Item> Items(bool everything)
        {
            var items = new List<Item>();
            Page main = Application.Current?.MainPage;
            if (main == null)
            {
                items.Add(new Item { Line = "(no page)" });
                return items;
            }

            Page top = TopPage(main);
            Page menu = Menu(main);
            IReadOnlyList<PopupPage> popups = PopupNavigation.Instance.PopupStack;
            bool pageTakesInput = popups.Count == 0 && menu == null;
            if (everything || pageTakesInput)
            {
                items.Add(new Item { Line = $"== {Describe(top)}" });
                foreach (ToolbarItem toolbarItem in top.ToolbarItems)
                {
                    items.Add(new Item { Line = $"  [{toolbarItem.Text}] (toolbar)", Key = toolbarItem.Text, Tap = () => ((IMenuItemController)toolbarItem).Activate() });
                }

                Screens.Walk(top, items);
            }

            if (menu != null && (everything || popups.Count == 0))
            {
                items.Add(new Item { Line = "-- menu" });
                Screens.Walk(menu, items);
            }

            foreach (PopupPage popup in popups)
            {
                if (everything || popup == popups[popups.Count - 1])
                {
                    items.Add(new Item { Line = $"-- popup {Describe(popup)}" });
                    Screens.Walk(popup, items);
                }
            }

            return items;
        }
    }
}
