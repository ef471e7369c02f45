// Stand-in for the Java.* bindings of Mono.Android (Java.Lang, Java.IO, Java.Net, Java.Util): the members 003 calls.
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>
    /// Base of every bound Java type.
    /// </summary>
    public class Object : IDisposable
    {
        public Object()
        {
        }

        /// <summary>
        /// The handle and ownership are ignored here, and Dispose(bool) releases nothing, whereas
        /// in Mono.Android this constructor wraps an existing JNI reference and disposing releases
        /// it.
        /// </summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    /// <summary>
    /// Java exceptions surface in .NET as exceptions deriving from Throwable.
    /// </summary>
    public class Throwable : System.Exception
    {
        public Throwable()
        {
        }

        public Throwable(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The memory figures of the managed heap, in bytes.
    /// </summary>
    public class Runtime : Object
    {
        private static readonly Runtime runtime = new Runtime();

        private Runtime()
        {
        }

        public static Runtime GetRuntime()
        {
            return runtime;
        }

        public long TotalMemory()
        {
            // These figures come from the .NET garbage collector's heap, not from the Java heap
            // that Android's Runtime reports, so they track managed .NET allocations only.
            return Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false));
        }

        public long MaxMemory()
        {
            return GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        }

        public long FreeMemory()
        {
            return Math.Max(0, this.TotalMemory() - GC.GetTotalMemory(false));
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Throwable
    {
        public IOException(string message) : base(message)
        {
        }
    }

    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            // Path.GetFullPath also collapses . and .. segments, which Java's getAbsolutePath
            // leaves in the path.
            this.AbsolutePath = Path.GetFullPath(path);
        }

        public File(string parent, string child)
            : this(Path.Combine(parent, child))
        {
        }

        public string AbsolutePath { get; }
    }

    /// <summary>
    /// A character stream: Ready tells whether a read returns without blocking.
    /// </summary>
    public abstract class Reader : Java.Lang.Object
    {
        public abstract bool Ready();

        public abstract int Read(char[] buffer, int offset, int length);

        public abstract void Close();
    }

    /// <summary>
    /// Decodes a byte stream as UTF-8, as Android does by default.
    /// </summary>
    public class InputStreamReader : Reader
    {
        private readonly Stream stream;
        private readonly Decoder decoder = new UTF8Encoding(false).GetDecoder();
        private char[] pending = new char[0];
        private int pendingOffset;

        public InputStreamReader(Stream stream)
        {
            this.stream = stream;
        }

        public override bool Ready()
        {
            if (this.pendingOffset < this.pending.Length)
            {
                return true;
            }

            // A closed socket's stream fails, as Java's reader does on a closed stream.
            if (this.stream is PipeStream pipe)
            {
                return pipe.IsClosed ? throw new IOException("Stream closed") : pipe.Available > 0;
            }

            return this.stream.CanSeek && this.stream.Position < this.stream.Length;
        }

        /// <summary>
        /// Blocks until at least one character is there; returns -1 at the end of the stream.
        /// </summary>
        public override int Read(char[] buffer, int offset, int length)
        {
            while (this.pendingOffset >= this.pending.Length)
            {
                var bytes = new byte[Math.Max(length, 4)];
                int count = this.stream.Read(bytes, 0, bytes.Length);
                if (count <= 0)
                {
                    return -1;
                }

                var chars = new char[this.decoder.GetCharCount(bytes, 0, count)];
                this.decoder.GetChars(bytes, 0, count, chars, 0);
                this.pending = chars;
                this.pendingOffset = 0;
            }

            int read = Math.Min(length, this.pending.Length - this.pendingOffset);
            Array.Copy(this.pending, this.pendingOffset, buffer, offset, read);
            this.pendingOffset += read;
            return read;
        }

        public override void Close()
        {
            this.stream.Dispose();
        }
    }

    /// <summary>
    /// Reads a file while others (the log writer) keep it open.
    /// </summary>
    public class FileReader : InputStreamReader
    {
        public FileReader(File file)
            : base(new FileStream(file.AbsolutePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
        {
        }
    }

    public class BufferedReader : Reader
    {
        private readonly Reader reader;
        private int pushedBack = -1;

        public BufferedReader(Reader reader)
        {
            this.reader = reader;
        }

        public override bool Ready()
        {
            return this.pushedBack >= 0 || this.reader.Ready();
        }

        public override int Read(char[] buffer, int offset, int length)
        {
            if (this.pushedBack >= 0 && length > 0)
            {
                buffer[offset] = (char)this.pushedBack;
                this.pushedBack = -1;
                return 1;
            }

            return this.reader.Read(buffer, offset, length);
        }

        public Task<int> ReadAsync(char[] buffer)
        {
            return Task.Run(() => this.Read(buffer, 0, buffer.Length));
        }

        /// <summary>
        /// A line ends at LF, CR or CRLF; null at the end of the stream.
        /// </summary>
        public string ReadLine()
        {
            var line = new StringBuilder();
            var one = new char[1];
            while (this.Read(one, 0, 1) > 0)
            {
                if (one[0] == '\n')
                {
                    return line.ToString();
                }

                if (one[0] == '\r')
                {
                    // After a CR this reads the next character at once, so on a pipe it waits
                    // until that character arrives or the pipe closes; Java's BufferedReader
                    // returns the line at once and skips a following LF on its next read.
                    if (this.reader.Read(one, 0, 1) > 0 && one[0] != '\n')
                    {
                        this.pushedBack = one[0];
                    }

                    return line.ToString();
                }

                line.Append(one[0]);
            }

            return line.Length > 0 ? line.ToString() : null;
        }

        public Task<string> ReadLineAsync()
        {
            return Task.Run(() => this.ReadLine());
        }

        public override void Close()
        {
            this.reader.Close();
        }
    }

    /// <summary>
    /// A byte pipe: one side writes, the reader blocks until bytes are there or the pipe is closed.
    /// Available never blocks.
    /// </summary>
    internal sealed class PipeStream : Stream
    {
        private readonly object gate = new object();
        private readonly MemoryStream buffer = new MemoryStream();
        private long readPosition;
        private bool closed;

        public int Available
        {
            get
            {
                lock (this.gate)
                {
                    return (int)(this.buffer.Length - this.readPosition);
                }
            }
        }

        public bool IsClosed
        {
            get
            {
                lock (this.gate)
                {
                    return this.closed;
                }
            }
        }

        public void Write(string text)
        {
            this.Write(Encoding.UTF8.GetBytes(text));
        }

        public override void Write(byte[] data, int offset, int count)
        {
            lock (this.gate)
            {
                this.buffer.Seek(0, SeekOrigin.End);
                this.buffer.Write(data, offset, count);
                Monitor.PulseAll(this.gate);
            }
        }

        public override int Read(byte[] data, int offset, int count)
        {
            lock (this.gate)
            {
                while (this.buffer.Length == this.readPosition && !this.closed)
                {
                    Monitor.Wait(this.gate);
                }

                this.buffer.Position = this.readPosition;
                int read = this.buffer.Read(data, offset, count);
                this.readPosition += read;
                return read;
            }
        }

        protected override void Dispose(bool disposing)
        {
            lock (this.gate)
            {
                this.closed = true;
                Monitor.PulseAll(this.gate);
            }

            base.Dispose(disposing);
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => true;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get => throw new NotSupportedException();
            set => throw new NotSupportedException();
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();
    }
}

namespace Java.Net
{
    public class SocketException : Java.IO.IOException
    {
        public SocketException(string message) : base(message)
        {
        }
    }

    public class ConnectException : SocketException
    {
        public ConnectException(string message) : base(message)
        {
        }
    }

    public class SocketTimeoutException : Java.IO.IOException
    {
        public SocketTimeoutException(string message) : base(message)
        {
        }
    }
}

namespace Java.Util
{
    public class UUID : Java.Lang.Object
    {
        private readonly Guid value;

        private UUID(Guid value)
        {
            this.value = value;
        }

        public static UUID FromString(string name)
        {
            // Guid.Parse also accepts braced or unhyphenated forms and throws FormatException on
            // bad text, where Java's UUID.fromString throws IllegalArgumentException.
            return new UUID(Guid.Parse(name));
        }

        public override string ToString()
        {
            return this.value.ToString("D");
        }
    }

    /// <summary>
    /// The device's language and country; the default follows the host's culture (en_US when it
    /// has none), and the host may set another.
    /// </summary>
    public class Locale : Java.Lang.Object
    {
        private static Locale defaultLocale;

        public Locale(string language, string country)
        {
            this.Language = language;
            this.Country = country;
        }

        public static Locale Default
        {
            get
            {
                if (defaultLocale == null)
                {
                    var culture = System.Globalization.CultureInfo.CurrentCulture;
                    // A culture named without a region, such as fr, also gives en_US here rather
                    // than a French locale with no country; for zh-Hans-CN the country is taken
                    // after the last hyphen, giving zh_CN.
                    defaultLocale = culture.Name.Contains("-")
                        ? new Locale(culture.TwoLetterISOLanguageName, culture.Name.Substring(culture.Name.LastIndexOf('-') + 1))
                        : new Locale("en", "US");
                }

                return defaultLocale;
            }
            set
            {
                defaultLocale = value;
            }
        }

        public string Language { get; }

        public string Country { get; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(this.Country) ? this.Language : $"{this.Language}_{this.Country}";
        }
    }
}
