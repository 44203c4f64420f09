/*
 * Loads one family's XML documents, either from embedded resources of a named assembly or from
 * file paths, as FamilySettings selects. It also parses numbered spec and exp add-on files into
 * SpecFile objects holding Patch entries. LoadDocuments and LoadSpecAndExpFiles both return the
 * same instance, so they can be chained. The templates document is optional and falls back to an
 * empty IOTemplates root; every other document is required.
 */
using Configuration.Generator.Models;
using Configuration.Generator.Shared.XmlModels;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator;

public class FamilyDocuments
{
    private readonly FamilySettings _settings;

    public FamilyDocuments(FamilySettings settings)
    {
        _settings = settings;
        SpecFiles = new List<SpecFile>();
        ExpFiles = new List<SpecFile>();
    }

    #region Properties

    public XDocument BaseDoc { get; set; }

    public XDocument BaseExtensionDoc { get; set; }

    public XDocument CollectionsDoc { get; set; }

    public XDocument ListsDoc { get; set; }

    public XDocument HardwareDoc { get; set; }

    public XDocument UpdateConfigurationDoc { get; set; }

    public XDocument TemplatesDoc { get; set; }

    public List<SpecFile> SpecFiles { get; set; }

    public List<SpecFile> ExpFiles { get; set; }

    #endregion

    public FamilyDocuments LoadDocuments()
    {
        if (_settings.LoadedFromAssembly)
        {
            var asm = Assembly.Load("Brand");

            using var baseStream = asm.GetManifestResourceStream(_settings.BasePath!);
            using var baseExtensionStream = asm.GetManifestResourceStream(_settings.BaseExtensionsPath!);
            using var collectionsStream = asm.GetManifestResourceStream(_settings.CollectionsPath!);
            using var listsStream = asm.GetManifestResourceStream(_settings.ListsPath!);
            using var hardwareStream = asm.GetManifestResourceStream(_settings.HardwarePath!);
            using var updateConfigurationStream = asm.GetManifestResourceStream(_settings.UpdateConfigurationPath!);
            using var templatesStream = asm.GetManifestResourceStream(_settings.TemplatesPath!);

            // A null stream means the resource name was not found, and it is reported as an
            // ArgumentNullException carrying the path property's name.
            BaseDoc = XDocument.Load(baseStream ?? throw new ArgumentNullException(nameof(_settings.BasePath)));
            BaseExtensionDoc = XDocument.Load(baseExtensionStream ?? throw new ArgumentNullException(nameof(_settings.BaseExtensionsPath)));
            CollectionsDoc = XDocument.Load(collectionsStream ?? throw new ArgumentNullException(nameof(_settings.CollectionsPath)));
            ListsDoc = XDocument.Load(listsStream ?? throw new ArgumentNullException(nameof(_settings.ListsPath)));
            HardwareDoc = XDocument.Load(hardwareStream ?? throw new ArgumentNullException(nameof(_settings.HardwarePath)));
            UpdateConfigurationDoc = XDocument.Load(updateConfigurationStream ?? throw new ArgumentNullException(nameof(_settings.UpdateConfigurationPath)));

            // A missing templates resource yields an empty IOTemplates root instead of an error.
            if (templatesStream == null)
            {
                TemplatesDoc = XDocument.Parse(@"<?xml version=""1.0""?><IOTemplates />");
                return this;
            }

            TemplatesDoc = XDocument.Load(templatesStream);
            return this;
        }

        // In file mode a null path throws before any load is attempted.
        BaseDoc = XDocument.Load(_settings.BasePath ?? throw new ArgumentNullException(nameof(_settings.BasePath)));
        BaseExtensionDoc = XDocument.Load(_settings.BaseExtensionsPath ?? throw new ArgumentNullException(nameof(_settings.BaseExtensionsPath)));
        CollectionsDoc = XDocument.Load(_settings.CollectionsPath ?? throw new ArgumentNullException(nameof(_settings.CollectionsPath)));
        ListsDoc = XDocument.Load(_settings.ListsPath ?? throw new ArgumentNullException(nameof(_settings.ListsPath)));
        HardwareDoc = XDocument.Load(_settings.HardwarePath ?? throw new ArgumentNullException(nameof(_settings.HardwarePath)));
        UpdateConfigurationDoc = XDocument.Load(_settings.UpdateConfigurationPath ?? throw new ArgumentNullException(nameof(_settings.UpdateConfigurationPath)));
        // Only a missing templates file falls back to the empty root. Other load errors propagate.
        try
        {
            TemplatesDoc = XDocument.Load(_settings.TemplatesPath);
        }
        catch (FileNotFoundException)
        {
            TemplatesDoc = XDocument.Parse(@"<?xml version=""1.0""?><IOTemplates />");
        }
        
        return this;
    }

