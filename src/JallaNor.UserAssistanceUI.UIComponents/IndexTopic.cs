namespace JallaNor.UserAssistanceUI.UIComponents
{
    /// <summary>
    /// A topic found by an index search.
    /// </summary>
    public class IndexTopic
    {
        private readonly string _title;
        private readonly string _url;
        private readonly string _appFileName;

        public IndexTopic(string title, string url, string location)
        {
            _title = title;
            _url = url;
            _appFileName = GetAppFileName(location);
        }

        public string Title
        {
            get { return _title; }
        }

        public string URL
        {
            get { return _url; }
        }

        /// <summary>The file name part of the topic's location.</summary>
        public string AppFileName
        {
            get { return _appFileName; }
        }

        /// <summary>
        /// The file name part of a location, after its last '\' or '/'.
        /// </summary>
        public static string GetAppFileName(string location)
        {
            return location.Substring(location.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }
    }
}
