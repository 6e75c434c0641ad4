/*
 * Holds the text of one View from the user-assistance configuration file, either its layout or its
 * component; AssistancePaneAtrributesCollection holds a list of them. Every property is a plain
 * string get/set with no parsing or check. So the position and size stay text here, and a property
 * never set stays null.
 */
namespace JallaNor.UserAssistanceUI
{
    /// <summary>
    /// One View of the user-assistance configuration file: its layout (VName, XVal, YVal,
    /// Height, Width) or its component (AssemblyName, AssemblyPath, ClassName), as text.
    /// </summary>
    public class AssistancePaneAttributes
    {
        private string _viewName;
        /// <summary>
        /// LocationX and LocationY, like FormHeight and FormWidth, keep the value as written. A
        /// value that is not a number is stored without complaint.
        /// </summary>
        private string _locationX;
        private string _locationY;
        private string _formHeight;
        private string _formWidth;
        private string _assemblyName;
        private string _assemblyPath;
        private string _className;

        public string ViewName
        {
            get { return _viewName; }
            set { _viewName = value; }
        }

        public string LocationX
        {
            get { return _locationX; }
            set { _locationX = value; }
        }

        public string LocationY
        {
            get { return _locationY; }
            set { _locationY = value; }
        }

        public string FormHeight
        {
            get { return _formHeight; }
            set { _formHeight = value; }
        }

        public string FormWidth
        {
            get { return _formWidth; }
            set { _formWidth = value; }
        }

        public string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; }
        }

        public string AssemblyPath
        {
            get { return _assemblyPath; }
            set { _assemblyPath = value; }
        }

        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }
    }
}
