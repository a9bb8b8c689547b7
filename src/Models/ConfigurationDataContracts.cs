/*
 * These are nested shapes for the firmware's configuration calls. The set request wraps config,
 * then wifi, then an ap block holding only an enable switch and an sta block with enable, ssid and
 * pass. The save request carries only a reboot flag.
 */
namespace ElveLor.MobileSetup.Models
{
    // The JSON firmware's configuration, sent to /rpc/Config.Set and /rpc/Config.Save; the
    // property names are the firmware's own.
    public class ConfigurationSettingsSetDataContract
    {
        public ConfigDataContract config { get; set; }
    }

    public class ConfigDataContract
    {
        public WifiDataContract wifi { get; set; }
    }

    public class WifiDataContract
    {
        public WifiAPDetailsDataContract ap { get; set; }
        public WifiSTADetailsDataContract sta { get; set; }
    }

    public class WifiAPDetailsDataContract
    {
        public bool enable { get; set; }
    }

    public class WifiSTADetailsDataContract
    {
        public bool enable { get; set; }
        public string ssid { get; set; }
        public string pass { get; set; }
    }

    public class ConfigurationSettingsSaveDataContract
    {
        public bool reboot { get; set; }
    }
}
