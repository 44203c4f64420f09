/*
 * Spec or exp entry identified by Id, with an optional patch number that stays 0 when no patch was
 * given.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Models;

public class Spec : ItemHolder
{
    public Spec(XElement element, List<XElement> addItems, List<XElement> removeItems, List<XElement> modifyItems)
        : base(element, addItems, removeItems, modifyItems)
    {
    }

    public Spec()
    {

    }

    [XmlAttribute]
    public int Id { get; set; }

    [XmlAttribute]
    public int PatchNo { get; set; }
}
