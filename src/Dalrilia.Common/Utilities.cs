using System;

namespace Dalrilia.Common
{
    public static class Utilities
    {
        /// <summary>
        /// Compares two dotted versions part by part: negative when the first is older, zero when
        /// they are the same, positive when it is newer. Throws for a text that is not a version.
        /// </summary>
        public static int CompareVersion(string version1, string version2)
        {
            return Version.Parse(version1).CompareTo(Version.Parse(version2));
        }
    }
}
