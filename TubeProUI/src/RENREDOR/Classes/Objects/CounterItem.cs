/*
 * Holds one Counter together with a DataSource.
 */
using System;

namespace RENREDOR.Classes.Objects
{
    [Serializable()]
    internal class CounterItem
    {
        public Counter counter;
        public DataSource dataSource;
    }
}
