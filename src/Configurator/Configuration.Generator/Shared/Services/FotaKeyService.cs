/*
 * Stores one FOTA base URI and token in a per-user registry subkey, using the URI as the value
 * name and the token as the value data. Key holds the loaded pair, or an empty FotaKey when none
 * is stored or after a removal.
 */
using NLog;
using System;
using System.Linq;
using Microsoft.Win32;
using Configuration.Generator.Fota;

namespace Configuration.Generator.Shared.Services
{
    public class FotaKeyService : IFotaKeyService
    {
        private static readonly Logger Log = LogManager.GetCurrentClassLogger();

        private RegistryKey registryKey;

        public FotaKeyService()
        {
            Key = new FotaKey();
            try
            {
                RefreshKey();
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to create key");
            }
        }

        public FotaKey Key { get; private set; }

        public void RefreshKey()
        {
            registryKey = Registry.CurrentUser.OpenSubKey("Software", writable: true)
                ?.CreateSubKey("Jalterex")?.CreateSubKey("Fota");
            Log.Info("Key was created");
            GetKey();
        }

        public void RegisterKey(FotaKey newKey)
        {
            try
            {
                // Other stored URIs are not deleted. The next refresh therefore reloads whichever
                // value name comes last, which may differ from the key set here.
                registryKey.SetValue(newKey.Uri, newKey.KeyString);
                Key = newKey;
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to add key");
            }
        }

        public void RemoveKey(string uri)
        {
            try
            {
                registryKey.DeleteValue(uri);
                // After removal, the in-memory key is reset even if other URIs remain stored.
                Key = new FotaKey();
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to remove key");
            }
        }

        private void GetKey()
        {
            // Only the last value name returned is used, so with several stored URIs just one is
            // loaded.
            var value = registryKey.GetValueNames().LastOrDefault();
            if (value == null)
            {
                Key = new FotaKey();
                return;
            }

            Key = new FotaKey(value, registryKey.GetValue(value).ToString());
        }
    }
}
