// Stand-in for the platform-specifics helper package (Platforms/Platform): tells which platform the build runs on.
// Here it is always a desktop build.
public enum Platform
{
    Standalone,
    WEB,
    iPhone
}

public static class Platforms
{
    public static Platform platform { get { return Platform.Standalone; } }
}
