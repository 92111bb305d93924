/*
 * Compares thread keys by reference identity with the default hash; GallaVanMonitor uses it for
 * its per-request map.
 */
using System.Collections.Generic;
using System.Threading;


namespace GallaVan
{
    public class ThreadComparer : IEqualityComparer<Thread>
    {
        public int GetHashCode(Thread t1)
        {
            return t1.GetHashCode();
        }

        public bool Equals(Thread t1, Thread t2)
        {
            return t1 == t2;
        }
    }

}
