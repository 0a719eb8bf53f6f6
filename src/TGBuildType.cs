/// <summary>
/// Kind of build, premium or free; TGBuildConfig.BUILD_TYPE sets this build to Free.
/// </summary>
public enum TGBuildType
{
    Premium,
    Free
}
