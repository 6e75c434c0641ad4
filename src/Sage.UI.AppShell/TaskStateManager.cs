/*
 * Tracks per-caller votes on whether a task is enabled and visible. Each changer object maps to a
 * TaskStateInfo whose State byte holds one bit per vote (1 for enabled, 2 for visible) plus the
 * latest reason. TaskStateManager counts how many changers have cleared each bit. The task counts
 * as enabled or visible only while that count is zero.
 */
using System;
using System.Collections;

using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Helper class which holds a changer's state vote and its reason.
	/// </summary>
	internal class TaskStateInfo
	{
		#region private members
		private byte m_state;
		private string m_reason;
		#endregion

		#region constructor
		public TaskStateInfo( byte stateVal, string reason )
		{
			m_state = stateVal;
			m_reason = reason;
		}
		#endregion

		#region public properties
		public byte State
		{
			get
			{
				return m_state;
			}
		}

		public string Reason
		{
			get
			{
				return m_reason;
			}
		}
		#endregion
	}


	/// <summary>
	/// Helper class which implements the voting scheme for enabling
	/// and disabling a task.
	/// </summary>
	internal class TaskStateManager
	{
		#region constants
		private const byte ENABLED_STATE = 1;
		private const byte VISIBLE_STATE = 2;
		#endregion

		#region private members
		/// <summary>
		/// Index 0 counts changers vetoing enabled and index 1 counts those vetoing visible,
		/// addressed through ENABLED_VETO and VISIBLE_VETO.
		/// </summary>
		private int[] _vetoCount = new int[ 2 ];
		private short ENABLED_VETO = 0;
		private short VISIBLE_VETO = 1;

		private Hashtable _stateVotes = new Hashtable();
		#endregion

		#region constructor
		public TaskStateManager()
		{
		}
		#endregion

		#region private methods
		private void SetState( object changer, bool turnOn, byte which_state, 
			string reason )
		{
			ArgumentValidator.ValidateNonNullReference( changer, 
				"changer", "TaskStateManager" );

			if ( which_state != ENABLED_STATE && which_state != VISIBLE_STATE )
			{
				throw new ArgumentException( 
					"Invalid state specified. Must be ENABLED_STATE or VISIBLE_STATE.", 
					"which_state" );
			}

			// A changer seen for the first time starts with both bits set, so it casts no veto
			// until it turns one off.
			if ( !_stateVotes.Contains( changer ) )
			{
				_stateVotes[ changer ] = new TaskStateInfo( (byte)(ENABLED_STATE | 
					VISIBLE_STATE), reason );
			}

			TaskStateInfo taskState = (TaskStateInfo)_stateVotes[ changer ];
			int whichLoc = which_state == ENABLED_STATE ? ENABLED_VETO : VISIBLE_VETO;

			// Only a change in this changer's own bit moves the count, so repeating the same vote
			// is ignored. Example: A and B disable, so the count is 2; A re-enables, making it 1
			// and still disabled; B re-enables, making it 0 and enabled.
			if ( turnOn && (taskState.State & which_state) == 0 )
			{
				_vetoCount[ whichLoc ] -= 1;

				if ( _vetoCount[ whichLoc ] < 0 )
				{
					_vetoCount[ whichLoc ] = 0;
				}

				// TaskStateInfo is read-only, so a new instance replaces the old one, and the
				// reason is updated only when the vote changes.
				_stateVotes[ changer ] = new TaskStateInfo( (byte)(taskState.State | which_state), reason );
			}
			else if ( !turnOn && (taskState.State & which_state) != 0 )
			{
				_vetoCount[ whichLoc ]++;
				_stateVotes[ changer ] = new TaskStateInfo( (byte)(taskState.State & (~which_state)), reason );
			}
		}

		#endregion

		#region public methods
		public bool Enabled
		{
			get
			{
				return (_vetoCount[ ENABLED_VETO ] == 0);
			}
		}

		public bool Visible
		{
			get
			{
				return (_vetoCount[ VISIBLE_VETO ] == 0);
			}
		}

		public void SetEnabled( object changer, bool enabledVal, string reason )
		{
			SetState( changer, enabledVal, ENABLED_STATE, reason );
		}

		public void SetVisible( object changer, bool visibleVal, string reason )
		{
			SetState( changer, visibleVal, VISIBLE_STATE, reason );
		}

		public IList DisabledReasons
		{
			get
			{
				ArrayList reasons = new ArrayList();
			
				foreach ( DictionaryEntry de in _stateVotes )
				{
					TaskStateInfo info = (TaskStateInfo)de.Value;

					// A reason is listed if its changer vetoes either state, so a task that is
					// hidden but enabled still reports reasons here; null reasons are skipped.
					if ( info.Reason != null && 
						((info.State & ENABLED_STATE) == 0 ||
						(info.State & VISIBLE_STATE) == 0) )
					{
						reasons.Add( info.Reason );
					}
				}

				return reasons;
			}
		}
		#endregion
	}//TaskStateManager
}//namespace Sage.UI.AppShell
