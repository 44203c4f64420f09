/*
 * Groups one family's settings with its documents, generated configurations and hardware types.
 * Only Settings is set by the constructor; the rest are assigned afterwards.
 */
using System.Collections.Generic;

namespace Configuration.Generator;

public class FirmwareFamily
{
	public FirmwareFamily(FamilySettings familySettings)
	{
		Settings = familySettings;
	}

	public FamilySettings Settings { get; }
	public FamilyDocuments Documents { get; set; }
	public List<ExistingConfigurationVersion> Configurations { get; set; }
	public HardwareVersionType[] HardwareTypes { get; set; }
}
