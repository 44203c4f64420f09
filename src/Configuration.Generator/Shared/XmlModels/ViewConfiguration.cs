/*
 * ViewConfiguration is the root element for a view. ViewConfigurationBase holds its name,
 * visibility flag, orientation, top-level controls and visibility or enable conditions. It also
 * gives each instance an Id from a counter shared by all subclasses. The constructor starts every
 * instance with an empty control list and Vertical orientation, which stay when the XML omits
 * them.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using Configuration.Generator.Enums;
using Configuration.Generator.Shared.XmlModels.UiControls;

namespace Configuration.Generator.Shared.XmlModels
{
  [XmlRoot]
  public sealed class ViewConfiguration : ViewConfigurationBase
  {
  }

  public abstract class ViewConfigurationBase : IVisibilityConfiguration
  {
    /// <summary>
    /// Starts at -1 so the first instance built gets Id 0, the next 1, and so on. One counter
    /// serves every subclass, so ViewConfiguration and Rs232Rs485Configuration instances never
    /// share an Id.
    /// </summary>
    private static int _id = -1;

    protected ViewConfigurationBase()
    {
      UiControls = new List<UiControl>();
      // Interlocked.Increment makes each increment and read atomic, so instances built on
      // different threads still get distinct Ids.
      Id = Interlocked.Increment(ref _id);
      Orientation = Orientation.Vertical;
    }

    [XmlAttribute]
    public string Name { get; set; }

    /// <summary>
    /// The initializer makes this true, so a view without a Visible attribute is visible.
    /// </summary>
    [XmlAttribute]
    public bool Visible { get; set; } = true;

    [XmlAttribute]
    public Orientation Orientation { get; set; }

    /// <summary>
    /// Same name-to-type mapping as UiControl.NestedControls, but without TextBoxDomain and
    /// CustomIoScenarioCollection, so those elements are not read at view level.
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
    [XmlElement(ElementName = "DtcControl", Type = typeof(DtcControl))]
    public List<UiControl> UiControls { get; set; }

    /// <summary>
    /// Get-only and ignored by XmlSerializer, so the Id always comes from the constructor's counter
    /// and never from the XML.
    /// </summary>
    [XmlIgnore]
    public int Id { get; }

    [XmlAttribute]
    public int VisibilityDependOnId { get; set; }

    [XmlAttribute]
    public string VisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string InvisibilityDependOnValues { get; set; }

    [XmlAttribute]
    public string EnableOnValues { get; set; }

    [XmlAttribute]
    public string EnableDependOn { get; set; }

    [XmlAttribute]
    public string ValueOnDisabled { get; set; }

    [XmlAttribute]
    public string DisableOnValues { get; set; }

    [XmlAttribute]
    public string VisibilityDependOn { get; set; }

    /// <summary>
    /// MemberwiseClone copies field values as they are, so the copy keeps the same Id and refers to
    /// the same UiControls list as the original; adding a control through one is seen by the other.
    /// </summary>
    public object ShallowCopy()
    {
      return MemberwiseClone();
    }
  }
}
