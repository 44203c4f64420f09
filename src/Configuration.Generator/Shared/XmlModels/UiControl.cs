/*
 * The base model for one configuration UI element read from XML. Attributes hold the parameter
 * binding, limits, text rules, layout and visibility or enable conditions. Child elements hold
 * nested controls, a nested table, collection and list settings, a calculator and a slider. The
 * element name used in NestedControls decides which subtype is built. The constructor sets
 * defaults that stay when an attribute is absent. The CollectionConfiguration and
 * ListConfiguration setters also write ParameterType, so the final ParameterType depends on which
 * of these are present.
 */
using System;
using Configuration.Generator.Enums;
using Teltonika.WPF.Base;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Configuration.Generator.Conventions;
using Configuration.Generator.Shared.XmlModels.UiControls;

namespace Configuration.Generator.Shared.XmlModels;

[XmlRoot]
public class UiControl : Model, IVisibilityConfiguration
{
  /// <summary>
  /// TextMaxLength and TextMinLength share these constants with their DefaultValue attributes, so
  /// an absent attribute reads back as the same value that is left out when writing.
  /// </summary>
  private const int DefaultTextMaxLength = 160;
  private const int DefaultTextMinLength = 0;
  /// <summary>
  /// FontSize is not set in the constructor, so an absent attribute leaves it null, while a value
  /// equal to this constant is left out when writing.
  /// </summary>
  private const string DefaultFontSize = "12";
  /// <summary>
  /// The constructor starts Min and Max at these extremes, so comparing against them tells whether
  /// the XML supplied a limit.
  /// </summary>
  public const decimal DefaultMinValue = decimal.MinValue;
  public const decimal DefaultMaxValue = decimal.MaxValue;
  
  private CollectionConfiguration _collectionConfiguration;
  private CollectionConfiguration _customScenarioCollectionConfiguration;
  private double _increment;
  private ListConfiguration _listConfiguration;
  private TextWrapping _textWrap;

  /// <summary>
  /// XmlSerializer calls this constructor first and only overwrites the properties whose attributes
  /// or elements appear, so these values act as defaults.
  /// </summary>
  public UiControl()
  {
    TextMinLength = DefaultTextMinLength;
    TextMaxLength = DefaultTextMaxLength;
    Orientation = Orientation.Vertical;
    Min = DefaultMinValue;
    Max = DefaultMaxValue;
  }

  [XmlAttribute]
  public int ParameterId { get; set; }

  [XmlAttribute]
  public string Label { get; set; }

  [XmlAttribute]
  public string List { get; set; }

  [XmlAttribute]
  public string ParameterType { get; set; }

  [XmlAttribute]
  public string Collection { get; set; }

  [XmlAttribute]
  public string SourceBindToList { get; set; }

  [XmlAttribute]
  public string Series { get; set; }

  [XmlAttribute]
  public string GroupName { get; set; }

  [XmlAttribute]
  public decimal Min { get; set; }

  [XmlAttribute]
  public decimal Max { get; set; }

  [XmlAttribute]
  public double Increment
  {
    // A zero or near-zero increment reads as 1. For example, an absent attribute or "0" gives 1,
    // "0.5" gives 0.5, and "-2" gives -2 because its absolute value is not below 1e-12.
    get => Math.Abs(_increment) < 1e-12 ? 1 : _increment;
    set => SetProperty(ref _increment, value);
  }

  [XmlAttribute]
  public string Action { get; set; }

  [XmlAttribute]
  public string ActionParameter { get; set; }

  [XmlAttribute]
  public int MinId { get; set; }

  [XmlAttribute]
  public int MaxId { get; set; }

  [XmlAttribute]
  public string Default { get; set; }

  [XmlAttribute]
  [DefaultValue(DefaultFontSize)]
  public string FontSize { get; set; }

  [XmlAttribute]
  [DefaultValue(DefaultTextMaxLength)]
  public int TextMaxLength { get; set; }

  [XmlAttribute]
  [DefaultValue(DefaultTextMinLength)]
  public int TextMinLength { get; set; }

  [XmlAttribute]
  public bool Optional { get; set; }

  [XmlAttribute]
  public TextWrapping TextWrap
  {
    // A stored NotSet reads back as NoWrap; every other value reads back unchanged.
    get => _textWrap switch
    {
      TextWrapping.NotSet => TextWrapping.NoWrap,
      _ => _textWrap
    };
    set => _textWrap = value;
  }

  /// <summary>
  /// The constructor sets Vertical, so a control without an Orientation attribute lays out
  /// vertically. Like other enum attributes here, the text must name a member of the enum or
  /// XmlSerializer rejects it.
  /// </summary>
  [XmlAttribute]
  public Orientation Orientation { get; set; }

  [XmlAttribute]
  public string Units { get; set; }

  [XmlElement]
  public CollectionConfiguration CollectionConfiguration
  {
    get => _collectionConfiguration;
    // XmlSerializer sets attributes before child elements, so this always overrides a
    // ParameterType attribute. For example, ParameterType="A" with a CollectionType of "B" ends as
    // "B".
    set
    {
      _collectionConfiguration = value;

      if (value != null)
        ParameterType = value.CollectionType;
    }
  }

  [XmlAttribute]
  public string ShowFor { get; set; }

  [XmlElement]
  public ListConfiguration ListConfiguration
  {
    get => _listConfiguration;
    // Unlike the collection setter, this fills ParameterType only when it is still null or empty.
    // With no ParameterType attribute and a ListType of "C", the result is "C". If a
    // CollectionConfiguration is also present, its type wins in either element order.
    set
    {
      _listConfiguration = value;

      if (value != null && string.IsNullOrEmpty(ParameterType))
        ParameterType = value.ListType;
    }
  }

