using System;
using System.Collections;
using System.Xml;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Reflection;

using Sage.Diagnostics;
using Sage.Messaging;
using Sage.Activation;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// TaskReferenceFactory is used to create task reference objects.
	/// </summary>
	public class TaskReferenceFactory : ITaskFactory
	{
		#region private members

		//we keep track of which tasks are active across all instances
		//THIS IS A SHARED COLLECTION
        private static readonly SortedList _activeTasks = new SortedList();
        //the appshell instance that the factory is initialized with
		private IAppShell _appshell = null;
		
		#endregion

		#region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskReferenceFactory"/> class.
        /// </summary>
		public TaskReferenceFactory()
		{
		}//ctor

		#endregion

		#region ITaskFactory implementation
		/// <summary>
		/// Called to initialize the factory prior to creating tasks.
		/// </summary>
		/// <param name="appshell">The appshell to be initialized with.</param>
		public void Initialize( IAppShell appshell )
		{
			ValidateNonNullReference( appshell, "appshell" );

			_appshell = appshell;
		}//Initialize


		/// <summary>
		/// Uses the pass in xml definition to insantiate the correct task type that is described.
		/// </summary>
		/// <param name="XmlTaskDefinition">
		/// An xml snippet that describes a task to construct.  The snippet
		/// should include the complete <TaskDefinition> beginning element
		/// and the complete ending </TaskDefinition> element.  
		/// </param>
		/// <returns>Reference to the newly created task.</returns>
		public ITask CreateTask( string XmlTaskDefinition )
		{
			return CreateTask( false, XmlTaskDefinition );
		}


		
		/// <summary>
		/// Uses the pass in xml definition to insantiate the correct task type that is described.
		/// </summary>
		/// <param name="XmlTaskDefinition">
		/// An xml snippet that describes a task to construct.  The snippet
		/// should include the complete <TaskDefinition> beginning element
		/// and the complete ending </TaskDefinition> element.  
		/// </param>
		/// <param name="attemptToReinitializeTask">If true, will call
		/// ITask.InitializeFromXml to attempt to re-initialize an
		/// already created task.</param>
		/// <returns>Reference to the newly created task.</returns>
		public ITask CreateTask( bool attemptToReinitializeTask, 
			string XmlTaskDefinition )
		{
			ValidateInitialization();

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml( XmlTaskDefinition );

			XmlNode taskNode = doc.DocumentElement;
			XmlNode taskInfo = taskNode.SelectSingleNode( "child::TaskInfo" );
			
			string taskId = GetTaskId( taskInfo );
			attemptToReinitializeTask |= GetReinitializeFlag( taskInfo );

			ITask newTask = null;

			if ( TaskIsActive( taskId ) )
			{
				//the task is already created, thus we return a reference
				TaskReference taskRef = new TaskReference( GetActiveTask( taskId ) );

				if ( attemptToReinitializeTask )
				{
					//call InitializeFromXml() to bring the task in line with
					//the incoming task definition
					taskRef.ReferencedTask.InitializeFromXml( _appshell, XmlTaskDefinition );
				}

				taskRef.LoadAttributesFromXml( XmlTaskDefinition );

				newTask = taskRef;
			}
			else
			{
				//the task is new and needs to be created
				newTask = CreateNewTask( taskNode, taskInfo );
			}

			return newTask;
		}

		/// <summary>
		/// This method is called to create a task instance when the caller knows that
		/// the provider key, file, and id are valid. Typically this method is called
		/// by applications who need to implement their own new/open logic, for example
		/// by implementing their own task dialog.
		/// </summary>
		/// <param name="providerKey">The provider key of the task to retrieve.</param>
		/// <param name="providerFile">The provider file of the task to retrieve.</param>
		/// <param name="taskId">The ID of the task to retrieve.</param>
		/// <returns>ITask instance if the task with the specified parameters can be found/created.
		/// Returns <strong>null</strong> if task with specified parameters cannot be created.
		/// </returns>
		/// <exception cref="ArgumentException">providerKey, providerFile, or taskId arguments 
		/// (assuming they are not null) are not valid.</exception>
		/// <remarks>
		/// It is important to remember when calling this function that task providers are not guaranteed to 
		/// by loaded at the time this function is called, as a result taskId is required because it would 
		/// be impossible to tell whether or not the task source did not exist, or there was no problem 
		/// but the taskId to locate the task was not valid.
		/// </remarks>
		public ITask CreateTaskFromProvider( string providerKey, string providerFile, 
			string taskId )
		{
			ValidateInitialization();

			ITask retVal = null;

			if ( TaskIsActive( taskId ) )
			{
				//the task is already created, thus we return a reference
				retVal = new TaskReference( GetActiveTask( taskId ) );
			}
			else
			{
				//the task is new and needs to be created
				retVal = CreateTask( GetTaskXml( providerKey, providerFile, taskId ) );
			}

			return retVal;
		}

		/// <summary>
		/// This method is called to retrieve the raw task xml from the specified 
		/// provider key, file, and id.
		/// </summary>
		/// <param name="providerKey">The provider key of the task to retrieve.</param>
		/// <param name="providerFile">The provider file of the task to retrieve.</param>
		/// <param name="taskId">The ID of the task to retrieve.</param>
		/// <returns>The raw xml of the task, or String.Empty if the task could not be found</returns>
		/// <exception cref="ArgumentException">providerKey, providerFile, or taskId arguments 
		/// (assuming they are not null) are not valid.</exception>
		/// <exception cref="SecurityException">Caller has insufficient security trust level to
		/// call the method.
		/// </exception>
		public string GetTaskXml( string providerKey, string providerFile, 
			string taskId )
		{
			ArgumentValidator.ValidateNonEmptyString( providerKey, "providerKey", 
				"TaskReferenceFactory::GetTaskXml" );
			ArgumentValidator.ValidateNonEmptyString( providerFile, "providerFile", 
				"TaskReferenceFactory::GetTaskXml" );
			ArgumentValidator.ValidateNonEmptyString( taskId, "taskId", 
				"TaskReferenceFactory::GetTaskXml" );

			//this method is designed to only be called by code in the
			//tsShellTasks assembly.  At this time we don't have a mechanism
			//to allow trusted assemblies to call it.  So, we peform a token
			//comparison between the executing and calling assemblies.  If
			//the tokens differ, then we throw a security exception.

			string message;

			if ( !TokensAreEqual( Assembly.GetExecutingAssembly().GetName().GetPublicKeyToken(), 
					Assembly.GetCallingAssembly().GetName().GetPublicKeyToken() ) )
			{
				message = Strings.UnauthorizedClientHasCalledTaskReferenceFactoryGetTaskXml;

				EventLogger.WriteMessage( "TaskReferenceFactory::GetTaskXml", 
					message, MessageType.Warning );
				throw new SecurityException( message );
			}

			ValidateInitialization();

			string providerFolder = string.Empty;
			
			MessageResponseCollection responses = 
				new MessageResponseCollection( _appshell.LocalMessageBoard.SendMessage( 
				new MessageTypeDescriptor( "ResolveProviderKey" ).Xml, providerKey ) );

			if ( responses.SuccessCount > 0 )
			{
				if ( responses.Successes.Item(0).ReturnParams.Find( "ProviderFolder" ) != null )
				{
					providerFolder = responses.Successes.Item(0).ReturnParams.Find( "ProviderFolder" ).Text;
				}
			}

			string providerPath = string.Format( "{0}\\{1}", providerFolder, providerFile );

			if ( !File.Exists( providerPath ) )
			{
				throw new ArgumentException( 
					string.Format( 
						Strings.ProviderFileDoesNotExistFormat, 
						providerPath ), providerFile );
			}

			//open the provider file, and find the correct node within it
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;

			using( Stream stream = Sage.Desktop.DesktopTaskProvider.GetTaskStream( providerPath ) )
			{
				doc.Load( stream );
			}
			
			XmlNode taskDefinition = null;

			foreach ( XmlNode node in doc.SelectNodes( "//TaskInfo[@ID]" ) )
			{
				if ( node.Attributes.GetNamedItem( "ID" ).Value == taskId )
				{
					taskDefinition = node;
					break;
				}
			}

			if ( taskDefinition == null )
			{
				throw new ArgumentException( 
					string.Format( 
					Strings.IDDoesNotExistInProviderFileFormat,
					taskId,
					providerPath ),
					providerFile );
			}

			return taskDefinition.ParentNode.OuterXml;
		}

		bool TokensAreEqual( byte[] token1, byte[] token2 )
		{
			bool equal = true;

			if ( token1.Length == token2.Length )
			{
				for( int i = 0; i < token1.Length; i++ )
				{
					if ( token1[ i ] != token2[ i ] )
					{
						equal = false;
						break;
					}
				}
			}
			else
			{
				equal = false;
			}

			return equal;
		}

		/// <summary>
		/// Created to support our goal of having a fluent interface.
		/// </summary>
		/// <param name="XmlTaskDefinition">
		/// An xml snippet that describes a task to construct.  The snippet
		/// should include the complete <TaskDefinition> beginning element
		/// and the complete ending </TaskDefinition> element.  
		/// </param>
		/// <returns>Reference to the newly created task reference.</returns>
		public ITask CreateTaskReference( string XmlTaskDefinition )
		{
			return CreateTask( XmlTaskDefinition );
		}

		#endregion

		#region global state functions
		/// <summary>
		/// Clears out all active tasks.  This is primarily useful when we
		/// load a new application.
		/// </summary>
		public static void ClearActiveTasks()
		{
            lock ( _activeTasks.SyncRoot )
            {
                _activeTasks.Clear();
            }
		}
		#endregion

		#region private methods
		/// <summary>
		/// Verifies that the implementation is initialized before creating 
		/// tasks.  Throws an exception when initialization fails.
		/// </summary>
		private void ValidateInitialization()
		{
			if ( _appshell == null )
			{
				string message = Strings.FactoryNotInitialized;
				throw new InvalidOperationException( message );
			}
		}//validateInitialization


		/// <summary>
		/// Validates that the specified argument value is non-null.
		/// </summary>
		/// <param name="reference">The verified object.</param>
		/// <param name="argumentName">The name of the validated object.</param>
		/// <exception cref="ArgumentNullException">Thrown when the specified reference is null.</exception>
		private void ValidateNonNullReference( object reference, string argumentName )
		{
			if ( reference == null )
			{
				string message = String.Format( Strings.NullFormat, argumentName );
				throw new ArgumentNullException( argumentName, message );
			}
		}//ValidateNonNullReference


		/// <summary>
		/// Helper function which returns the taskId, as Xml is not be guaranteed
		/// to be schema valid.
		/// </summary>
		/// <param name="taskInfo">The xml node to use to find the TaskInfo child</param>
		/// <returns>A string containing the task id, or an empty string if this
		/// task does not have an ID attribute specified.
		/// </returns>
		private string GetTaskId( XmlNode taskInfo )
		{
			string taskId = string.Empty;

			if ( taskInfo != null && taskInfo.Attributes.GetNamedItem( "ID" ) != null )
			{
				taskId = taskInfo.Attributes.GetNamedItem( "ID" ).Value;
			}

			return taskId;
		}

		/// <summary>
		/// Helper function which returns the reinitialize flag.
		/// </summary>
		/// <param name="taskInfo">The xml node to use to find the TaskInfo child</param>
		/// <returns>A boolean set to true if the task's reinitialize flag is true,
		/// else false.</returns>
		private bool GetReinitializeFlag( XmlNode taskInfo )
		{
			bool reinitializeFlag = false;

			if ( taskInfo != null && taskInfo.Attributes.GetNamedItem( "Reinitialize" ) != null )
			{
				reinitializeFlag = Convert.ToBoolean( taskInfo.Attributes.GetNamedItem( "Reinitialize" ).Value );
			}

			return reinitializeFlag;
		}


		/// <summary>
		/// Helper function that checks the activeTasks sorted list to test 
		/// whether or not a task with the supplied id exists.
		/// </summary>
		/// <param name="taskId">id to search for</param>
		/// <returns>Returns true if a task with the supplied id exists, else false.</returns>
		private bool TaskIsActive( string taskId )
		{
			lock ( _activeTasks.SyncRoot )
			{
				return _activeTasks.Contains( taskId );
			}
		}


		/// <summary>
		/// Helper funtion that will retrieve a task
		/// with the supplied id from the activeTasks sorted list.
		/// </summary>
		/// <param name="taskId">id of the task to find</param>
		/// <returns>A reference to the task with taskId in the
		/// activeTasks sorted list.</returns>
		private ITask GetActiveTask( string taskId)
		{
			lock ( _activeTasks.SyncRoot ) 
			{
				return (ITask)(_activeTasks[ taskId ]);
			}
		}


		/// <summary>
		/// Helper function that creates a new task based on the pass in xml definition.
		/// </summary>
		/// <param name="taskNode">Root task definition</param>
		/// <param name="taskInfo">Task info node, can be null.</param>
		/// <returns>A reference to the newly created task.</returns>
		private ITask CreateNewTask( XmlNode taskNode, XmlNode taskInfo )
		{
			ITaskReference taskRef = 
				new TaskReference( (ITask) TypeFactory.CreateObject( taskNode ) );

			//for the class factory to return us a corrct task
			if ( taskInfo != null )
			{
				taskRef.InitializeFromXml( _appshell, taskInfo.OuterXml );
			}
			else
			{
				taskRef.Initialize( _appshell );
			}

			//the task is new, thus we add it to the active task list, unless another
			//thread has added one of its ID since TaskIsActive
			lock ( _activeTasks.SyncRoot )
			{
				if ( !_activeTasks.Contains( taskRef.ReferencedTask.ID ) )
				{
					_activeTasks.Add( taskRef.ReferencedTask.ID, taskRef.ReferencedTask );
				}
			}

			return taskRef;
		}
		#endregion

		#region encryption/decryption functions
		static Stream GetTaskStream( string taskFile )
		{
			// Read the file into the byte[].
			byte[] data = ReadBytes( taskFile );

			data = Decrypt( data );

			Stream resultStream = new MemoryStream( data, 0, data.Length );

			return resultStream;
		}


		static byte[] ReadBytes( string path )
		{
			byte[] content = null;

			using ( FileStream fileStream = new FileStream( path, 
						FileMode.Open, FileAccess.Read ) )
			{
				using ( BinaryReader binaryReader = new BinaryReader( fileStream ) )
				{
					// Read the source file into a byte array.
					content = binaryReader.ReadBytes( (int) fileStream.Length );
				}
			}

			return content;
		}


		static byte[] Decrypt(byte[] data)
		{
			byte[] result = null;

			// Using this method you can only use 8 byte lengths with DES
			// due to the limit on the provider.
			byte[] rgbKey = new Byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 }; 
			byte[] rgbIV = new Byte[8] { 0, 0, 0, 0, 0, 0, 0, 0 };

			// Create a DES decryptor from the byte arrays and return
			// the decrypted bytes.
			DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
			ICryptoTransform transform = dCSP.CreateDecryptor( rgbKey, rgbIV );
			result = transform.TransformFinalBlock( data, 0, data.Length );

			return result;
		}

		#endregion
	}//TaskReferenceFactory
	
}//namespace Sage.UI.AppShell
