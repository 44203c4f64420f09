/*
 * Hardware version record read from a Hardware element and its Spec children. Equals compares
 * version, FmType and specs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot(ElementName = "Hardware")]
    public sealed class Hardware : IEquatable<Hardware>
    {
        public Hardware()
        {
            Specs = new List<Spec>();
        }

        public Hardware(string version, string fmType)
        {
            Version = version;
            FmType = fmType;
            Specs = new List<Spec>();
        }

        /// <summary>
        /// Chains to the two-argument constructor, then replaces the empty list that constructor
        /// created with the given specs.
        /// </summary>
        public Hardware(string version, string fmType, List<Spec> specs) : this(version, fmType)
        {
            Specs = specs;
        }

        [XmlAttribute]
        public string Version { get; set; }

        [XmlAttribute]
        public string Extends { get; set; }

        /// <summary>
        /// FmType is not in the XML, so a deserialized instance has a null FmType until code sets
        /// it.
        /// </summary>
        [XmlIgnore]
        public string FmType { get; set; }

        [XmlElement(ElementName = "Spec")]
        public List<Spec> Specs { get; set; }

        [XmlIgnore]
        public string Alias { get; set; }

        [XmlIgnore]
        public string Attributes { get; set; }

        /// <summary>
        /// Instances are equal only when Version and FmType match and both Spec lists hold equal
        /// items in the same order. A null other returns false.
        /// </summary>
        public bool Equals(Hardware other)
        {
            if (other?.Version == Version && other?.FmType == FmType)
            {
                if (other == null)
                {
                    return false;
                }

                return other.Specs.SequenceEqual(Specs);
            }

            return false;
        }
    }
}
