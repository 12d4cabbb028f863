/*
 * Derives a display name and a settings registry path from a version number. Versions below 33
 * have a year, equal to the version plus 1994, which appears in the name and forms the path. Later
 * versions use a V-prefixed number instead.
 */
using System;
namespace allatro
{
    class VersionData
    {
        private const int PROGRAM_VERSION_GENESIS = 1994;
        private const int FIRST_VERSION_WITHOUT_YEAR = 33;
        public int Version { get; set; }
        public int Year
        {
            get
            {
                // Version 20 gives 2014; version 33 and above throw, so callers must check first.
                if (Version >= FIRST_VERSION_WITHOUT_YEAR)
                {
                    throw new ArgumentException(string.Format("Version {0} does not have an associated year.", Version));
                }
                return Version + PROGRAM_VERSION_GENESIS;
            }
        }
        public string Name
        {
            get
            {
                if (Version >= FIRST_VERSION_WITHOUT_YEAR)
                {
                    return string.Format("Sage 50 Accounts V{0}", Version);
                }
                return string.Format("Sage 50 Accounts V{0} ({1})", Version, Year);
            }
        }
        public string RegistryKey
        {
            get
            {
                // Version 20 gives the "Accounts 2014" path segment; version 33 gives "Accounts
                // V33".
                if (Version >= FIRST_VERSION_WITHOUT_YEAR)
                {
                    return string.Format("Software\\Sage\\Accounts V{0}\\Settings", Version);
                }
                return string.Format("Software\\Sage\\Accounts {0}\\Settings", Year);
            }
        }
    }
}
