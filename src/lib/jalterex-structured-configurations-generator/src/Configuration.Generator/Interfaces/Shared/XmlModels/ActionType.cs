/*
 * Actions an element can trigger; None is value 0, so it is the default.
 */
using System;
using System.Xml.Serialization;

namespace Configuration.Generator.Shared.XmlModels
{
    [Serializable]
    public enum ActionType
    {
        [XmlEnum(Name = nameof(None))] None,
        /// <summary>
        /// ResetToDefault is written as Reset in the XML.
        /// </summary>
        [XmlEnum(Name = "Reset")] ResetToDefault,
        [XmlEnum(Name = nameof(SetValue))] SetValue,
        [XmlEnum(Name = nameof(SetParameter))] SetParameter,
        [XmlEnum(Name = nameof(ResetParameter))] ResetParameter
    }
}
