using System;
using System.Collections;
using System.Runtime.InteropServices;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Global Data Store for cross process use
	/// </summary>
	[ComVisible(false)]
	public class GlobalDataStore : MarshalByRefObject, IGlobalDataStore
	{
		#region private members

		/// <summary>
		/// Keys stay sorted with SortedList; every access locks SyncRoot because remoting calls
		/// from several clients arrive on different threads.
		/// </summary>
		private readonly SortedList _dataStore = new SortedList();

		#endregion

		#region constructors
		/// <summary>
		/// Default constructor for a global data store object
		/// </summary>
		public GlobalDataStore()
		{}
		#endregion

		#region IGlobalDataStore Members

		/// <summary>
		/// Adds new data to the store.Keys must be unique. 
		/// Throws an exception if the key is not unique.
		/// </summary>
		/// <param name="ID">The key of the new data instance</param>
		/// <param name="data">The data. Caller should create a copy of data before passing in.</param>
		public void AddData(string ID, object data)
		{
			// The check and the Add take the lock separately, so a second caller can add the same
			// key in between; SortedList.Add then throws.
			ValidateNewID(ID);
			ArgumentValidator.ValidateNonNullReference(data,"data", "GlobalDataStore");
			lock (_dataStore.SyncRoot)
			{
				// The object is stored as passed; a serializable value was already copied by
				// remoting, while a MarshalByRef value stays a reference to the caller's object.
				_dataStore.Add(ID, data);
			}
		}

		/// <summary>
		/// Updates the data for the specified key in the data store.
		/// Throws an exception if the key is not found.
		/// </summary>
		/// <param name="ID">The key to the data.</param>
		/// <param name="data">The new data to store. Caller should create a copy of data before passing in.</param>
		public void UpdateData(string ID,object data)
		{
			lock (_dataStore.SyncRoot)
			{
				ValidateContainedID(ID);
				ArgumentValidator.ValidateNonNullReference(data,"data", "GlobalDataStore");
				// The indexer would add a missing key, but ValidateContainedID, under this same
				// lock, has already thrown for one, so this only replaces.
				_dataStore[ID] = data;
			}
		}

		/// <summary>
		/// Returns the data associated with the key.
		/// Throws an exception if the key is not found.
		/// </summary>
		/// <param name="ID">The key to the data.</param>
		/// <returns>The data corresponding with the request key.
		/// Callers should make a copy.</returns>
		public object GetData(string ID)
		{
			lock (_dataStore.SyncRoot)
			{
				// Checked under the lock of the read, so a key another caller removes throws here
				// rather than reading null.
				ValidateContainedID(ID);
				return _dataStore[ID];
			}
			
		}

		/// <summary>
		/// Removes data from the store.
		/// Throws an exception if key is not found.
		/// </summary>
		/// <param name="ID">The key to remove.</param>
		public void RemoveData(string ID)
		{
			lock (_dataStore.SyncRoot)
			{
				ValidateContainedID(ID);
				_dataStore.Remove(ID);
			}
		}

		/// <summary>
		/// Returns true if a key/value pair exists for the provided key.
		/// </summary>
		/// <param name="ID">The key to search.</param>
		/// <returns>True if the key is found, otherwise false.</returns>
		public bool Contains(string ID)
		{
			lock (_dataStore.SyncRoot)
			{
				// A null ID makes SortedList throw ArgumentNullException here, unlike the other
				// members, which validate first.
				return _dataStore.ContainsKey(ID);
			}
		}

		#endregion

		#region MarshalByRefObject overrides
		/// <summary>
		/// Obtains a lifetime service object to control the lifetime policy for this instance.
		/// </summary>
		/// <returns>An object of type System.Runtime.Remoting.Lifetime.ILease used to control
		/// the lifetime policy for this instance. This is the current lifetime service object
		/// for this instance if one exists; otherwise, a new lifetime service object initialized
		/// to the value of the System.Runtime.Remoting.Lifetime.LifetimeServices.LeaseManager
		/// PollTime property.</returns>
		public override object InitializeLifetimeService()
		{
			// A null lease keeps this remoted store alive for the life of the host process instead
			// of expiring after idle time.
			return null;
		}
		#endregion

		#region private methods

		private void ValidateNewID(string ID)
		{
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", "GlobalDataStore");
			string message;
			lock (_dataStore.SyncRoot)
			{
				if (_dataStore.Contains(ID))
				{
					message = Strings.DataWithThisKeyAlreadyExists;
					EventLogger.WriteMessage("GlobalDataStore", message, MessageType.Error);
					throw new ArgumentException(message, "ID");
				}
			}
		}

		private void ValidateContainedID(string ID)
		{
			ArgumentValidator.ValidateNonEmptyString(ID, "ID", "GlobalDataStore");
			lock (_dataStore.SyncRoot)
			{
				if (!_dataStore.Contains(ID))
				{
					// The process ID goes into the message because the store is shared by several
					// processes and the log must show which one asked.
					int currentProcId = System.Diagnostics.Process.GetCurrentProcess().Id;
					string message = string.Format(Strings.NoDataWithIdFormat, ID, currentProcId);
					EventLogger.WriteMessage("GlobalDataStore", message, MessageType.Error);
					throw new ArgumentException(message, "ID");
				}
			}
		}

		#endregion
	}
}
