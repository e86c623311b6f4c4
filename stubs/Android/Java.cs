// Stand-in for Mono.Android's Java.Lang, Java.IO and Java.Interop types that PlattformSpecific.Android uses
// (Java.Lang.Object with its Class, ICharSequence, Java.IO.File, [ExportField]), as plain .NET.
using System;

namespace Java.Lang
{
    /// <summary>Base of every Java peer; Class is Java's getClass().</summary>
    public class Object : IDisposable
    {
        public Class Class => new Class(GetType());
        public bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            IsDisposed = true;
        }
    }

    /// <summary>java.lang.Class of a .NET type (the Android callable wrapper's class).</summary>
    public sealed class Class : Object
    {
        public Class(Type type) { Type = type; }
        public Type Type { get; }
        public string Name => Type.FullName;
        public override string ToString() => "class " + Name;
    }

    public interface ICharSequence
    {
        int Length();
        string ToString();
    }
}

namespace Java.IO
{
    /// <summary>java.io.File: a path; the file itself is opened by the classes it is passed to.</summary>
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path ?? throw new ArgumentNullException(nameof(path)); }
        public string Path { get; }
        public override string ToString() => Path;
    }
}

namespace Java.Interop
{
    /// <summary>Marks a static method whose result Java sees as a static field (e.g. CREATOR).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
