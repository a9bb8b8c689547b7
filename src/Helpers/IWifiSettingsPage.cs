namespace ElveLor.MobileSetup.Helpers
{
    /// <summary>
    /// Implemented by each platform: opens the phone's Wi-Fi settings.
    /// </summary>
    public interface IWifiSettingsPage
    {
        void GetWifiSettingsPage();
    }
}
