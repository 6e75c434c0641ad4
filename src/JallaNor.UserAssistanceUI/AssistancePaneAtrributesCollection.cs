using System.Collections.ObjectModel;

namespace JallaNor.UserAssistanceUI
{
    /// <summary>
    /// The Views read from a user-assistance configuration file.
    /// </summary>
    public class AssistancePaneAtrributesCollection : Collection<AssistancePaneAttributes>
    {
    }
}
