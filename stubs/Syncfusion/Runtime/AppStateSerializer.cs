// Stand-in for Syncfusion's AppStateSerializer and SerializeMode: a small working replacement, written from this repo's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Syncfusion.Runtime.Serialization
{
	/// <summary>Where an AppStateSerializer keeps its state.</summary>
	public enum SerializeMode
	{
		/// <summary>An XML file.</summary>
		XMLFile
	}

	/// <summary>A key/value store of application state kept in an XML file: an existing file is read on
	/// construction (a bad one throws), PersistNow writes it.</summary>
	public class AppStateSerializer
	{
		private readonly string _fileName;
		private readonly SortedDictionary<string, string> _values = new SortedDictionary<string, string>(StringComparer.Ordinal);

		/// <summary>Opens the store in <paramref name="fileName"/>, reading it if it exists.</summary>
		public AppStateSerializer(SerializeMode mode, string fileName)
		{
			_fileName = fileName;
			if (!File.Exists(fileName))
				return;
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			foreach (XmlElement entry in document.SelectNodes("/AppState/Entry"))
				_values[entry.GetAttribute("Key")] = entry.GetAttribute("Value");
		}

		/// <summary>Writes the store to its file.</summary>
		public void PersistNow()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("AppState");
			document.AppendChild(root);
			foreach (KeyValuePair<string, string> pair in _values)
			{
				XmlElement entry = document.CreateElement("Entry");
				entry.SetAttribute("Key", pair.Key);
				entry.SetAttribute("Value", pair.Value);
				root.AppendChild(entry);
			}
			document.Save(_fileName);
		}

		internal string GetValue(string key)
		{
			string value;
			return _values.TryGetValue(key, out value) ? value : null;
		}

		internal void SetValue(string key, string value)
		{
			_values[key] = value;
		}
	}
}
