// Stands in for the J# runtime (vjslib): the java.util types the converted SDK uses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using com.ms.vjsharp.util;

namespace java.util
{
    public interface Enumeration
    {
        bool hasMoreElements();
        object nextElement();
    }

    public class NoSuchElementException : java.lang.RuntimeException
    {
        public NoSuchElementException() { }
        public NoSuchElementException(string message) : base(message) { }
    }

    public class MissingResourceException : java.lang.RuntimeException
    {
        public MissingResourceException(string message) : base(message) { }
    }

    /// <summary>A synchronized growable list of objects.</summary>
    public class Vector : ICloneable
    {
        private List<object> items = new List<object>();

        public virtual void addElement(object o) { lock (items) items.Add(o); }

        public virtual bool contains(object o)
        {
            lock (items)
            {
                foreach (object e in items)
                    if (o == null ? e == null : o.Equals(e)) return true;
                return false;
            }
        }

        public virtual object elementAt(int index) { lock (items) return items[index]; }
        public virtual int size() { lock (items) return items.Count; }

        /// <summary>Walks the vector by index, so elements added meanwhile are seen.</summary>
        public virtual Enumeration elements() { return new VectorEnumeration(this); }

        /// <summary>Java's Vector.clone: a copy with its own element list (the elements are shared).</summary>
        public new virtual object MemberwiseClone()
        {
            var copy = (Vector)base.MemberwiseClone();
            lock (items) copy.items = new List<object>(items);
            return copy;
        }

        object ICloneable.Clone() { return MemberwiseClone(); }

        private sealed class VectorEnumeration : Enumeration
        {
            private readonly Vector vector;
            private int next;

            internal VectorEnumeration(Vector vector) { this.vector = vector; }

            public bool hasMoreElements() { return next < vector.size(); }

            public object nextElement()
            {
                lock (vector.items)
                {
                    if (next < vector.items.Count) return vector.items[next++];
                }
                throw new NoSuchElementException("Vector Enumeration");
            }
        }
    }

    /// <summary>An instant, in milliseconds since 1970-01-01T00:00:00Z.</summary>
    public class Date
    {
        private readonly long time;

        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long time) { this.time = time; }

        public virtual long getTime() { return time; }
        public virtual bool after(Date when) { return time > when.getTime(); }

        /// <summary>Java's "EEE MMM dd HH:mm:ss zzz yyyy", in UTC.</summary>
        public override string ToString()
        {
            // Java formats in the default time zone and prints that zone's short name; this stub
            // always uses UTC with the literal text UTC, so a time of 0 gives "Thu Jan 01 00:00:00
            // UTC 1970".
            return DateTimeOffset.FromUnixTimeMilliseconds(time).UtcDateTime
                .ToString("ddd MMM dd HH:mm:ss 'UTC' yyyy", CultureInfo.InvariantCulture);
        }
    }

    public sealed class Locale
    {
        private readonly string language;
        private readonly string country;

        private Locale(string language, string country)
        {
            this.language = language.ToLowerInvariant();
            this.country = country.ToUpperInvariant();
        }

        /// <summary>The locale of CultureInfo.CurrentCulture; the invariant culture gives language "".</summary>
        public static Locale getDefault()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            if (culture.Name.Length == 0) return new Locale("", "");
            string country = "";
            if (!culture.IsNeutralCulture)
            {
                try { country = new RegionInfo(culture.Name).TwoLetterISORegionName; }
                catch (ArgumentException) { }
            }
            return new Locale(culture.TwoLetterISOLanguageName, country);
        }

        public string getLanguage() { return language; }
        public string getCountry() { return country; }
    }

    public abstract class ResourceBundle
    {
        /// <summary>The value for key, or null when this bundle has none.</summary>
        protected abstract object handleGetObject(string key);

        public object getObject(string key)
        {
            object value = handleGetObject(key);
            if (value == null)
                throw new MissingResourceException("Can't find resource for bundle " + java.lang.Class.FromType(GetType()).getName()
                    + ", key " + key);
            return value;
        }

        public string getString(string key) { return (string)getObject(key); }
    }

    /// <summary>A bundle read from Java properties text (UTF-8): key=value or key: value lines; # and ! start comments.</summary>
    public class PropertyResourceBundle : ResourceBundle
    {
        private readonly Dictionary<string, object> lookup = new Dictionary<string, object>();

        public PropertyResourceBundle(java.io.InputStream stream)
        {
            var bytes = new List<byte>();
            sbyte[] buf = new sbyte[4096];
            int n;
            while ((n = stream.read(buf, 0, buf.Length)) > 0)
                bytes.AddRange(SByteArrays.AsBytes(buf, 0, n).ToArray());
            string text = new UTF8Encoding(false).GetString(bytes.ToArray());
            if (text.Length > 0 && text[0] == '\uFEFF') text = text.Substring(1);

            foreach (string rawLine in text.Split('\n'))
            {
                string line = rawLine.TrimEnd('\r').TrimStart(' ', '\t', '\f');
                if (line.Length == 0 || line[0] == '#' || line[0] == '!') continue;
                // Java ends the key at the first unescaped '=', ':' or whitespace, whichever comes
                // first, and also handles backslash escapes and continuation lines; this stub
                // takes the first '=' or ':' anywhere in the line and falls back to whitespace
                // only when there is neither, with no escapes, so "a b=c" gives key "a b" here but
                // key "a" with value "b=c" in Java.
                int sep = line.IndexOfAny(new[] { '=', ':' });
                if (sep < 0) sep = line.IndexOfAny(new[] { ' ', '\t', '\f' });
                string key = sep < 0 ? line : line.Substring(0, sep);
                string value = sep < 0 ? "" : line.Substring(sep + 1).TrimStart(' ', '\t', '\f');
                lookup[com.ms.vjsharp.lang.StringImpl.trim(key)] = value;
            }
        }

        protected override object handleGetObject(string key)
        {
            object value;
            return lookup.TryGetValue(key, out value) ? value : null;
        }
    }
}
