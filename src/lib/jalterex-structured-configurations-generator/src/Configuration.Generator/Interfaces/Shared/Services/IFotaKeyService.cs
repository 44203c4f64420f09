namespace Configuration.Generator.Shared.Services
{
    /// <summary>
    /// RemoveKey takes a URI string, while RegisterKey takes a whole FotaKey. The Key property is
    /// read-only and has no setter.
    /// </summary>
    public interface IFotaKeyService
    {
        /// <summary>
        /// Relevant FOTA key
        /// </summary>
        Fota.FotaKey Key { get; }

        /// <summary>
        /// Get latest FOTA key from database
        /// </summary>
        void RefreshKey();

        /// <summary>
        /// Insert new key in database
        /// </summary>
        /// <param name="newKey">New key to insert</param>
        /// <exception cref="">If unable to write to database</exception>
        void RegisterKey(Fota.FotaKey newKey);

        /// <summary>
        /// Remove FOTA key from database
        /// </summary>
        /// <param name="uri">Key (URI) to remote</param>
        void RemoveKey(string uri);
    }
}
