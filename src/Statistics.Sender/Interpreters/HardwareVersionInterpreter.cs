/*
 * Expands hardware version patterns into single version strings. Every "NAME:n" or
 * "NAME:[from-to]" match is taken, and text between matches is ignored. A pattern with no match
 * throws, and so does a range whose start is above its end.
 */
namespace Configuration.Generator.Interpreters;

using System.Collections.Generic;
using System.Text.RegularExpressions;
using Configuration.Generator.Exceptions;

public class HardwareVersionInterpreter : IHardwareVersionInterpreter
{
    /// <summary>
    /// The name part may contain uppercase letters, digits and hyphens, and may be empty; lowercase
    /// letters are not part of the name.
    /// </summary>
    private static readonly Regex VersionMatchRegex
        = new("(?<name>[A-Z-0-9]*):(?<range>(?<single>\\d+)|(?<multi>\\[(?<from>\\d+)-(?<to>\\d+)\\]))",
            RegexOptions.Compiled);

    public ICollection<string> ParseHardwareVersions(string pattern)
    {
        MatchCollection matches = VersionMatchRegex.Matches(pattern);
        if (matches.Count == 0)
        {
            throw new InvalidConfigurationException($"Hardware version pattern '{pattern}' is not valid.");
        }

        List<string> versions = new List<string>();
        foreach (Match match in matches)
        {
            if (match.Groups["single"].Success)
            {
                // The whole match is kept as written, so "EFM22:8" stays "EFM22:8".
                versions.Add(match.Value);
            }
            else if (match.Groups["multi"].Success)
            {
                int from = int.Parse(match.Groups["from"].Value);
                int to = int.Parse(match.Groups["to"].Value);

                if (from > to)
                {
                    throw new InvalidConfigurationException($"Specified from version '{from}' is higher than to version '{to}' in pattern '{pattern}'.");
                }

                // The range is inclusive, so "EFM20:[1-3]" gives EFM20:1, EFM20:2 and EFM20:3.
                for (int version = from; version <= to; version++)
                {
                    string hardwareVersionName = match.Groups["name"]?.ToString() + ":" + version;
                    versions.Add(hardwareVersionName);
                }
            }
        }

        return versions;
    }
}
