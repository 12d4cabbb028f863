/*
 * Compares VersionData by Version alone, so hashing collections treat same-numbered entries as
 * duplicates.
 */
using System;
using System.Collections.Generic;

namespace allatro
{
    class VersionDataComparer : IEqualityComparer<VersionData>
    {
        public bool Equals(VersionData x, VersionData y) => x.Version.Equals(y.Version);

        public int GetHashCode(VersionData obj) => obj.Version.GetHashCode();
    }
}
