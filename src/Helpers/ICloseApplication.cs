namespace ElveLor.MobileSetup.Helpers
{
    /// <summary>
    /// Implemented by each platform: closes the app.
    /// </summary>
    public interface ICloseApplication
    {
        void CloseApplication();
    }
}
