// Stand-in for the analyzer's browser add-on edition, whose COM server drives a browser and can't
// be had here: the interface that the demo drives.
namespace IEHTTPAnalyzer
{
    public interface IHTTPAnalyzerAddOn : HTTPAnalyzer.IHTTPAnalyzer
    {
        bool IsPaused { get; }
        void Pause();
        void Resume();
        void NavigateAndWait(string URL, int Timeout);
        void SetFilter(string FilterFile);
        void ClearFilter();
    }
}
