/*
 * Hardware version with an optional alias and a comma-separated attribute string.
 */
using System.Collections.Generic;
using System.Linq;

namespace Configuration.Generator;

public class HardwareVersion
{
	public HardwareVersion(string version, string alias, string attributes)
	{
		Version = version;
		Alias = alias;
		Attributes = attributes;
	}

	public HardwareVersion(string version)
	{
		Version = version;
	}

	public string Version { get; }
	public string Alias { get; }
	/// <summary>
	/// Falls back to Version when no alias is given, which is always the case for the
	/// single-argument constructor.
	/// </summary>
	public string Header => Alias ?? Version;
	public string Attributes { get; }

	public List<string> ParseAttributes()
	{
		// A null or empty value gives an empty list. Otherwise the text is split on commas without
		// trimming, so "a, b" gives "a" and " b".
		if (string.IsNullOrEmpty(Attributes))
		{
			return new List<string>();
		}

		return Attributes.Split(',').ToList();
	}
}