    public FamilyDocuments LoadSpecAndExpFiles()
    {
        LoadAddOnFiles(FamilyAddOnType.Spec);
        LoadAddOnFiles(FamilyAddOnType.Exp);
        return this;
    }

    private void LoadAddOnFiles(FamilyAddOnType type)
    {
        // Spec and exp add-ons share the same loading code and differ only in the path list and
        // the target list.
        var paths = type == FamilyAddOnType.Spec ? _settings.SpecFilesPaths : _settings.ExpFilesPaths;

        if (_settings.LoadedFromAssembly)
        {
            var asm = Assembly.Load("Brand");

            foreach (string path in paths)
            {
                using var specStream = asm.GetManifestResourceStream(path);

                // The resource prefix for this family and type is stripped, then the extension is
                // removed. Example: "Brand.Configurations.F.Specs.12.xml" in family F becomes
                // "12.xml" and then "12".
                string addOnString = path
                    .Replace($"Brand.Configurations.{_settings.FamilyName}.{(type == FamilyAddOnType.Spec ? "Specs" : "Exp")}.", "");

                addOnString = Path.GetFileNameWithoutExtension(addOnString);

                var addOnDocument = XDocument.Load(specStream);

                AddAddOnFile(addOnString, addOnDocument, type);
            }

            return;
        }

        foreach (string path in paths)
        {
            string addOnString = Path.GetFileNameWithoutExtension(path);

            // Paths with no file name are skipped.
            if (string.IsNullOrEmpty(addOnString))
            {
                continue;
            }

            var addOnDocument = XDocument.Load(path);

            AddAddOnFile(addOnString, addOnDocument, type);
        }
    }

    private void AddAddOnFile(string addOnString, XDocument addOnFileContent, FamilyAddOnType type)
    {
        // The file name must parse as an integer id. Non-numeric add-on names are skipped without
        // an error.
        if (!int.TryParse(addOnString, out int id))
        {
            return;
        }

        var addOnFile = new SpecFile(id);

        // Load patches

        if (addOnFileContent.Root is not null)
        {
            // DescendantsAndSelf also accepts a root that is itself a Patch element. Patches
            // without an integer No attribute are skipped.
            foreach (var patch in addOnFileContent.Root.DescendantsAndSelf("Patch"))
            {
                if (!int.TryParse(patch.Attribute("No")?.Value, out int no))
                {
                    continue;
                }

                // Each list holds the Item children of the patch's Add, Remove or Modify elements.
                // A missing section gives an empty list.
                var add = patch.Elements("Add").Elements("Item").ToList();
                var remove = patch.Elements("Remove").Elements("Item").ToList();
                var modify = patch.Elements("Modify").Elements("Item").ToList();

                var patchObject = new Patch(no, add, remove, modify);

                addOnFile.Patches.Add(patchObject);
            }
        }

        // The first file loaded for an id is kept, and later files with the same id are dropped.
        if (type == FamilyAddOnType.Spec && SpecFiles.All(x => x.Id != id))
        {
            SpecFiles.Add(addOnFile);
        }

        if (type == FamilyAddOnType.Exp && ExpFiles.All(x => x.Id != id))
        {
            ExpFiles.Add(addOnFile);
        }
    }
}
