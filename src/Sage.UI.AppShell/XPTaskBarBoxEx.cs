/*
 * A task bar group box that passes drag-over and mouse-move events to its owning XPTaskControl and
 * can list its items' task XML. It replaces the base left-button release handling: a click on the
 * header toggles the contents. An item click fires only when the same enabled item was under the
 * pointer at both press and release.
 */
using System.Collections;
using System.Windows.Forms;
using Sage.UI.AppShell.Controls;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.UI.AppShell
{
	public class XPTaskBarBoxEx : XPTaskBarBox
	{        
        private string _name;
		private XPTaskBarItem hitItemOnMouseDown = null;
		private XPTaskControl XpTaskCtrl;

		#region Constructor
		public XPTaskBarBoxEx( XPTaskControl parent ) : base()
		{	
			XpTaskCtrl = parent;
		}
		#endregion

        #region Public Properties
        public string GroupName
        {
            get { return _name; }
            set { _name = value; }
        }

		public ArrayList Tasks
		{
			get
			{
				ArrayList al = new ArrayList();
				// Each item is cast to XPTaskBarItemEx, and its ReferencedTask is cast to
				// ITaskElement. A new list is built on every read.
				foreach ( XPTaskBarItemEx item in Items )
					al.Add( ((ITaskElement)item.ReferencedTask).Xml );
				return al;
			}
		}

		#endregion

		#region Mouse Event Overloads
		protected override void OnDragOver( System.Windows.Forms.DragEventArgs drgevent )
		{
			base.OnDragOver(drgevent);

			XpTaskCtrl.OnGroupDragOver( this, drgevent );
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (e);	

			XpTaskCtrl.OnGroupMouseMove( this, e );		
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left ) {
				hitItemOnMouseDown = this.HitItem;
			}

			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			// Left-button releases on a created handle never reach base.OnMouseUp. Other releases
			// use the base behaviour.
			if( e.Button == MouseButtons.Left && IsHandleCreated )
			{
				if (this.HeaderHit)
				{
					ToggleContentVisibility(true);
				}
				else if (this.HitItem != null && hitItemOnMouseDown == this.HitItem)
				{
					if(this.HitItem.Enabled)
					{	
						this.PerformItemClick(this.HitItem);	
					}
				}

				// Cleared after each handled left release, so a later release without a fresh
				// press cannot match a stale item.
				hitItemOnMouseDown = null;
			}
			else
			{
				base.OnMouseUp( e );
			}
		}
		#endregion
    }
}
