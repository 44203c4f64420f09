/*
 * Pairs a hardware version string with a software.
 */
using Configuration.Generator.Models;

namespace Configuration.Generator;

public class HardwareSoftwarePair
{
    public HardwareSoftwarePair(string hardwareVersion, ISoftware software)
    {
        HardwareVersion = hardwareVersion;
        Software = software;
    }

    public string HardwareVersion { get; set; }
    public ISoftware Software { get; set; }

    /// <summary>
    /// The doubled braces produce literal braces, so hardware "1.0" prints as {"1.0", "&lt;software
    /// text&gt;"}, using the software's ToString.
    /// </summary>
    public override string ToString()
        => $"{{\"{HardwareVersion}\", \"{Software}\"}}";
}
