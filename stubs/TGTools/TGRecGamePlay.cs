// Stand-in for TGTools' gameplay recorder: recording is unavailable here.
public class TGRecGamePlay
{
    public enum TGRecGamePlayPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public bool RecordingAvailable()
    {
        return false;
    }

    public void ShowRecGamePlay(TGRecGamePlayPosition position)
    {
    }
}
