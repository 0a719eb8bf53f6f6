/// <summary>
/// What this build is: a free desktop build.
/// </summary>
public static class TGBuildConfig
{
    public static TGPlatformTarget BUILD_PLATFORM = TGPlatformTarget.Standalone;
    public static TGBuildType BUILD_TYPE = TGBuildType.Free;
}
