namespace Configuration.Generator.Models.Fota
{
    /// <summary>
    /// Carries file content as base64 text rather than raw bytes.
    /// </summary>
    public class CanConfiguration
    {
        /// <summary>
        /// Will be returned as base64, expect base64 as well
        /// </summary>
        public string FileBytesBase64 { get; set; }
    }
}
