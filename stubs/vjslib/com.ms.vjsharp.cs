// Stands in for the J# runtime (vjslib): the com.ms.vjsharp.* helpers the converted SDK calls.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace com.ms.vjsharp.cor
{
    internal static class Targets
    {
        internal const AttributeTargets All = AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method
            | AttributeTargets.Constructor | AttributeTargets.Field;
    }

    /// <summary>The Java access/modifier flags of a member, as the J# compiler recorded them.</summary>
    [AttributeUsage(Targets.All, Inherited = false)]
    public sealed class JavaFlagsAttribute : Attribute
    {
        public JavaFlagsAttribute(int flags) { Flags = flags; }
        public int Flags { get; }
    }

    /// <summary>The Java throws clause: "count;pkg/Name;pkg/Name;".</summary>
    [AttributeUsage(Targets.All, Inherited = false)]
    public sealed class JavaThrownExceptionsAttribute : Attribute
    {
        public JavaThrownExceptionsAttribute(string exceptions) { Exceptions = exceptions; }
        public string Exceptions { get; }
    }

    /// <summary>Marks a type that was a Java interface.</summary>
    [AttributeUsage(Targets.All, Inherited = false)]
    public sealed class JavaInterfaceAttribute : Attribute
    {
    }

    /// <summary>The Java interfaces a type implements: "count;pkg/Name;".</summary>
    [AttributeUsage(Targets.All, Inherited = false)]
    public sealed class JavaInterfacesAttribute : Attribute
    {
        public JavaInterfacesAttribute(string interfaces) { Interfaces = interfaces; }
        public string Interfaces { get; }
    }
}

namespace com.ms.vjsharp.lang
{
    /// <summary>java.lang.Object members for CLR objects.</summary>
    public static class ObjectImpl
    {
        private static readonly MethodInfo shallowCopy =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Java Object.clone(): a shallow copy, or CloneNotSupportedException unless the object is Cloneable (ICloneable).</summary>
        public static object clone(object o)
        {
            if (!(o is ICloneable))
                throw new java.lang.CloneNotSupportedException(java.lang.Class.FromType(o.GetType()).getName());
            return shallowCopy.Invoke(o, null);
        }

        /// <summary>Java Object.toString(): class name, '@', hash code in hex.</summary>
        public static string jloToString(object o)
        {
            return java.lang.Class.FromType(o.GetType()).getName() + "@" + java.lang.Integer.toHexString(o.GetHashCode());
        }
    }

    /// <summary>java.lang.String members for CLR strings.</summary>
    public static class StringImpl
    {
        public static int hashCode(string s)
        {
            int h = 0;
            foreach (char c in s)
                h = unchecked(31 * h + c);
            return h;
        }

        /// <summary>Java String.equals: ordinal; a null s throws as in Java.</summary>
        public static bool equals(string s, object other)
        {
            return s.Equals(other);
        }

        public static string trim(string s)
        {
            int start = 0, end = s.Length;
            while (start < end && s[start] <= ' ') start++;
            while (end > start && s[end - 1] <= ' ') end--;
            return (start == 0 && end == s.Length) ? s : s.Substring(start, end - start);
        }
    }
}

namespace com.ms.vjsharp.util
{
    /// <summary>The stand-in's own helper: Java byte arrays are sbyte[]; the CLR APIs want bytes.</summary>
    internal static class SByteArrays
    {
        /// <summary>The same memory as b[off .. off+len), seen as bytes (no copy).</summary>
        internal static Span<byte> AsBytes(sbyte[] b, int off, int len)
        {
            return MemoryMarshal.AsBytes(new Span<sbyte>(b, off, len));
        }
    }
}
