// Stand-in for TGTools' gameplay recorder: recording is unavailable unless a test says otherwise.
using System.Collections.Generic;

public class TGRecGamePlay
{
    public enum TGRecGamePlayPosition
    {
        BottomRight
    }

    // Host side: only a test sets this (recording is unavailable by default) and reads what was shown.
    public bool available;
    public readonly List<TGRecGamePlayPosition> shown = new List<TGRecGamePlayPosition>();

    public bool RecordingAvailable()
    {
        return available;
    }

    public void ShowRecGamePlay(TGRecGamePlayPosition position)
    {
        shown.Add(position);
    }
}
