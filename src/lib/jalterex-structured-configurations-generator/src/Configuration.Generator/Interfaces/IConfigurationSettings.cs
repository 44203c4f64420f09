/*
 * Read-only settings for generation: settings for each family, the configurator version, and
 * whether inheritance is turned on.
 */
using System;
using System.Collections.Generic;
using Configuration.Generator.Conventions;
using Configuration.Generator.Models;
using Configuration.Generator.Shared.Mappers;

namespace Configuration.Generator
{
    public interface IConfigurationSettings
    {
        public List<FamilySettings> FamiliesSettings { get; }
        public Version ConfiguratorVersion { get; }
        public bool InheritanceEnabled { get; }
    }
}
