// Stand-in for DirectShow video playback: a filter graph for one file and its video window
// (IVideoWindow). There is no picture on this host; the graph keeps its file, the window it is
// shown in, the video's position in that window and whether it runs.
internal sealed class DirectShowVideo
{
    internal string File;
    internal uint Owner;
    internal int Left, Top, Width, Height;
    internal bool Running;

    internal void SetWindowPosition(int left, int top, int width, int height)
    {
        Left = left;
        Top = top;
        Width = width;
        Height = height;
    }
}
