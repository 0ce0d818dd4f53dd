/*
 * Window for scaling-control inputs. On load it attaches a NumberOnlyFormatter to each of its
 * eight numeric fields; setParent only stores the project controller, and no project values are
 * read or written here.
 */
using System;
using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
	public partial class frm_scalingControl : NSWindow
	{
		#region Contructors

		// Called when created from unmanaged code
		public frm_scalingControl (IntPtr handle) : base (handle)
		{
		}

		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public frm_scalingControl (NSCoder coder) : base (coder)
		{
		}

		#endregion

		ucProjectController _parent;

		public frm_scalingControl ()
		{
		}

		/// <summary>
		/// Formatters are attached here because outlets are connected by the time AwakeFromNib
		/// runs; each field gets its own instance.
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			txt_outlet.Formatter = new NumberOnlyFormatter ();
			txt_feedFlow.Formatter = new NumberOnlyFormatter ();
			txt_recovery.Formatter = new NumberOnlyFormatter ();
			txt_targetPh.Formatter = new NumberOnlyFormatter ();
			txt_caLeakage.Formatter = new NumberOnlyFormatter ();
			txt_mgLeakage.Formatter = new NumberOnlyFormatter ();
			txt_targetSDI.Formatter = new NumberOnlyFormatter ();
			txt_concentrateFlow.Formatter = new NumberOnlyFormatter();
		}

		public void setParent (ucProjectController p)
		{
			this._parent = p;
		}

		public void updateProjectInfo ()
		{
		}
	}
}
