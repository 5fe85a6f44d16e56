/*
 * Parses a major.minor.patch string, such as the client's version, into three numbers and compares
 * versions field by field.
 */
using UnityEngine;

namespace Versioning
{
    /// <summary>
    /// A version such as 3.7.2: major, minor and patch.
    /// </summary>
    public struct Version
    {
        public readonly int Major;
        public readonly int Minor;
        public readonly int Patch;

        public Version(int major, int minor, int patch)
        {
            Major = major;
            Minor = minor;
            Patch = patch;
        }

        /// <summary>
        /// The client's version.
        /// </summary>
        public static Version Load()
        {
            return GetVersionFromString(Application.version);
        }

        public static Version GetVersionFromString(string version)
        {
            string[] parts = version.Split('.');
            return new Version(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
        }

        /// <summary>
        /// Major decides first, then minor, then patch: 2.0.0 is not lower than 1.9.9, and equal
        /// versions are not lower.
        /// </summary>
        public bool IsLowerThan(Version other)
        {
            if (Major != other.Major)
            {
                return Major < other.Major;
            }
            if (Minor != other.Minor)
            {
                return Minor < other.Minor;
            }
            return Patch < other.Patch;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", Major, Minor, Patch);
        }
    }
}
