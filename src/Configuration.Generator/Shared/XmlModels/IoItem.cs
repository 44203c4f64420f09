/*
 * Model of one IO element in an IO section. Its attributes give the IO id and the SMS event id.
 * When a UiControl child is assigned, its setter computes ParameterId from one of those ids
 * through PropertyIdCalulator, and the level pair also gets a MinId or MaxId. The setters read
 * IoId and SmsEventId at assignment time, so those ids must be set first; XmlSerializer does this
 * because it reads attributes before child elements. Changing IoId or SmsEventId later does not
 * refresh ids already set on controls.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Configuration.Generator.Utilities;

namespace Configuration.Generator.Shared.XmlModels
{
    [XmlRoot]
    public sealed class IoItem : IVisibilityConfiguration
    {
        /// <summary>
        /// The backing fields let each setter set ids on the incoming control before storing it.
        /// </summary>
        private UiControl _averagingConstantUiControl;
        private UiControl _canIdUiControl;
        private UiControl _canSrcUiControl;
        private UiControl _canTypeUiControl;
        private UiControl _dataMaskUiControl;
        private UiControl _eventOnlyUiControl;
        private UiControl _highLevelUiControl;
        private UiControl _lowLevelUiControl;
        private UiControl _operandUiControl;
        private UiControl _customScenarioControl;
        private UiControl _phoneUiControl;
        private UiControl _priorityUiControl;
        private UiControl _textUiControl;
        private UiControl _timeIntervalUiControl;

        [XmlAttribute] public string Name { get; set; }
        [XmlAttribute] public int IoId { get; set; }

        [XmlAttribute] public string Units { get; set; }

        [XmlAttribute] public int SmsEventId { get; set; }

        [XmlElement("Priority")]
        public UiControl PriorityUiControl
        {
            get => _priorityUiControl;
            set
            {
                // Slot 0 for this IO: CalculatePropertyId(0, 0, IoId, 0). A null value is stored
                // without computing anything.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0, 0, IoId, 0);

                _priorityUiControl = value;
            }
        }

        [XmlElement("Operand")]
        public UiControl OperandUiControl
        {
            get => _operandUiControl;
            set
            {
                // The control's own Offset picks the slot, and 0 means slot 1. For example, Offset
                // 0 gives CalculatePropertyId(1, 0, IoId, 0) and Offset 7 gives
                // CalculatePropertyId(7, 0, IoId, 0).
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(value.Offset == 0 ? 1 : value.Offset, 0, IoId,
                        0);

                _operandUiControl = value;
            }
        }

        [XmlElement("OperandCustScen")]
        public UiControl CustomScenarioControl
        {
            get => _customScenarioControl;
            set
            {
                // Uses the same slot rule as OperandUiControl, so both pass the same arguments
                // when their Offsets match.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(value.Offset == 0 ? 1 : value.Offset, 0, IoId,
                        0);

                _customScenarioControl = value;
            }
        }

        [XmlElement("HighLevel")]
        public UiControl HighLevelUiControl
        {
            get => _highLevelUiControl;
            set
            {
                if (value != null)
                {
                    // HighLevel takes slot 2 and records LowLevel's slot 3 as its MinId, which
                    // links the two level controls.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(2, 0, IoId, 0);
                    value.MinId = PropertyIdCalulator.CalculatePropertyId(3, 0, IoId, 0);
                }

                _highLevelUiControl = value;
            }
        }

        [XmlElement("LowLevel")]
        public UiControl LowLevelUiControl
        {
            get => _lowLevelUiControl;
            set
            {
                if (value != null)
                {
                    // Mirror of HighLevel: slot 3 for this control, and slot 2 as MaxId.
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(3, 0, IoId, 0);
                    value.MaxId = PropertyIdCalulator.CalculatePropertyId(2, 0, IoId, 0);
                }

                _lowLevelUiControl = value;
            }
        }

        [XmlElement("EventOnly")]
        public UiControl EventOnlyUiControl
        {
            get => _eventOnlyUiControl;
            set
            {
                // Defaults to slot 4 when Offset is 0; a nonzero Offset replaces it.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(value.Offset == 0 ? 4 : value.Offset, 0, IoId,
                        0);

                _eventOnlyUiControl = value;
            }
        }

        [XmlElement("AveragingConstant")]
        public UiControl AveragingConstantUiControl
        {
            get => _averagingConstantUiControl;
            set
            {
                // Fixed slot 5 of IoId.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(5, 0, IoId, 0);

                _averagingConstantUiControl = value;
            }
        }

        [XmlElement("Phone")]
        public UiControl PhoneUiControl
        {
            get => _phoneUiControl;
            set
            {
                // Uses SmsEventId minus 1000 instead of IoId. For example, SmsEventId 1500 yields
                // CalculatePropertyId(0, 0, 500, 0).
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0, 0, SmsEventId - 1000, 0);

                _phoneUiControl = value;
            }
        }

        [XmlElement("Text")]
        public UiControl TextUiControl
        {
            get => _textUiControl;
            set
            {
                // Uses SmsEventId unchanged. With 1500 this is CalculatePropertyId(0, 0, 1500, 0),
                // which is 1000 apart from Phone's third argument.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0, 0, SmsEventId, 0);

                _textUiControl = value;
            }
        }

        /// <summary>
        /// No setter logic here: custom option controls keep their own ParameterId, and none is
        /// computed.
        /// </summary>
        [XmlElement("CustomOption")]
        public List<UiControl> CustomOptions { get; set; }

        [XmlElement("CanType")]
        public UiControl CanTypeControl
        {
            get => _canTypeUiControl;
            set
            {
                // Same arguments as PriorityUiControl: slot 0 of IoId.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(0, 0, IoId, 0);

                _canTypeUiControl = value;
            }
        }

        [XmlElement("DataMask")]
        public UiControl DataMaskControl
        {
            get => _dataMaskUiControl;
            set
            {
                // Slot 1, the same arguments OperandUiControl gets when its Offset is 0.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(1, 0, IoId, 0);

                _dataMaskUiControl = value;
            }
        }

        [XmlElement("CanId")]
        public UiControl CanIdControl
        {
            get => _canIdUiControl;
            set
            {
                // Slot 2, the same arguments HighLevelUiControl uses for its ParameterId.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(2, 0, IoId, 0);

                _canIdUiControl = value;
            }
        }

        [XmlElement("CanSrc")]
        public UiControl CanSrcControl
        {
            get => _canSrcUiControl;
            set
            {
                // Slot 3, the same arguments LowLevelUiControl uses for its ParameterId.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(3, 0, IoId, 0);

                _canSrcUiControl = value;
            }
        }

        [XmlElement("TimeInterval")]
        public UiControl TimeIntervalControl
        {
            get => _timeIntervalUiControl;
            set
            {
                // Fixed slot 6 of IoId.
                if (value != null)
                    value.ParameterId = PropertyIdCalulator.CalculatePropertyId(6, 0, IoId, 0);

                _timeIntervalUiControl = value;
            }
        }

        [XmlAttribute] public string CustomIoItemName { get; set; }
        [XmlAttribute] public bool CodecExtended { get; set; }
        [XmlAttribute] public double Multiplier { get; set; }
        /// <summary>
        /// These visibility and enable rules are stored as raw strings; nothing in this class
        /// parses them.
        /// </summary>
        [XmlAttribute] public int VisibilityDependOnId { get; set; }
        [XmlAttribute] public string VisibilityDependOnValues { get; set; }
        [XmlAttribute] public string InvisibilityDependOnValues { get; set; }
        [XmlAttribute] public string EnableOnValues { get; set; }
        [XmlAttribute] public string DisableOnValues { get; set; }
        [XmlAttribute] public string VisibilityDependOn { get; set; }
        [XmlAttribute] public string EnableDependOn { get; set; }
        [XmlAttribute] public string ValueOnDisabled { get; set; }
    }
}
