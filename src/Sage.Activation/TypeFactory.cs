using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

namespace Sage.Activation
{
	/// <summary>
	/// Creates the type a component or task element names, through its public parameterless
	/// constructor, uninitialized.
	/// </summary>
	public static class TypeFactory
	{
		public static object CreateObject(XmlNode node)
		{
			string assemblyName = ActivationTypeNode.GetAssemblyAttributeValue(node);
			string typeName = ActivationTypeNode.GetTypeAttributeValue(node);
			Assembly assembly = LoadAssembly(assemblyName, ActivationTypeNode.GetCodebaseAttributeValue(node));
			return Activator.CreateInstance(assembly.GetType(typeName, true));
		}

		/// <summary>
		/// Creates the type the iterator's current element names.
		/// </summary>
		public static object CreateObject(XPathNodeIterator iterator)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(iterator.Current.OuterXml);
			return CreateObject(document.DocumentElement);
		}

		/// <summary>
		/// Loads the assembly from its codebase folder when it is there, else by name from the
		/// program's folder.
		/// </summary>
		private static Assembly LoadAssembly(string assemblyName, string codebase)
		{
			if (codebase != null && codebase.Length > 0)
			{
				foreach (string extension in new string[] { ".dll", ".exe" })
				{
					string path = Path.Combine(codebase, assemblyName + extension);
					if (File.Exists(path))
						return Assembly.LoadFrom(path);
				}
			}
			return Assembly.Load(assemblyName);
		}
	}
}
