// Stands in for the J# runtime (vjslib): the java.io types the converted SDK uses.
using System;
using System.Text;

namespace java.io
{
    /// <summary>
    /// Imitates the java.io types the SDK calls: an IOException, abstract byte streams whose bulk
    /// read and write fall back to per-byte calls, byte-array streams, a file path and two text
    /// printers.
    /// </summary>
    public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public abstract class InputStream
    {
        /// <summary>The next byte as 0..255, or -1 at end of stream.</summary>
        public abstract int read();

        public virtual int read(sbyte[] b) { return read(b, 0, b.Length); }

        /// <summary>Reads up to len bytes; -1 at end of stream. This default reads byte by byte.</summary>
        public virtual int read(sbyte[] b, int off, int len)
        {
            // Bad ranges throw ArgumentOutOfRangeException here, where Java's InputStream throws
            // IndexOutOfBoundsException.
            if (off < 0 || len < 0 || len > b.Length - off) throw new ArgumentOutOfRangeException(nameof(len));
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (sbyte)c;
            int n = 1;
            for (; n < len; n++)
            {
                c = read();
                if (c == -1) break;
                b[off + n] = (sbyte)c;
            }
            return n;
        }

        public virtual int available() { return 0; }
        public virtual void close() { }

        public new virtual object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public abstract class OutputStream
    {
        /// <summary>Writes the low 8 bits of b.</summary>
        public abstract void write(int b);

        public virtual void write(sbyte[] b) { write(b, 0, b.Length); }

        public virtual void write(sbyte[] b, int off, int len)
        {
            // As with reads, bad ranges throw ArgumentOutOfRangeException, not Java's
            // IndexOutOfBoundsException.
            if (off < 0 || len < 0 || len > b.Length - off) throw new ArgumentOutOfRangeException(nameof(len));
            for (int i = 0; i < len; i++) write(b[off + i]);
        }

        public virtual void flush() { }
        public virtual void close() { }

        public new virtual object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public class ByteArrayInputStream : InputStream
    {
        private readonly sbyte[] buf;
        private int pos;

        public ByteArrayInputStream(sbyte[] buf) { this.buf = buf; }

        public override int read()
        {
            lock (buf) return pos < buf.Length ? buf[pos++] & 0xff : -1;
        }

        public override int read(sbyte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new ArgumentOutOfRangeException(nameof(len));
            lock (buf)
            {
                // At the end of the array, a zero-length read gives 0 here, while Java's
                // ByteArrayInputStream gives -1.
                if (pos >= buf.Length) return len == 0 ? 0 : -1;
                int n = Math.Min(len, buf.Length - pos);
                Array.Copy(buf, pos, b, off, n);
                pos += n;
                return n;
            }
        }

        public override int available() { lock (buf) return buf.Length - pos; }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        private sbyte[] buf = new sbyte[32];
        private int count;

        private void ensure(int extra)
        {
            if (count + extra > buf.Length)
                Array.Resize(ref buf, Math.Max(buf.Length * 2, count + extra));
        }

        public override void write(int b)
        {
            lock (this) { ensure(1); buf[count++] = (sbyte)b; }
        }

        public override void write(sbyte[] b, int off, int len)
        {
            if (off < 0 || len < 0 || len > b.Length - off) throw new ArgumentOutOfRangeException(nameof(len));
            lock (this) { ensure(len); Array.Copy(b, off, buf, count, len); count += len; }
        }

        public int size() { lock (this) return count; }

        /// <summary>A new array holding the bytes written so far.</summary>
        public sbyte[] toByteArray()
        {
            lock (this) { sbyte[] copy = new sbyte[count]; Array.Copy(buf, copy, count); return copy; }
        }

        /// <summary>Forgets the bytes written; the buffer is reused.</summary>
        public void reset() { lock (this) count = 0; }
    }

    public class File
    {
        private readonly string path;

        public File(string path)
        {
            // A null path throws ArgumentNullException here, where Java's File throws
            // NullPointerException.
            this.path = path ?? throw new ArgumentNullException(nameof(path));
        }

        public string getPath() { return path; }
    }

    /// <summary>Text output over a TextWriter, or over a Stream as UTF-8; flushed after every call.</summary>
    public class PrintStream
    {
        private readonly Func<System.IO.TextWriter> target;

        public PrintStream(System.IO.TextWriter writer) { target = () => writer; }
        public PrintStream(System.IO.Stream stream)
        {
            var writer = new System.IO.StreamWriter(stream, new UTF8Encoding(false));
            target = () => writer;
        }

        /// <summary>Writes to whatever target() gives at each call (java.lang.System.err follows Console.Error).</summary>
        internal PrintStream(Func<System.IO.TextWriter> target) { this.target = target; }

        public virtual void print(string s) { lock (this) { var w = target(); w.Write(s ?? "null"); w.Flush(); } }
        public virtual void println(string s) { lock (this) { var w = target(); w.WriteLine(s ?? "null"); w.Flush(); } }
    }

    /// <summary>Text output over a TextWriter, or over a Stream as UTF-8; flushed after every call.</summary>
    public class PrintWriter
    {
        private readonly System.IO.TextWriter writer;

        public PrintWriter(System.IO.TextWriter writer) { this.writer = writer; }
        public PrintWriter(System.IO.Stream stream) { writer = new System.IO.StreamWriter(stream, new UTF8Encoding(false)); }

        public virtual void print(string s) { lock (writer) { writer.Write(s ?? "null"); writer.Flush(); } }
        public virtual void println(string s) { lock (writer) { writer.WriteLine(s ?? "null"); writer.Flush(); } }
    }
}