  /// <summary>
  /// The element name picks the subtype built for each child, and the runtime type picks the
  /// element name when writing. This list maps the most names of the control lists here: it is the
  /// only one with TextBoxDomain and CustomIoScenarioCollection.
  /// </summary>
  [XmlElement(ElementName = "UiControl", Type = typeof(UiControl))]
  [XmlElement(ElementName = "Collection", Type = typeof(Collection))]
  [XmlElement(ElementName = "GroupBox", Type = typeof(GroupBox))]
  [XmlElement(ElementName = "PrioritySwitch", Type = typeof(PrioritySwitch))]
  [XmlElement(ElementName = "TableLabel", Type = typeof(TableLabel))]
  [XmlElement(ElementName = "CustomIoTable", Type = typeof(CustomIoTable))]
  [XmlElement(ElementName = "FileTransfer", Type = typeof(FileTransfer))]
  [XmlElement(ElementName = "CanConfiguration", Type = typeof(CanConfiguration))]
  [XmlElement(ElementName = "Group", Type = typeof(Group))]
  [XmlElement(ElementName = "TextBoxMasked", Type = typeof(TextBoxMasked))]
  [XmlElement(ElementName = "TextBoxDomain", Type = typeof(TextBoxDomain))]
  [XmlElement(ElementName = "BitMask", Type = typeof(BitMask))]
  [XmlElement(ElementName = "DropDownList", Type = typeof(DropDownList))]
  [XmlElement(ElementName = "List", Type = typeof(List))]
  [XmlElement(ElementName = "Lls", Type = typeof(Lls))]
  [XmlElement(ElementName = "NumberInput", Type = typeof(NumberInput))]
  [XmlElement(ElementName = "Mac", Type = typeof(Mac))]
  [XmlElement(ElementName = "Pin", Type = typeof(Pin))]
  [XmlElement(ElementName = "TextBox", Type = typeof(TextBox))]
  [XmlElement(ElementName = "TabGroup", Type = typeof(TabGroup))]
  [XmlElement(ElementName = "TableControl", Type = typeof(TableControl))]
  [XmlElement(ElementName = "EcoCalculator", Type = typeof(Calculators.EcoDrivingCalculator.CalculatorModel))]
  [XmlElement(ElementName = "CustomButton", Type = typeof(ButtonModel))]
  [XmlElement(ElementName = "RangeSlider", Type = typeof(RangeSlider.RangeSliderModel))]
  [XmlElement(ElementName = "Empty", Type = typeof(Empty))]
  [XmlElement(ElementName = "AutoScan", Type = typeof(AutoScan))]
  [XmlElement(ElementName = "CustomIoScenarioCollection", Type = typeof(CustomIoScenarioCollection))]
  [XmlElement(ElementName = "DtcControl", Type = typeof(DtcControl))]
  public ObservableCollection<UiControl> NestedControls { get; set; }

  /// <summary>
  /// A &lt;Table&gt; child goes here, while a &lt;TableControl&gt; child is read into
  /// NestedControls; both build a TableControl.
  /// </summary>
  [XmlElement(ElementName = "Table")]
  public TableControl NestedTable { get; set; }

  [XmlAttribute]
  public ControlType ControlType { get; set; }

  [XmlAttribute]
  public string Validate { get; set; }

  [XmlAttribute]
  public bool Disabled { get; set; }

  [XmlAttribute]
  public bool ReadOnly { get; set; }

  [XmlAttribute]
  public string TextMask { get; set; }

  [XmlAttribute]
  public string Converter { get; set; }

  [XmlAttribute]
  public string Path { get; set; }

  [XmlAttribute]
  public bool AllowDelete { get; set; }

  [XmlAttribute]
  public TransferType TransferType { get; set; }

  [XmlAttribute]
  public int Offset { get; set; }

  [XmlAttribute]
  public string CustomIoItemName { get; set; }

  [XmlAttribute]
  public string WikiUrl { get; set; }

  /// <summary>
  /// A single Calculator or Slider child element fills these slots; EcoCalculator and RangeSlider
  /// elements inside NestedControls are stored separately in that list.
  /// </summary>
  [XmlElement]
  public Calculators.EcoDrivingCalculator.CalculatorModel Calculator { get; set; }

  [XmlElement]
  public RangeSlider.RangeSliderModel Slider { get; set; }

  [XmlAttribute]
  public int StartId { get; set; }

  [XmlAttribute]
  public int ButtonsInRow { get; set; }

  [XmlAttribute]
  public bool LabelDockTop { get; set; }

  [XmlAttribute]
  public int RightMargin { get; set; }

  [XmlAttribute]
  public string RestrictedChars { get; set; }

  /// <summary>
  /// These eight visibility and enable attributes match, name for name, the ones on
  /// ViewConfigurationBase, which implements the same IVisibilityConfiguration interface.
  /// </summary>
  [XmlAttribute]
  public int VisibilityDependOnId { get; set; }

  [XmlAttribute]
  public string VisibilityDependOnValues { get; set; }

  [XmlAttribute]
  public string InvisibilityDependOnValues { get; set; }

  [XmlAttribute]
  public string EnableOnValues { get; set; }

  [XmlAttribute]
  public string DisableOnValues { get; set; }

  [XmlAttribute]
  public string VisibilityDependOn { get; set; }

  [XmlAttribute]
  public string EnableDependOn { get; set; }

  [XmlAttribute]
  public string ValueOnDisabled { get; set; }

  [XmlAttribute]
  public int Connection { get; set; }

  [XmlAttribute]
  public string Service { get; set; }

  [XmlAttribute]
  public string Characteristic { get; set; }
}
