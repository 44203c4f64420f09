/*
 * Stores a set of feature ids 0 to 63 as the bits of one ulong, with id n at bit n.
 */
using System.Collections.Generic;

namespace Configuration.Generator;

public sealed class FwHwFeatures
{
	private ulong _features;

	public bool IsEmpty => _features == 0;

	public IEnumerable<int> GetFeatures()
	{
		var features = _features;
		// Scans all 64 bits from low to high, so ids come out in ascending order. For example, a
		// value of 5 yields 0 and 2.
		for (var id = 0; id < sizeof(ulong) * 8; id++)
		{
			var mask = (ulong) 1 << id;
			if ((features & mask) != 0)
				yield return id;
		}
	}

	public bool HasFeature(int id)
	{
		// C# uses only the low 6 bits of a ulong shift count, so id 64 acts as 0 and id 65 as 1.
		var mask = (ulong) 1 << id;
		return (_features & mask) != 0;
	}

	public void Clear()
	{
		_features = 0;
	}

	public void EnableAll()
	{
		_features = ulong.MaxValue;
	}

	public void Enable(int id)
	{
		_features |= (ulong) 1 << id;
	}

	public void Disable(int id)
	{
		_features &= ~((ulong) 1 << id);
	}

	public void Set(int id, bool value)
	{
		if (value)
			Enable(id);
		else
			Disable(id);
	}

	public void Set(ulong features)
	{
		_features = features;
	}
}
