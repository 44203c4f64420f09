using System;
using System.Collections.Generic;

using System.Linq;
using System.Text.Json;

using Configuration.Generator.Spec;
using Configurator.Shared.Functional;

namespace Configuration.Generator.Shared.Services
{
    /// <summary>
    /// Failures are reported in two styles. RegisterKey and RemoveKey return bool, while
    /// RegisterUser and GetUserId return a Result, so callers must check each the way its type
    /// demands. Keys holds concrete Key values keyed by int, whereas CanUse hands back an IKey.
    /// SetAllowedKey and ClearAllowedKey act on the allowed list, not on Keys.
    /// </summary>
    public interface IExtensionsService
    {
        /// <summary>
        /// List of all keys. This value stays persistent
        /// </summary>
        Dictionary<int, Key> Keys { get; }

        /// <summary>
        /// Check if new key can be used
        /// </summary>
        /// <param name="specId"></param>
        /// <returns></returns>
        IKey CanUse(int specId);

        /// <summary>
        /// Adds new SpecID to allowed spec ids in local storage. Only unique spec id's are allowed to alter.
        /// </summary>
        /// <param name="allowedKey">New key (spec id) to allow</param>
        void SetAllowedKey(int allowedKey);

        /// <summary>
        /// Clears the list of allowed keys (spec id's). Use for removing all keys.
        /// </summary>
        void ClearAllowedKey();

        /// <summary>
        /// Tries to register the key to database
        /// </summary>
        /// <returns>True if operation succeeded, false if failed</returns>
        bool RegisterKey(Key newKey);

        /// <summary>
        /// Tries to remove the key from database
        /// </summary>
        /// <param name="key">Key to remove</param>
        /// <returns>True if operation succeeded, false if failed</returns>
        bool RemoveKey(Key key);

        /// <summary>
        /// Loads keys from the database
        /// </summary>
        void RefreshKeys();

        /// <summary>
        /// Registers user in DB and saves Guid to local storage
        /// </summary>
        /// <returns> Signs if operation proceeded successfully </returns>
        Result<Guid> RegisterUser();

        /// <summary>
        /// Fetches User ID from local storage and checks if such exists in DB. 
        /// </summary>
        Result<Guid> GetUserId();
    }
}
