/*
 * Shows one ITask as a tree node and keeps the node's text, colour and icon in step with the task.
 * The Task setter hooks the task's EnabledChanged event and registers RefreshText for
 * REFRESH_TASK_TEXT messages. Both paths update the node, and each first moves the call onto the
 * tree's UI thread when needed. The message dispatcher is built lazily from the app shell's
 * LocalMessageBoard. Dispose undoes the event hook and the message registration.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Sage.Messaging;
using Sage.AppShell.Messages;

namespace Sage.UI.AppShell
{
	internal class TreeTaskNode : TreeNode, IMessageTargetDispatcherProvider
	{
		#region Private Variables
		private ITask _task;
		private IAppShell _appshell;
		/// <summary>
		/// Stays null until MessageTargetDispatcher is first read, which then creates it from the
		/// app shell's local message board.
		/// </summary>
		private IMessageTargetDispatcher _taskMessageTargetDispatcher = null;
		#endregion

		#region Construction
		public TreeTaskNode(IAppShell appshell, ITask task)
		{
			Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(appshell, "appshell", "TreeTaskNode");
			Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(task, "task", "TreeTaskNode");

			_appshell = appshell;
			Task = task;
		}

		/// <summary>
		/// Leaves the task unset, so Task must be assigned before Refresh or the display helpers
		/// run, since they read the task directly.
		/// </summary>
		public TreeTaskNode(IAppShell appshell)
		{
			Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(appshell, "appshell", "TreeTaskNode");
			
			_appshell = appshell;
		}
		#endregion

		public ITask Task
		{
			get { return _task; }
			set 
			{
				ValidateNonNullReference( value, "Task" );
				
				_task = value;
				_task.EnabledChanged += new System.EventHandler( EnabledChangedHandler );
				// The target method is found by the name "RefreshText", so renaming that private
				// method stops the node from receiving text refresh messages.
				MessageTargetDispatcher.RegisterMessageTargetDelegate( tsAppShellMessages.REFRESH_TASK_TEXT, this, "RefreshText" );
				// Refresh runs before Tag is set, so the node's text, colour and icon already
				// match the task when the tag appears.
				Refresh();
				Tag = _task;
			}
		}

		public void Dispose()
		{
			if( _task != null ) 
			{
				_task.EnabledChanged -= new System.EventHandler(EnabledChangedHandler);
				_task = null;
			}

			// Runs even when no task was ever set, which can create the dispatcher just to
			// unregister from it.
			MessageTargetDispatcher.UnRegisterMessageTargetDelegate( tsAppShellMessages.REFRESH_TASK_TEXT, this, "RefreshText" );

			GC.SuppressFinalize(this);
		}

		#region Private Methods
		private void EnabledChangedHandler(object sender, EventArgs arguments)
		{
			Refresh();
		}

		public void Refresh()
		{
            // A node attached to a tree and called off the UI thread calls itself again through
            // the tree's Invoke and returns. A node not in a tree updates directly.
            if (this.TreeView != null)
            {
                if (this.TreeView.InvokeRequired)
                {
                    this.TreeView.Invoke(new MethodInvoker(this.Refresh));
                    return;
                }
            }

			string text = _task.ShortName;
			if (this.Text != text)
			{
				this.Text = _task.ShortName;
			}

			// Each property is written only when it differs, so an unchanged task leaves the node
			// untouched.
			if (this.ForeColor != this.TaskDisplayForeColor())
			{
				this.ForeColor = TaskDisplayForeColor();
			}

			if (this.ImageIndex != TaskDisplayIcon())
			{
				this.ImageIndex = TaskDisplayIcon();
				this.SelectedImageIndex = TaskDisplayIcon();
			}

		}

		private void ValidateNonNullReference( Object reference, string argumentName )
		{
			if( reference == null )
			{
				string message = string.Format(Strings.NullFormat, argumentName);				
				throw new System.ArgumentNullException(argumentName, message);
			}
		}

		private int TaskDisplayIcon()
		{
			// A task that is either disabled or hidden gets the shell's "Unavailable" icon instead
			// of its own IconIndex.
			if (!_task.Enabled || !_task.Visible)
			{
				return _appshell.ImageManager.IndexOfIcon("Unavailable");
			}
			else
			{
				return _task.IconIndex;
			}
		}

		private Color TaskDisplayForeColor()
		{
			Color foreColor = Color.FromKnownColor(KnownColor.ControlText);
			// Uses the same disabled-or-hidden test as TaskDisplayIcon, so a greyed-out label
			// always comes with the unavailable icon.
			if (!Task.Enabled || !Task.Visible)
			{
				foreColor = Color.FromKnownColor(KnownColor.LightGray);
			}

			return foreColor;
		}

		private void RefreshText(string xmlTypeDescriptor, object argument)
		{
            if (this.TreeView != null)
            {
                if (this.TreeView.InvokeRequired)
                {
                    // Passes the message arguments through to the UI thread. Beyond this call they
                    // are unused, since only the task's ShortName is shown.
                    this.TreeView.Invoke(new SafeRefreshText(this.RefreshText), new object[] { xmlTypeDescriptor, argument });
                    return;
                }
            }

			string text = _task.ShortName;

			if( text != this.Text ) {
				this.Text = text;
			}
	    }

		private delegate void SafeRefreshText(string xmlTypeDescriptor, object argument);

		#endregion

		public IMessageTargetDispatcher MessageTargetDispatcher
		{			
			get
			{

				if (_taskMessageTargetDispatcher == null) 
				{
					if( _appshell == null )
					{
						throw new System.NullReferenceException( Sage.UI.AppShell.Strings.IAppShellInterfaceHasNotBeenSet );
					}

					_taskMessageTargetDispatcher = new Sage.Messaging.MessageTargetDispatcher(_appshell.LocalMessageBoard);
				}
				return _taskMessageTargetDispatcher;
			}
		}
	}
}
