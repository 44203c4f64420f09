/*
 * Transfer directions; None has no XmlEnum attribute, so it serializes under its member name.
 */
using System;
using System.Xml.Serialization;

namespace Configuration.Generator.Conventions
{
    [Serializable]
    public enum TransferType
    {
        None,
        [XmlEnum(Name = nameof(Upload))] Upload,
        [XmlEnum(Name = nameof(Download))] Download,
        [XmlEnum(Name = "UploadDownload")] UploadDownload
    }
}
