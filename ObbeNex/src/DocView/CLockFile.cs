/*
 * Scoped lock on a file name, meant for a using block. The constructor tries to acquire the lock
 * from one static CLockVerwaltungBase shared by all instances, up to 50 times. HasLock with a
 * message also returns the lock manager's last result text. Dispose releases the lock only if it
 * was acquired.
 */
using System;
using ObbeNex.Base;
using System.Diagnostics;

namespace ObbeNex.DocView
{
	class CLockFile : IDisposable
	{
		static CLockVerwaltungBase LockVerwaltung = new CLockVerwaltungBase("gesperrt da bereits geöffnet");

		readonly string m_Filename;
		bool m_bHasLock;
		string m_strLockResult;

		public CLockFile(string _Filename)
		{
			m_Filename = _Filename;
			m_bHasLock = LockFile();
		}
		public void Dispose()
		{
			UnlockFile();
		}

		public bool HasLock()
		{
			return m_bHasLock;
		}

		public bool HasLock(out string Fehlermeldung)
		{
			Fehlermeldung = m_strLockResult;
			return HasLock();
		}

		// Kann man mit dem Debugger gut testen, indem 2 Exemplare der App gleichzeitig laufen
		bool LockFile()
		{
			DateTime Start = DateTime.Now;

			// The attempts run back to back with no wait between them.
			for (int i = 0; i < 50; i++)
			{
				if (LockVerwaltung.TryAquireLock(m_Filename, out m_strLockResult)) return true;
				// 50 mal versuchen lock zu erlangen
			}

			return false;
		}

		void UnlockFile()
		{
			if (m_bHasLock)
			{
				// The flag is cleared first, so a second Dispose doesn't release again.
				m_bHasLock = false;
				LockVerwaltung.ReleaseLock(m_Filename);
			}
		}
	}

}
