/// <summary>
/// Platform a build is made for; TGBuildConfig.BUILD_PLATFORM picks Standalone, the desktop one.
/// </summary>
public enum TGPlatformTarget
{
    WebGL,
    Android,
    iOS,
    Standalone
}
