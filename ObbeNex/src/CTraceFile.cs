/*
 * Appends text lines to a trace file in the app data folder, switched on or off by a persisted
 * integer setting. CTraceFileProperties loads that setting once, on first access to its Current,
 * and CTraceFile reads and writes it through the abstract UseTraceFile hooks of CTraceFileBase.
 * WriteLine, Reset and ReadContent return at once when tracing is off, lock on the instance, and
 * swallow any exception. Once the file grows past a size limit, WriteLine cuts it down to its last
 * part before appending.
 */
using ObbeNex.Base;
using System;
using System.IO;
using Acr.IO;
using ObbeNex.Data;

namespace ObbeNex
{
    public class CTraceFileProperties : CAppProperties
    {
        /// <summary>
        /// Nonzero means tracing is on; CTraceFile reads and writes it.
        /// </summary>
        public CAppPropertyInteger m_PropUseTraceFile;

        private CTraceFileProperties() : base("TraceFile")
        {
            m_PropUseTraceFile = new CAppPropertyInteger(this, "U", 0);
        }

        public static CTraceFileProperties Current => _Current.Value;
        /// <summary>
        /// Lazy with its default thread-safety mode runs CreateCurrent once even under concurrent
        /// first access, and LoadNow finishes before any caller gets the instance.
        /// </summary>
        private static Lazy<CTraceFileProperties> _Current = new Lazy<CTraceFileProperties>(CreateCurrent);

        private static CTraceFileProperties CreateCurrent()
        {
            var Result = new CTraceFileProperties();
            Result.LoadNow();
            return Result;
        }
    }

    public abstract class CTraceFileBase
    {
        public string TraceDateiname;

        public bool UseTraceFile
        {
            get => GetUseTraceFile();
            set => SetUseTraceFile(value);
        }

        protected abstract bool GetUseTraceFile();
        protected abstract void SetUseTraceFile(bool value);

        protected CTraceFileBase(string _TraceDateiname)
        {
            TraceDateiname = _TraceDateiname;
            m_Folder = Acr.IO.FileSystem.Current.AppData;
        }

        private IDirectory m_Folder;
        /// <summary>
        /// The file length test is only a cheap pre-check; the content is cut only when the text
        /// read back is itself longer than this limit.
        /// </summary>
        private int MaxTraceLength = 65536;
        /// <summary>
        /// Characters kept from the end when the file is cut, before trimming to the next full
        /// line.
        /// </summary>
        private int KeepLast = 1024;

        public IFile GetTracefile()
        {
            return m_Folder.CreateFile(TraceDateiname);
        }

        /// <summary>
        /// Example: with 70000 characters of content, the last 1024 are taken, everything up to and
        /// including the first newline in them is dropped so the kept part starts on a line, the
        /// file is truncated and rewritten with that tail, and then v plus a newline is appended.
        /// </summary>
        public void WriteLine(string v)
        {
            if (!UseTraceFile) return;

            // The lock covers read, truncate and append together, so another writer on this
            // instance cannot append between reading the content and rewriting it.
            lock (this)
            {
                // Any failure is dropped here, so tracing never throws to the caller.
                try
                {
                    IFile tf = GetTracefile();
                    if (tf.Exists && tf.Length > MaxTraceLength)
                    {
                        string content = ReadContent_NoLock();
                        if (content.Length > MaxTraceLength)
                        {
                            string stub = content.Substring(Math.Max(0, content.Length - KeepLast));
                            int first_nl = stub.IndexOf('\n');
                            // Without a newline in the tail the whole tail is kept, possibly
                            // starting mid-line.
                            if (first_nl >= 0) stub = stub.Substring(first_nl + 1);

                            using (var wstream = tf.Open(Acr.IO.FileMode.Truncate, Acr.IO.FileAccess.Write))
                            {
                                using (StreamWriter sw = new StreamWriter(wstream, new System.Text.UnicodeEncoding()))
                                {
                                    sw.Write(stub);
                                    sw.Flush();
                                }
                            }
                        }
                    }
                    using (var wstream = tf.Open(Acr.IO.FileMode.Append, Acr.IO.FileAccess.Write))
                    {
                        using (StreamWriter sw = new StreamWriter(wstream, new System.Text.UnicodeEncoding()))
                        {
                            sw.Write(v);
                            sw.Write("\n");
                            sw.Flush();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public void Reset()
        {
            if (!UseTraceFile) return;

            lock (this)
            {
                try
                {
                    using ((GetTracefile().Open(Acr.IO.FileMode.Truncate, Acr.IO.FileAccess.Write)))
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The caller holds the lock; a missing or unreadable file yields the empty string.
        /// </summary>
        private string ReadContent_NoLock()
        {
            try
            {
                using (var sr = GetTracefile().OpenText())
                {
                    return sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }
            return "";
        }

        public string ReadContent()
        {
            // Returns empty while tracing is off, even if a file from earlier exists.
            if (!UseTraceFile) return "";

            lock (this)
            {
                return ReadContent_NoLock();
            }
        }
    }

    public class CTraceFile : CTraceFileBase
    {
        protected override bool GetUseTraceFile()
        {
            // Reads the persisted flag on every call, so a toggle takes effect on the next
            // WriteLine.
            return CTraceFileProperties.Current.m_PropUseTraceFile.m_Value != 0;
        }

        protected override void SetUseTraceFile(bool value)
        {
            // SaveAsync is not awaited; the in-memory value changes at once and the save finishes
            // later.
            CTraceFileProperties.Current.m_PropUseTraceFile.m_Value = (value) ? 1 : 0;
            CTraceFileProperties.Current.SaveAsync();
        }

        private static CTraceFile _Current;

        public static CTraceFile Current
        {
            get
            {
                if (_Current == null)
                {
                    _Current = new CTraceFile();
                }

                return _Current;
            }
        }

        /// <summary>
        /// The file name is fixed, so all traces go to one file in the app data folder.
        /// </summary>
        private CTraceFile() : base("Trace.txt")
        {
        }
    }
}
