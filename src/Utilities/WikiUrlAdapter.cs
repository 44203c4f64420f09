/*
 * Adjusts a wiki URL for a device type taken from the last segment of fmTypeUrl.
 */
using System;
using System.IO;

namespace Configuration.Generator.Utilities;

public static class WikiUrlAdapter
{
    public static string Change(string wikiUrl, string fmTypeUrl)
    {
        var deviceType = Path.GetFileName(fmTypeUrl) + "_";
        // If either hard-coded model name appears in any case, its prefix plus underscore becomes
        // that last segment plus underscore. So ".../X_Page" with fmTypeUrl ".../Y" gives
        // ".../Y_Page", where X is one of those names.
        if (wikiUrl.Contains("FMB001", StringComparison.OrdinalIgnoreCase) || wikiUrl.Contains("FMB120", StringComparison.OrdinalIgnoreCase))
            return wikiUrl.Replace("FMB001_", deviceType, StringComparison.OrdinalIgnoreCase).Replace("FMB120_", deviceType, StringComparison.OrdinalIgnoreCase);

        // Otherwise, only an exact "{CurrentDeviceUrl}" token is replaced, and it is replaced with
        // the full fmTypeUrl.
        return wikiUrl.Replace("{CurrentDeviceUrl}", fmTypeUrl);
    }
}
