/*
 * Collects hardware option values. Set appends rather than replaces, so repeated calls add up.
 */
using System.Collections.Generic;

namespace Configuration.Generator;

public sealed class HardwareInformation
{
	public HardwareInformation()
	{
		HardwareOptionValues = new List<string>();
	}

	public List<string> HardwareOptionValues { get; }

	public void Set(IEnumerable<string> optionValues)
	{
		HardwareOptionValues.AddRange(optionValues);
	}
}
