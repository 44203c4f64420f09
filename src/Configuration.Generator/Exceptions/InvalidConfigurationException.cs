/*
 * Exception for configuration data that fails parsing or validation, optionally carrying the XML
 * element that caused it.
 */
using System;
using System.Xml.Linq;

namespace Configuration.Generator.Exceptions;

public class InvalidConfigurationException : Exception
{
    public InvalidConfigurationException(string message) : base(message)
    {
    }

    public InvalidConfigurationException(string message, XElement element) : base(message)
    {
        InvalidElement = element;
    }

    public XElement InvalidElement { get; set; }
    /// <summary>
    /// True only when the two-argument constructor received a non-null element, or one was assigned
    /// afterwards.
    /// </summary>
    public bool HasInvalidElement => InvalidElement != null;
}
