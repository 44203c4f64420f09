/*
 * Keeps license keys and a user id in a per-user Windows registry subkey and answers whether a
 * spec id may be used. Keys is a cache rebuilt from the registry by GetKeys on construction, on
 * refresh, and after each write. It maps each integer value name to its parsed key. CanUse first
 * honours one in-memory allowed spec id, then looks for a valid cached key with that spec id.
 */
using Configuration.Generator.Spec;
using Configurator.Shared.Functional;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Configuration.Generator.Shared.Services
{
    public class ExtensionsService : IExtensionsService
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stays null if opening the subkey fails in the constructor.
        /// </summary>
        private RegistryKey registryKey;
        /// <summary>
        /// Zero serves as the cleared state.
        /// </summary>
        private int _allowedKey = 0;

        public ExtensionsService()
        {
            Keys = new Dictionary<int, Key>();
            try
            {
                // Opens HKCU\Software and creates the two subkeys if they are missing. A failure
                // is only logged, which leaves Keys empty.
                registryKey = Registry.CurrentUser
                    .OpenSubKey("Software",writable: true)
                    .CreateSubKey("Jalterex")
                    .CreateSubKey("Configurator");
                Log.Info("Key was created");
                GetKeys();
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to create key");
            }
        }
        
        public Guid UserId { get; private set; }
        public Dictionary<int, Key> Keys { get; }

        public void SetAllowedKey(int allowedKey)
        {
            _allowedKey = allowedKey;
        }

        public void ClearAllowedKey()
        {
            _allowedKey = 0;
        }

        public void RefreshKeys()
        {
            // The null-conditional calls leave registryKey null when the Software key cannot be
            // opened.
            registryKey = Registry.CurrentUser.OpenSubKey("Software", writable: true)
                ?.CreateSubKey("Jalterex")?.CreateSubKey("Configurator");
            Log.Info("Key was created");
            GetKeys();
        }
        
        public Result<Guid> RegisterUser()
        {
            try
            {
                var userId = Guid.NewGuid();
                // The Guid is written as a string value named id. The reload through GetKeys then
                // parses it back into UserId.
                registryKey.SetValue("id", userId);
                Log.Info("User was registered");
                GetKeys();
                return Result.Ok(userId);
            }
            catch (Exception e)
            {
                return Result.Fail<Guid>("Failed to register user. Reason: " + e.Message);
            }
        }
        
        public Result<Guid> GetUserId()
        {
            // UserId is set only by GetKeys, when an id value exists in the registry.
            if (UserId != Guid.Empty)
            {
                return Result.Ok(UserId);
            }

            return Result.Fail<Guid>("Unable to determine identity.");
        }

        public bool RegisterKey(Key newKey)
        {
            try
            {
                // The new value name is one more than the highest cached id. For example, ids 1, 2
                // and 5 give 6, and an empty cache gives 1.
                var keyId = 0;
                if (Keys.Count > 0)
                {
                    keyId = Keys.Max(x => x.Key);
                }

                keyId++;
                // A key with the same name and spec id counts as already registered, so the method
                // returns true without writing anything.
                if (Keys.Any(x => string.Equals(x.Value.Name, newKey.Name, StringComparison.Ordinal) && x.Value.SpecId == newKey.SpecId))
                {
                    return true;
                }

                registryKey.SetValue(keyId.ToString(CultureInfo.InvariantCulture), newKey.KeyString);
                GetKeys();
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to register key");
            }
            
            return false;
        }

        public bool RemoveKey(Key key)
        {
            var keyPair = Keys.FirstOrDefault(x => string.Equals(x.Value.Name, key.Name, StringComparison.Ordinal) && x.Value.SpecId == key.SpecId);
            // FirstOrDefault on the dictionary yields a default pair with a null Value when
            // nothing matches.
            if (keyPair.Value == null)
            {
                return false;
            }
            
            try
            {
                registryKey.DeleteValue(keyPair.Key.ToString(CultureInfo.InvariantCulture));
                GetKeys();
                return true;
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to remove key");
            }
            
            return false;
        }

        public IKey CanUse(int specId)
        {
            // The allowed spec id bypasses the stored keys entirely.
            if(specId == _allowedKey)
            {
                return new SimpleKey(specId);
            }
            
            var key = Keys.FirstOrDefault(x => x.Value.SpecId == specId);
            // Only the first key with the spec id, in dictionary order, is checked, and it must
            // still report IsValid.
            if (key.Value != null && key.Value.IsValid)
            {
                return key.Value;
            }

            return null;
        }

        private void GetKeys()
        {
            Keys.Clear();
            var valueNames = registryKey.GetValueNames();
            foreach (var valueName in valueNames)
            {
                var value = registryKey.GetValue(valueName);

                // Only value names that parse as integers are treated as keys. Values that fail
                // Key.Create validation are skipped without logging.
                if (int.TryParse(valueName, out var parsedValue))
                {
                    var key = Key.Create(value.ToString());
                    if (key.IsValid)
                    {
                        Keys.Add(parsedValue, key);
                    }
                }

                if (valueName.Equals("id"))
                {
                    // Guid.Parse throws if the stored id value is malformed.
                    UserId = Guid.Parse(value.ToString());
                }
            }
        }
    }
}
