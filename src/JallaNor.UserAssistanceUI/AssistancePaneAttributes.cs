namespace JallaNor.UserAssistanceUI
{
	/// <summary>
	/// One View of the user-assistance configuration file: its layout (VName, XVal, YVal,
	/// Height, Width) or its component (AssemblyName, AssemblyPath, ClassName), as text.
	/// </summary>
	public class AssistancePaneAttributes
	{
		public string ViewName { get; set; }

		public string LocationX { get; set; }

		public string LocationY { get; set; }

		public string FormHeight { get; set; }

		public string FormWidth { get; set; }

		public string AssemblyName { get; set; }

		public string AssemblyPath { get; set; }

		public string ClassName { get; set; }
	}
}
