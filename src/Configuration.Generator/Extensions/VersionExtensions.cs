/*
 * Turns undefined Version parts into zeros, so a version always has all four numbers.
 */
using System;

namespace Configuration.Generator.Extensions;

public static class VersionExtensions
{
    public static Version ZeroOutUndefinedNumbers(this Version version)
    {
        int[] parts = {version.Major, version.Minor, version.Build, version.Revision};

        for (int index = 0; index < parts.Length; index++)
        {
            // System.Version reports an omitted Build or Revision as -1, so "1.2" becomes 1.2.0.0.
            if (parts[index] == -1)
            {
                parts[index] = 0;
            }
        }

        return Version.Parse(string.Join(".", parts));
    }
}
