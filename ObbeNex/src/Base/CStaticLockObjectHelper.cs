/*
 * Gives out one shared lock object per string key, creating it on the first request while holding
 * a global lock, so all callers that use the same key lock the same object. Entries are never
 * removed, and a null key makes the dictionary throw.
 */
using System.Collections.Generic;

namespace ObbeNex.Base
{
public class CStaticLockObjectHelper
    {
    private static IDictionary<string, object> LockObjects = new Dictionary<string, object>();
    private static object _lock = new object();

    public static object GetStaticLockObject(string Key)
        {
        lock (_lock)
            {
            if (!LockObjects.TryGetValue(Key, out object LockObj))
                {
                LockObj = new object();
                LockObjects.Add(Key, LockObj);
                }

            return LockObj;
            }
        }
    }
}
