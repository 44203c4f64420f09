/*
 * Reads a HardwareVersionTypes document from a stream using XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;
using Configuration.Generator.Exceptions;
using FMB.Portation;
using NLog;

namespace Configuration.Generator;

public class HardwareConfigurationProvider : IHardwareConfigurationProvider
{
	private static readonly Logger Log = LogManager.GetCurrentClassLogger();

	public HardwareVersionTypes GetSerializedHardwareTypes(Stream stream)
	{
		var serializer = new XmlSerializer(typeof(HardwareVersionTypes));
		var reader = System.Xml.XmlReader.Create(stream);
		// When the serializer reports it cannot read the document, the error is logged and an
		// InvalidConfigurationException is thrown.
		if (!serializer.CanDeserialize(reader))
		{
			Log.Error("Cannot deserialize HardwareVersionTypes. Xml not valid.");
			throw new InvalidConfigurationException("Cannot deserialize HardwareVersionTypes. Xml not valid.");
		}
		return (HardwareVersionTypes) serializer.Deserialize(reader);
	}
}
