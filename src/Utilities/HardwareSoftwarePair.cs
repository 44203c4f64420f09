using Configuration.Generator.Models;

namespace Configuration.Generator;

public class HardwareSoftwarePair
{
    public HardwareSoftwarePair(string hardware, ISoftware software)
    {
        HardwareVersion = hardware;
        Software = software;
    }

    public string HardwareVersion { get; set; }
    public ISoftware Software { get; set; }

    public override string ToString()
        => $"{{\"{HardwareVersion}\", \"{Software}\"}}";
}
