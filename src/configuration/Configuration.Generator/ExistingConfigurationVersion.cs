/*
 * Describes one generated configuration variation: its identity, software and hardware version, FM
 * type, optional spec key, title and family. It also carries localized captions, and a connection
 * flag whose setter keeps DeviceStatusCaption in step with it.
 */
using System.Runtime.CompilerServices;
using Configuration.Generator.Spec;
using ResourcesLibrary;

namespace Configuration.Generator
{
    public sealed class ExistingConfigurationVersion
    {
        private bool _isConnected;

        public string FwCaption { get; set; } = StaticLoc.FW;
        public string ConfigurationCaption { get; set; } = StaticLoc.Configuration;

        public ExistingConfigurationVersion()
        {
            // Each new instance gets a unique identity, and the status caption starts at the
            // not-connected text because the flag is false.
            Identity = Guid.NewGuid();
            DeviceStatusCaption = IsConnected ? StaticLoc.DeviceConnected : StaticLoc.DeviceNotConnected;
        }

        public Guid Identity { get; set; }

        public string SoftwareVersion { get; set; } = null!;

        public HardwareVersion HardwareVersion { get; set; } = null!;

        public string FmType { get; set; } = null!;
        
        public IKey? Key { get; set; }

        public string Title { get; set; } = null!;
        
        public string FamilyName { get; set; } = null!;

        public bool IsConnected
        {
            get => _isConnected;
            // Setting the flag also rewrites DeviceStatusCaption, so the two stay consistent. A
            // direct write to DeviceStatusCaption bypasses this.
            set
            {
                _isConnected = value;
                this.DeviceStatusCaption = value
                    ? StaticLoc.DeviceConnected
                    : StaticLoc.DeviceNotConnected;
            }
        }

        public string DeviceStatusCaption { get; set; } = null!;
    }
}
