/*
 * A white, layer-backed canvas 2800 points wide that hands its drawing to a ucWPFCanvasController.
 * DrawRect stores the current graphics context and dirty rect, then calls the controller's
 * drawViews and calledCount. The controller fetches the context through getContext during that
 * pass. capture renders the bounds into a bitmap, and the CacheDisplay override keeps a PNG
 * encoding of it in _data.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;
using System.Xml;
using System.Xml.XPath;

namespace QuasaNor
{
	[Register ("ucWPFCanvas")]
	public class ucWPFCanvas : NSView
	{
		private NSData _data = null;
		private ucProject _parent = null;
		private ucWPFCanvasController _canvasParent = null;

		/// <summary>
		/// Holds a context that is valid only during the DrawRect pass that set it.
		/// </summary>
		private CGContext _context = null;
		private CGRect _dirtyRect;

		public override void CacheDisplay (CGRect rect, NSBitmapImageRep bitmapImageRep)
		{
			base.CacheDisplay (rect, bitmapImageRep);

			// Runs after the base call has filled the bitmap, so the PNG holds the rendered
			// pixels.
			_data = bitmapImageRep.RepresentationUsingTypeProperties (NSBitmapImageFileType.Png);
		}

		public void capture()
		{
			this.UpdateLayer ();
			NSBitmapImageRep bitmapImageRep = this.BitmapImageRepForCachingDisplayInRect (this.Bounds);

			this.CacheDisplay (this.Bounds, bitmapImageRep);
		}

		#region Constructors
		// Called when created from unmanaged code
		public ucWPFCanvas(IntPtr handle) : base(handle)
		{
			Initialize ();
		}
		// Called when created directly from a XIB file
		[Export("initWithCoder:")]
		public ucWPFCanvas(NSCoder coder) : base(coder)
		{
			Initialize ();
		}

		// Shared initialization code
		void Initialize()
		{
			setBackgroupd (255, 255, 255);
			// Keeps the current height and sets the origin to 0,0.
			setWidth (2800);
		}
		#endregion

		private void setBackgroupd(nfloat _r, nfloat _g, nfloat _b) 
		{
			this.WantsLayer = true;			
			var r = _r / 255;
			var g = _g / 255;
			var b = _b / 255;
			try
			{
				this.Layer.BackgroundColor = NSColor.FromRgb(r, g, b).CGColor;
			}
			catch (Exception ex)
			{
				Console.WriteLine ("color error:" + ex.Message);
			}
		}
		public void setLangNode(XmlNode node)
		{
		}
		public void setParent(ucProject p)
		{
			_parent = p;
		}
		public void setCanvasParent(ucWPFCanvasController p)
		{
			_canvasParent = p;

			// Redraws the last dirty rect so the new controller draws. Before any DrawRect this
			// rect is zero-sized.
			this.SetNeedsDisplayInRect (_dirtyRect);
		}
		public void updateProjectInfo()
		{
		}

		public void setWidth(nfloat width)
		{
			this.Frame = new CGRect(0, 0, width, this.Frame.Height);
		}

		public override void DrawRect (CGRect dirtyRect)
		{
			_dirtyRect = dirtyRect;
			_context = NSGraphicsContext.CurrentContext.GraphicsPort;

			// With no controller set, a draw pass only records the context.
			if (_canvasParent != null) {
				_canvasParent.drawViews ();
				_canvasParent.calledCount ();
			}
		}
		public CGContext getContext()
		{
			return _context;
		}
	}
}
