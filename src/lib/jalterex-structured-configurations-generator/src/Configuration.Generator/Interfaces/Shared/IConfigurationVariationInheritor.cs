/*
 * Declares three void operations on XML-model softwares: plain generation, generation with
 * inheritance, and denormalizing hardwares. Their results must show up on the objects passed in.
 */
using System.Collections.Generic;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.XmlModels;

namespace Configuration.Generator.Shared
{
    public interface IConfigurationVariationInheritor
    {
        void GenerateConfiguration(List<XmlModels.Software> softwares);

        void DenormalizeHardwares(IEnumerable<XmlModels.Software> softwares);

        void GenerateConfigurationWithInheritance(List<XmlModels.Software> softwares);
    }
}
