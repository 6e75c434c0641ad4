namespace JallaNor.Core
{
    /// <summary>
    /// A pane of the user-assistance window, as the window knows it.
    /// </summary>
    public interface IView
    {
        /// <summary>Which pane it is: 0 Main Panel, 1 ToC, 2 List of Topics, 3 Tabs, 4 Topics, 5 ViewLiner, 6 ColorMap, 7 Layout.</summary>
        int ControlId { get; set; }

        string ViewName { get; set; }

        bool Orientation { get; set; }

        bool Visible { get; set; }
    }
}
