/*
 * Gives each derived service a _db property that reads DataManagerFactory.Instance on every
 * access.
 */
using ElneTro.Data;

namespace ElneTro.UI.Service
{
    public class AService
    {
        public ElneTro.Data.IDataManager _db
        {
            get
            {
                return DataManagerFactory.Instance;
            }
        }
    }
}
