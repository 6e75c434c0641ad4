using System;

namespace JallaNor.UserAssistanceUI.UIComponents
{
    public delegate void FTSearchEventHandler(object sender, SearchEventArgs e);

    /// <summary>
    /// A request for a full-text search.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
    }
}
