// Stand-in for the platform-specifics helper package (Platforms/Platform): tells which platform the build runs on,
// from the setting SYDER_PLATFORM (a Platform name: iPhone for a phone or tablet, WEB); a desktop build when unset.
public enum Platform
{
    Standalone,
    WEB,
    iPhone
}

public static class Platforms
{
    public static Platform platform
    {
        get
        {
            Platform p;
            return System.Enum.TryParse(System.Environment.GetEnvironmentVariable("SYDER_PLATFORM"), true, out p) ? p : Platform.Standalone;
        }
    }
}
