/*
 * Spec id paired with a patch list that starts empty.
 */
using System.Collections.Generic;

namespace Configuration.Generator;

public class SpecFile
{
	public SpecFile(int id)
	{
		Id = id;
		Patches = new List<Patch>();
	}

	public int Id { get; }
	public List<Patch> Patches { get; }
}
