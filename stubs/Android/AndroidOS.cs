// Stand-in for Mono.Android's Android.OS types that PlattformSpecific.Android and the app head use: Bundle, Build.VERSION,
// Parcel/IParcelable, ParcelFileDescriptor; plain .NET over an in-memory value list and System.IO.
using System;
using System.Collections.Generic;
using System.IO;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        O = 26, R = 30
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in phone runs Android 11.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.R;
        }
    }

    /// <summary>Key/value map (saved instance state, intent extras).</summary>
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) PutAll(b); }

        public void PutString(string key, string value) => m_Values[key] = value;
        public void PutAll(Bundle b) { foreach (var kv in b.m_Values) m_Values[kv.Key] = kv.Value; }
        public string GetString(string key) => m_Values.TryGetValue(key, out var v) ? v as string : null;
        public object Get(string key) => m_Values.TryGetValue(key, out var v) ? v : null;
    }

    public enum ParcelableWriteFlags
    {
        None = 0
    }

    /// <summary>Sequential value container; values are read back in the order they were written.</summary>
    public sealed class Parcel : Java.Lang.Object
    {
        readonly List<object> m_Values = new List<object>();
        int m_Position;

        Parcel() { }

        object Read()
        {
            if (m_Position >= m_Values.Count)
                throw new InvalidOperationException("Parcel: read past the end (position " + m_Position + ")");
            return m_Values[m_Position++];
        }

        public void WriteString(string val) => m_Values.Add(val);
        public void WriteInt(int val) => m_Values.Add(val);
        public string ReadString() => (string)Read();
        public int ReadInt() => (int)Read();
    }

    // Android's runtime writes and reads a parcelable through these; nothing on the stand-in phone does.
    public interface IParcelable
    {
    }

    public interface IParcelableCreator
    {
    }

    [Flags]
    public enum ParcelFileMode
    {
        Append = 0x02000000, Truncate = 0x04000000, Create = 0x08000000,
        ReadOnly = 0x10000000, WriteOnly = 0x20000000, ReadWrite = 0x30000000
    }

    /// <summary>An open file; the stream is System.IO's.</summary>
    public class ParcelFileDescriptor : Java.Lang.Object
    {
        ParcelFileDescriptor(FileStream stream) { Stream = stream; }
        public FileStream Stream { get; private set; }

        public static ParcelFileDescriptor Open(Java.IO.File file, ParcelFileMode mode)
        {
            FileAccess access = (mode & ParcelFileMode.ReadWrite) == ParcelFileMode.ReadOnly ? FileAccess.Read
                : (mode & ParcelFileMode.ReadWrite) == ParcelFileMode.WriteOnly ? FileAccess.Write : FileAccess.ReadWrite;
            FileMode fm = (mode & ParcelFileMode.Create) != 0
                ? ((mode & ParcelFileMode.Truncate) != 0 ? FileMode.Create : FileMode.OpenOrCreate)
                : ((mode & ParcelFileMode.Truncate) != 0 ? FileMode.Truncate : FileMode.Open);
            var stream = new FileStream(file.Path, fm, access, FileShare.ReadWrite);
            if ((mode & ParcelFileMode.Append) != 0)
                stream.Seek(0, SeekOrigin.End);
            return new ParcelFileDescriptor(stream);
        }

        public void Close()
        {
            Stream?.Dispose();
            Stream = null;
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }
    }
}
