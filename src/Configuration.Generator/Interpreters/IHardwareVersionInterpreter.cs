using System.Collections.Generic;

namespace Configuration.Generator.Interpreters;

/// <summary>
/// Hardware version name + hardware version
/// </summary>
public interface IHardwareVersionInterpreter
{
    /// <summary>
    /// Parses string pattern returns hardware version names
    /// Returns simple list of versions version[]
    /// Example FM25:[9-12]
    /// </summary>
    ICollection<string> ParseHardwareVersions(string pattern);
}
