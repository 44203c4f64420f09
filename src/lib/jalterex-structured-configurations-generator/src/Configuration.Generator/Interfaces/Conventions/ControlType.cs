/*
 * Lists the kinds of UI control a configuration element can ask for, each with the XmlEnum name
 * that XmlSerializer reads and writes. The attribute name, not the member name, is what appears in
 * the XML. Renaming a member leaves existing documents readable, while changing a Name string does
 * not.
 */
using System;
using System.Xml.Serialization;

namespace Configuration.Generator.Conventions
{
    [Serializable]
    public enum ControlType
    {
        /// <summary>
        /// Automatic is the first member, so it has value 0 and is what an unassigned ControlType
        /// holds. Its XML name comes from nameof, so it follows the member name.
        /// </summary>
        [XmlEnum(Name = $"{nameof(Automatic)}")] Automatic,
        /// <summary>
        /// Label is read and written as the XML text Name, not Label.
        /// </summary>
        [XmlEnum(Name = "Name")] Label,
        [XmlEnum(Name = "TextBox")] TextBox,
        [XmlEnum(Name = "IntegerUpDown")] IntegerUpDown,
        [XmlEnum(Name = "UIntegerUpDown")] UIntegerUpDown,
        [XmlEnum(Name = "LongUpDown")] LongUpDown,
        [XmlEnum(Name = "DoubleUpDown")] DoubleUpDown,
        [XmlEnum(Name = "StateSwitch")] StateSwitch,
        [XmlEnum(Name = "StateSwitchMasked")] StateSwitchMasked,
        [XmlEnum(Name = "DropDownList")] DropDownList,
        [XmlEnum(Name = "GroupBox")] GroupBox,
        [XmlEnum(Name = "DataGrid")] DataGrid,
        [XmlEnum(Name = "DynamicTable")] DynamicTable,
        [XmlEnum(Name = "Series")] Series,
        [XmlEnum(Name = "List")] List,
        [XmlEnum(Name = "Button")] Button,
        [XmlEnum(Name = "Mac")] Mac,
        [XmlEnum(Name = "Pin")] Pin,
        /// <summary>
        /// Lls maps to the upper-case text LLS, and XmlSerializer matches enum text by exact case.
        /// </summary>
        [XmlEnum(Name = "LLS")] Lls,
        [XmlEnum(Name = "BitMask")] BitMask,
        [XmlEnum(Name = "Empty")] Empty,
        [XmlEnum(Name = "TextBoxMasked")] TextBoxMasked,
        [XmlEnum(Name = "TableLabel")] TableLabel,
        [XmlEnum(Name = "Group")] Group,
        [XmlEnum(Name = "FileTransfer")] FileTransfer,
        [XmlEnum(Name = "PrioritySwitch")] PrioritySwitch,
        [XmlEnum(Name = "IoDependency")] IoDependency,
        [XmlEnum(Name = "CustomIoTable")] CustomIoTable,
        [XmlEnum(Name = "Calculator")] Calculator,
        [XmlEnum(Name = "TabGroup")] TabGroup,
        [XmlEnum(Name = "RangeSlider")] RangeSlider,
        [XmlEnum(Name = "AutoScan")] AutoScan,
        [XmlEnum(Name = "DoutList")] DoutList,
        [XmlEnum(Name = "TextBoxDomain")] TextBoxDomain,
        [XmlEnum(Name = "CustomScenario")] CustomScenario,
        [XmlEnum(Name = "CustomScenarioCollection")] CustomScenarioCollection,
        [XmlEnum(Name = "CanConfiguration")] CanConfiguration,
        [XmlEnum(Name = "DtcReader")] DtcReader
    }
}
