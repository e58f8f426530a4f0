// Stands in for the J# runtime (vjslib): the java.lang types the converted SDK uses.
// Inside this namespace the class System shadows the System namespace, hence global::System.
using global::System.Collections.Concurrent;
using global::System.Globalization;
using global::System.Text;

namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        private readonly string detailMessage;

        public Throwable() { }
        public Throwable(string message) : base(message) { detailMessage = message; }

        public virtual string getMessage() { return detailMessage; }
        public virtual string getLocalizedMessage() { return getMessage(); }

        /// <summary>A C# catch sees the Java text.</summary>
        public override string Message { get { return getMessage() ?? base.Message; } }

        public override string ToString()
        {
            string name = Class.FromType(GetType()).getName();
            string message = getLocalizedMessage();
            return message != null ? name + ": " + message : name;
        }

        // Each overload writes through writeTrace, not through another virtual overload, so a subclass
        // that extends two overloads does not print its additions twice.
        public virtual void printStackTrace() { writeTrace(System.err.println); }
        public virtual void printStackTrace(java.io.PrintStream s) { writeTrace(s.println); }
        public virtual void printStackTrace(java.io.PrintWriter s) { writeTrace(s.println); }

        private void writeTrace(global::System.Action<string> println)
        {
            println(ToString());
            string trace = StackTrace;
            if (trace == null) return;
            foreach (string line in trace.Split('\n'))
                if (line.Trim().Length > 0)
                    println("\t" + line.Trim());
        }

        /// <summary>The plain shallow copy under Java's Object.clone (subclasses check Cloneable first).</summary>
        public new virtual object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }
        public IllegalStateException(string message) : base(message) { }
    }

    public class CloneNotSupportedException : Exception
    {
        public CloneNotSupportedException() { }
        public CloneNotSupportedException(string message) : base(message) { }
    }

    public sealed class Integer
    {
        private readonly int value;

        public Integer(int value) { this.value = value; }

        public static string toHexString(int i) { return ((uint)i).ToString("x", CultureInfo.InvariantCulture); }

        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }

    public sealed class StringBuffer
    {
        private readonly StringBuilder text = new StringBuilder();

        public StringBuffer append(string s) { lock (text) text.Append(s ?? "null"); return this; }
        public StringBuffer append(int i) { return append(i.ToString(CultureInfo.InvariantCulture)); }
        public StringBuffer append(object o) { return append(o == null ? "null" : o.ToString()); }

        public override string ToString() { lock (text) return text.ToString(); }
    }

    public sealed class System
    {
        private System() { }

        public static readonly java.io.PrintStream err = new java.io.PrintStream(() => global::System.Console.Error);

        /// <summary>Copies length elements; overlapping ranges of one array copy as if through a temporary.</summary>
        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            global::System.Array.Copy((global::System.Array)src, srcPos, (global::System.Array)dest, destPos, length);
        }
    }

    /// <summary>The class object of a type: one per type.</summary>
    public sealed class Class
    {
        private static readonly ConcurrentDictionary<global::System.Type, Class> classes =
            new ConcurrentDictionary<global::System.Type, Class>();

        private readonly global::System.Type type;

        private Class(global::System.Type type) { this.type = type; }

        public static Class FromType(global::System.Type type)
        {
            return classes.GetOrAdd(type, t => new Class(t));
        }

        /// <summary>Java's binary name: namespace-qualified, nested types joined with '$'.</summary>
        public string getName() { return type.FullName.Replace('+', '$'); }
    }
}
