/*
 * Parses both dotted strings as versions and returns true only when the server's version is
 * strictly greater.
 */
using System;

namespace MessagesUpdater
{
    internal class VersionChecker
    {
        public bool NewVersionExists(string localVersion, string versionFromServer)
        {
            Version v1 = new Version(localVersion);
            Version v2 = new Version(versionFromServer);
            return v1 < v2;
        }
    }
}
