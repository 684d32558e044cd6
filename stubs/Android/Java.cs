// Stands in for the Java interop part of the Android API (Java.Lang, Java.Util, Java.Interop bindings).
using System;

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
        public Object()
        {
        }
    }

    /// <summary>
    /// A Java string handed to .NET code as a Java.Lang.Object (task results, script values).
    /// </summary>
    internal sealed class JavaString : Object
    {
        readonly string value;

        internal JavaString(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value;
        }
    }
}

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        static Locale setDefault;

        readonly string language;
        readonly string country;

        public Locale(string language, string country)
        {
            this.language = language;
            this.country = country;
        }

        /// <summary>
        /// The phone's locale: the one set, else the LANG setting of the machine (en_US when none).
        /// </summary>
        public static Locale Default
        {
            get
            {
                if (setDefault != null)
                {
                    return setDefault;
                }
                string lang = Environment.GetEnvironmentVariable("LANG");
                if (string.IsNullOrEmpty(lang) || lang == "C" || lang.StartsWith("C.") || lang == "POSIX")
                {
                    return new Locale("en", "US");
                }
                string name = lang.Split('.', '@')[0];
                string[] parts = name.Split('_', '-');
                return new Locale(parts[0], parts.Length > 1 ? parts[1] : "");
            }
            set
            {
                setDefault = value;
            }
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(country) ? language : language + "_" + country;
        }
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
