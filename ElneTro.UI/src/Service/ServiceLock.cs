/*
 * Keeps time-limited locks in the data store, keyed by a LockType name and a value. IsLock treats
 * a lock as held while the seconds since CreatedAt do not exceed LifeTime, and deletes it once it
 * has expired. Add creates a lock or renews an existing one, while Unlock and ResetLock remove
 * locks.
 */
using ElneTro.Data;
using ElneTro.Data.DAO;
using System;
using ElneTro.UI.ViewModel;
using static ElneTro.Data.DataManagerFactory;

namespace ElneTro.UI.Service
{
    public static class ServiceLock
    {
        
        public static bool IsLock(LockType type, string value)
        {
            IDataManager db = Instance;

            var lck = db.Lock.Get(type.ToString(), value);
            if (lck == null)
            {
                return false;
            }
            else
            {
                // For example, a lock created at 10:00:00 with LifeTime 900 still holds at
                // 10:15:00 and is removed from 10:15:01 on.
                double dateDiff = DateTime.Now.Subtract(lck.CreatedAt).TotalSeconds;
                if (dateDiff <= lck.LifeTime)
                {
                    return true;
                }
                else
                {
                    db.Lock.Delete(type.ToString(), value);
                    return false;
                }
            }
        }

        public static void Unlock(LockType type, string value)
        {
            IDataManager db = Instance;

            var lck = db.Lock.Get(type.ToString(), value);
            if (lck != null)
            {
                db.Lock.Delete(type.ToString(), value);
            }
        }

        /// <summary>
        /// The lifetime defaults to 900 seconds. Passing null explicitly makes lifeTime.Value throw
        /// when a new lock is created.
        /// </summary>
        public static void Add(LockType type, string value, double? lifeTime = 900)
        {
            IDataManager db = Instance;

            var lck = db.Lock.Get(type.ToString(), value);

            if (lck == null)
            {
                db.Lock.Create(new Data.DAO.Lock
                {
                    CreatedAt = DateTime.Now,
                    Key = type.ToString(),
                    Value = value,
                    LifeTime = lifeTime.Value
                });
            }
            else
            {
                // Renewal restarts the clock but keeps the stored LifeTime, so the lifeTime
                // argument has no effect on an existing lock.
                lck.CreatedAt = DateTime.Now;
                db.Lock.Update(lck);
            }
        }

        public static void ResetLock()
        {
            IDataManager db = Instance;

            db.Lock.Reset();
        }

    }
}
