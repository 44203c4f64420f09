/*
 * Numbered patch holding lists of XML elements to add, remove and modify. The constructor stores
 * the lists it is given rather than copies.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Configuration.Generator;

public class Patch
{
	public Patch(int no, List<XElement> addItems, List<XElement> removeItems, List<XElement> modifyItems)
	{
		No = no;
		AddItems = addItems;
		RemoveItems = removeItems;
		ModifyItems = modifyItems;
	}

	public int No { get; }
	public List<XElement> AddItems { get; }
	public List<XElement> RemoveItems { get; }
	public List<XElement> ModifyItems { get; }
}
