/*
 * Lets a sequence of driver containers be de-duplicated by driver: the comparer defers equality
 * and hashing to each container's Driver, and DistinctByDriver keeps one container per distinct
 * driver.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Devices
{
    class DriverContainerEqualityComparer<T> : EqualityComparer<T> where T : IDriverContainer
    {
        public override bool Equals(T x, T y)
        {
            return x.Driver.Equals(y.Driver);
        }

        public override int GetHashCode(T obj)
        {
            return obj.Driver.GetHashCode();
        }
    }

    public static class DriverContainerExtension
    {
        public static IEnumerable<T> DistinctByDriver<T>(this IEnumerable<T> sources) where T : IDriverContainer
        {
            return sources.Distinct(new DriverContainerEqualityComparer<T>());
        }
    }
}
