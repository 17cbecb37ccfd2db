namespace ZALDERIX.Documentation
{
    using System.Xml.Serialization;

    /// <summary>
    /// The kinds of <see cref="DocAlert"/>.
    /// </summary>
    public enum DocAlertStyle
    {
        [XmlEnum("info")]
        Info,
        [XmlEnum("warning")]
        Warning,
        [XmlEnum("danger")]
        Danger,
    }
}
