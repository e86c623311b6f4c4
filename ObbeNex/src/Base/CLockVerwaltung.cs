/*
 * Provides named, non-reentrant locks. CLockVerwaltungBase keeps one binary semaphore per key
 * string. TryLock tries to take the key's semaphore in its constructor and gives it back on
 * Dispose, so it is meant for a using block. Acquisition waits at most m_TryLockWait milliseconds
 * and on failure leaves a message of key plus configured lock text. A null or empty key means no
 * locking and always succeeds.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xamarin.Forms;

namespace ObbeNex.Base
{
    public class TryLock : IDisposable
    {
        public bool HasLock { get; private set; }
        private CLockVerwaltungBase m_Verwaltung;
        private string m_Key;
        public string m_Fehlermeldung;

        public TryLock(CLockVerwaltungBase _Verwaltung, string _Key)
        {
            m_Verwaltung = _Verwaltung;
            m_Key = _Key;

            // An empty key counts as held without touching the manager, and Dispose then skips the
            // release.
            if(String.IsNullOrEmpty(m_Key))
            {
                HasLock = true;
                return;
            }
            HasLock = m_Verwaltung.TryAquireLock(m_Key, out m_Fehlermeldung);
        }
        public void Dispose()
        {
            // Resetting HasLock makes a second Dispose a no-op instead of a second release.
            if (HasLock)
            {
                if (!String.IsNullOrEmpty(m_Key))
                    m_Verwaltung.ReleaseLock(m_Key);

                HasLock = false;
            }
        }
    }

    public class CLockVerwaltungBase
    {
        /// <summary>
        /// Semaphores are created on first use per key and never removed; access is guarded by
        /// locking the dictionary itself.
        /// </summary>
        private Dictionary<string, Semaphore> m_Semaphoren = new Dictionary<string, Semaphore>();
        private string m_LockMessage;

        public const int m_TryLockWait = 100;

        public CLockVerwaltungBase(string _LockMessage)
        {
            m_LockMessage = _LockMessage;
        }

        Semaphore GetSemaphore(string Key)
        {
            lock(m_Semaphoren)
            {
                Semaphore result;
                if (m_Semaphoren.TryGetValue(Key, out result))
                    return result;

                // Initial and maximum count 1 allow one holder per key. A Semaphore has no thread
                // affinity, so another thread may release it.
                result = new Semaphore(1, 1);
                m_Semaphoren.Add(Key, result);
                return result;
            }
        }

        public virtual bool TryAquireLock(string Key)
        {
            // Waits up to 100 ms and returns false on timeout.
            return GetSemaphore(Key).WaitOne(m_TryLockWait);
        }

        public bool TryAquireLock(string Key, out string Message)
        {
            Message = "";
            if (string.IsNullOrEmpty(Key))
                return true;

            if (TryAquireLock(Key))
                return true;

            // E.g. key "Kunde 7" and lock text "ist gesperrt" give "Kunde 7 ist gesperrt".
            Message = Key + " " + m_LockMessage;
            return false;
        }

        public virtual void ReleaseLock(string Key)
        {
            if (String.IsNullOrEmpty(Key))
                return;

            // Any exception from Release, such as releasing a semaphore already at its maximum
            // count, is swallowed.
            try
            {
                // The entry stays after release: a thread may still be waiting on this semaphore,
                // and the next request for the key must wait on the same one.
                GetSemaphore(Key).Release();
            }
            catch(Exception)
            {
            }
        }
    }
}
