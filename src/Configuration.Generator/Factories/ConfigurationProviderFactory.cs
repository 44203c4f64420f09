/*
 * Holds the services a configuration provider depends on and assembles a provider from them on
 * request. Every Create call builds a new ConfigurationProvider that shares the same injected
 * service instances, and calls Setup on it before returning it. Callers therefore get a provider
 * that has already gone through Setup and should not call it again themselves.
 */
using System;
using Configuration.Generator.Families;
using Configuration.Generator.Shared;
using Configuration.Generator.Shared.Services;
using Configuration.Generator.Validation;

namespace Configuration.Generator.Factories;

public class ConfigurationProviderFactory
{
    private readonly IBaseExtensionFactory _baseExtensionFactory;
    private readonly IConfigurationCompiler _configurationCompiler;
    private readonly IConfigurationFamilyCreator _configurationFamilyCreator;
    private readonly IConfigurationParser _configurationParser;
    private readonly IConfigurationSettings _configurationSettings;
    private readonly IConfigurationValidation _configurationValidation;
    private readonly IConfigurationVariationGenerator _configurationVariationGenerator;
    private readonly IExtensionsService _extensionsService;

    public ConfigurationProviderFactory(IConfigurationSettings configurationSettings, 
        IExtensionsService extensionsService, 
        IBaseExtensionFactory baseExtensionFactory,
        IConfigurationCompiler configurationCompiler, 
        IConfigurationVariationGenerator configurationVariationGenerator, 
        IConfigurationParser configurationParser, 
        IConfigurationValidation configurationValidation, 
        IConfigurationFamilyCreator configurationFamilyCreator)
    {
        // Only the settings argument is rejected when null; the other services are stored as given
        // and are passed on unchecked.
        _configurationSettings = configurationSettings ?? throw new ArgumentNullException(nameof(configurationSettings));
        _extensionsService = extensionsService;
        _baseExtensionFactory = baseExtensionFactory;
        _configurationCompiler = configurationCompiler;
        _configurationVariationGenerator = configurationVariationGenerator;
        _configurationParser = configurationParser;
        _configurationValidation = configurationValidation;
        _configurationFamilyCreator = configurationFamilyCreator;
    }

    public IConfigurationProvider Create()
    {
        var provider = new ConfigurationProvider(_configurationSettings,
            _baseExtensionFactory,
            _configurationCompiler,
            _configurationVariationGenerator,
            _configurationParser,
            _configurationValidation,
            _extensionsService,
            _configurationFamilyCreator);

        // Setup runs here, before the provider is returned, so no caller ever gets a provider that
        // has skipped it.
        provider.Setup();

        return provider;
    }
}
