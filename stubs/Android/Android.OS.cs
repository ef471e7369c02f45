// Stand-in for Mono.Android's Android.OS: Bundle, Build, Process, the data folder, and the main thread's Looper.
// The host declares its main thread with Looper.PrepareMainLooper(), posts to it with a Handler and runs it with
// Looper.Loop(); as under Xamarin.Android, the main thread's SynchronizationContext posts to that loop.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public interface IParcelable
    {
    }

    public interface IBinder
    {
    }

    public class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> values;

        public Bundle()
        {
            this.values = new Dictionary<string, object>();
        }

        public Bundle(Bundle other)
        {
            this.values = new Dictionary<string, object>(other.values);
        }

        public bool ContainsKey(string key)
        {
            return this.values.ContainsKey(key);
        }

        public int GetInt(string key)
        {
            return this.values.TryGetValue(key, out object value) && value is int number ? number : 0;
        }

        public string GetString(string key)
        {
            return this.values.TryGetValue(key, out object value) ? value as string : null;
        }

        public IParcelable GetParcelable(string key)
        {
            return this.values.TryGetValue(key, out object value) ? value as IParcelable : null;
        }

        internal void Put(string key, object value)
        {
            this.values[key] = value;
        }
    }

    public class ParcelUuid : Java.Lang.Object, IParcelable
    {
        public ParcelUuid(Java.Util.UUID uuid)
        {
            this.Uuid = uuid;
        }

        public Java.Util.UUID Uuid { get; }
    }

    public enum BuildVersionCodes
    {
        GingerbreadMr1 = 10,
        N = 24,
        P = 28
    }

    /// <summary>
    /// The device's identity, plain values the host may change.
    /// </summary>
    public static class Build
    {
        public static string Brand { get; set; } = "generic";

        public static string Model { get; set; } = "Stand-in";

        public static string Device { get; set; } = "standin";

        public static string Display { get; set; } = "standin-1";

        public static string Manufacturer { get; set; } = "Stand-in";

        public static string Product { get; set; } = "standin";

        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;

            public static string Release { get; set; } = "9";
        }
    }

    public static class Process
    {
        public static int MyPid()
        {
            return System.Environment.ProcessId;
        }

        /// <summary>
        /// Ends the app's process: what it kept in memory (registered receivers, loaded
        /// preferences) is dropped and its Bluetooth sockets close, so the next start begins as after a restart.
        /// </summary>
        public static void KillProcess(int pid)
        {
            // The pid is ignored and the host's process keeps running: only this stub's static
            // state is reset. Android kills the process with that id.
            Android.Content.Context.DropProcessState();
            Android.Bluetooth.BluetoothSocket.CloseAll();
        }
    }

    /// <summary>
    /// The data folder (/data on a device) is the environment variable ANDROID_DATA, read at each
    /// use; without it, a folder under the user's home.
    /// </summary>
    public static class Environment
    {
        public static Java.IO.File DataDirectory
        {
            get
            {
                string path = System.Environment.GetEnvironmentVariable("ANDROID_DATA");
                if (string.IsNullOrEmpty(path))
                {
                    path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), ".android-standin", "data");
                }

                return new Java.IO.File(path);
            }
        }
    }

    /// <summary>
    /// A thread's message loop. MyLooper is the calling thread's, MainLooper the one the host
    /// declared with PrepareMainLooper.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        [ThreadStatic]
        private static Looper current;

        private static Looper main;

        private Looper()
        {
            this.Queue = new MessageQueue();
        }

        public static Looper MainLooper => main;

        public MessageQueue Queue { get; }

        public static Looper MyLooper()
        {
            return current;
        }

        public static void Prepare()
        {
            // Replaces any looper the thread already has. Android throws when Prepare, or
            // PrepareMainLooper, is called a second time.
            current = new Looper();
        }

        /// <summary>
        /// Makes the calling thread the main thread.
        /// </summary>
        public static void PrepareMainLooper()
        {
            Prepare();
            main = current;
            SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(main));
        }

        /// <summary>
        /// Runs the calling thread's queue until Quit.
        /// </summary>
        public static void Loop()
        {
            // Without an earlier Prepare this throws NullReferenceException. Android throws a
            // RuntimeException saying the thread has no Looper.
            current.Queue.Run();
        }

        public void Quit()
        {
            this.Queue.Quit();
        }
    }

    /// <summary>
    /// Messages run in the order of their time, then of posting; idle handlers run whenever no
    /// message is due.
    /// </summary>
    public sealed class MessageQueue : Java.Lang.Object
    {
        private readonly object gate = new object();
        private readonly List<Message> messages = new List<Message>();
        private readonly List<IIdleHandler> idleHandlers = new List<IIdleHandler>();
        private bool quitting;
        private bool idleHandled;

        public interface IIdleHandler
        {
            /// <summary>
            /// Returns true to stay registered.
            /// </summary>
            bool QueueIdle();
        }

        public void AddIdleHandler(IIdleHandler handler)
        {
            lock (this.gate)
            {
                this.idleHandlers.Add(handler);
                this.idleHandled = false;
                Monitor.PulseAll(this.gate);
            }
        }

        public void RemoveIdleHandler(IIdleHandler handler)
        {
            lock (this.gate)
            {
                this.idleHandlers.Remove(handler);
            }
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (this.gate)
            {
                var message = new Message(action, System.Environment.TickCount64 + Math.Max(0, delayMillis));
                int index = this.messages.FindLastIndex(m => m.When <= message.When) + 1;
                this.messages.Insert(index, message);
                Monitor.PulseAll(this.gate);
            }
        }

        internal void Quit()
        {
            lock (this.gate)
            {
                this.quitting = true;
                Monitor.PulseAll(this.gate);
            }
        }

        internal void Run()
        {
            this.idleHandled = false;
            while (true)
            {
                Message next = null;
                IIdleHandler[] idle = null;
                lock (this.gate)
                {
                    if (this.quitting)
                    {
                        // The flag is reset and pending messages are kept, so the loop can run
                        // again. Android discards the queue on quit, and a quit looper accepts no
                        // more messages.
                        this.quitting = false;
                        return;
                    }

                    long now = System.Environment.TickCount64;
                    if (this.messages.Count > 0 && this.messages[0].When <= now)
                    {
                        next = this.messages[0];
                        this.messages.RemoveAt(0);
                        this.idleHandled = false;
                    }
                    else if (!this.idleHandled && this.idleHandlers.Count > 0)
                    {
                        idle = this.idleHandlers.ToArray();
                        this.idleHandled = true;
                    }
                    else
                    {
                        Monitor.Wait(this.gate, this.messages.Count > 0 ? (int)Math.Clamp(this.messages[0].When - now, 0, int.MaxValue) : Timeout.Infinite);
                        continue;
                    }
                }

                if (next != null)
                {
                    next.Action();
                    continue;
                }

                foreach (var handler in idle)
                {
                    if (!handler.QueueIdle())
                    {
                        this.RemoveIdleHandler(handler);
                    }
                }
            }
        }

        private sealed class Message
        {
            public Message(Action action, long when)
            {
                this.Action = action;
                this.When = when;
            }

            public Action Action { get; }

            public long When { get; }
        }
    }

    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
            this.Looper = looper ?? throw new ArgumentNullException(nameof(looper), "No main looper: the host prepares it with Looper.PrepareMainLooper()");
        }

        public Looper Looper { get; }

        public bool Post(Action action)
        {
            this.Looper.Queue.Enqueue(action, 0);
            // Always true here, even after Quit. Android returns false when the looper is
            // quitting.
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            this.Looper.Queue.Enqueue(action, delayMillis);
            return true;
        }
    }

    /// <summary>
    /// Awaits on the main thread come back to its loop.
    /// </summary>
    internal sealed class LooperSynchronizationContext : SynchronizationContext
    {
        private readonly Handler handler;

        public LooperSynchronizationContext(Looper looper)
        {
            this.handler = new Handler(looper);
        }

        public override void Post(SendOrPostCallback callback, object state)
        {
            this.handler.Post(() => callback(state));
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            if (Looper.MyLooper() == this.handler.Looper)
            {
                callback(state);
                return;
            }

            using (var done = new ManualResetEventSlim())
            {
                this.handler.Post(() =>
                {
                    try
                    {
                        callback(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}
