/*
 * Works out where one firmware family's documents live. With loadedFromAssembly false, the
 * locations are files under a directory. With it true, they are resource names built from the
 * family name.
 */
using System.IO;

namespace Configuration.Generator;

public class FamilySettings
{
	public FamilySettings(string dirPath, string[] specFilesPaths, string[] expFilesPaths, bool loadedFromAssembly = false)
	{
		// From a directory, the family name is its last path segment, so "/cfg/ABC" gives "ABC".
		// From an assembly, dirPath itself is the family name.
		FamilyName = loadedFromAssembly ? dirPath : Path.GetFileName(dirPath);
		// Resource names follow Brand.Configurations.{FamilyName}.{name}, so family ABC gives
		// "Brand.Configurations.ABC.Base.xml". The directory form gives {dirPath}/Base.xml.
		BasePath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.Base.xml" : Path.Combine(dirPath, "Base.xml");
		BaseExtensionsPath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.BaseExtension.xml" : Path.Combine(dirPath, "BaseExtension.xml");
		CollectionsPath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.Collections.xml" : Path.Combine(dirPath, "Collections.xml");
		HardwarePath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.Hardware.xml" : Path.Combine(dirPath, "Hardware.xml");
		ListsPath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.Lists.xml" : Path.Combine(dirPath, "Lists.xml");
		// Presets is the only location built without an .xml extension.
		PresetsPath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.Presets" : Path.Combine(dirPath, "Presets");
		UpdateConfigurationPath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.UpdateConfiguration.xml" : Path.Combine(dirPath, "UpdateConfiguration.xml");
		TemplatesPath = loadedFromAssembly ? $"Brand.Configurations.{FamilyName}.Templates.xml" : Path.Combine(dirPath, "Templates.xml");

		// Spec and exp paths are stored as given and do not depend on dirPath.
		SpecFilesPaths = specFilesPaths;
		ExpFilesPaths = expFilesPaths;
		LoadedFromAssembly = loadedFromAssembly;
	}

	public string FamilyName { get; }
	public string BasePath { get; }
	public string BaseExtensionsPath { get; }
	public string CollectionsPath { get; }
	public string HardwarePath { get; }
	public string ListsPath { get; }
	public string PresetsPath { get; }
	public string UpdateConfigurationPath { get; }
	public string TemplatesPath { get; }
	public string[] SpecFilesPaths { get; }
	public string[] ExpFilesPaths { get; }
	public bool LoadedFromAssembly { get; }
}
