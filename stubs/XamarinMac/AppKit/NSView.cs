// Plain stand-in for Xamarin.Mac's AppKit views, with no drawing: a view keeps its frame, its
// hidden flag and its subviews; asking for display calls DrawRect at once.
using System;
using System.Collections.Generic;
using CoreAnimation;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSResponder : NSObject
    {
        public NSResponder() { }
        public NSResponder(IntPtr handle) : base(handle) { }
        public NSResponder(NSCoder coder) : base(coder) { }

        public virtual bool BecomeFirstResponder() => true;
        public virtual void KeyDown(NSEvent theEvent) { }
        public virtual void KeyUp(NSEvent theEvent) { }
        public virtual void MouseDown(NSEvent theEvent) { }
        public virtual void MouseUp(NSEvent theEvent) { }
        public virtual void MouseEntered(NSEvent theEvent) { }
        public virtual void MouseExited(NSEvent theEvent) { }
    }

    public class NSEvent : NSObject
    {
        public ushort KeyCode { get; set; }
    }

    public class NSView : NSResponder
    {
        readonly List<NSView> subviews = new List<NSView>();
        bool wantsLayer;

        public NSView() { }
        public NSView(IntPtr handle) : base(handle) { }
        public NSView(NSCoder coder) : base(coder) { }
        public NSView(CGRect frameRect) { Frame = frameRect; }

        public CGRect Frame { get; set; }
        public CGRect Bounds => new CGRect(0, 0, Frame.Width, Frame.Height);
        public bool Hidden { get; set; }
        public string Identifier { get; set; }
        public nfloat AlphaValue { get; set; } = 1;
        public CALayer Layer { get; set; }
        public bool WantsLayer
        {
            get { return wantsLayer; }
            set { wantsLayer = value; if (value && Layer == null) Layer = new CALayer(); }
        }

        public NSView Superview { get; private set; }
        public NSView[] Subviews => subviews.ToArray();

        public void AddSubview(NSView aView)
        {
            aView.RemoveFromSuperview();
            subviews.Add(aView);
            aView.Superview = this;
        }

        public void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }

        /// <summary>
        /// This stub draws at once and synchronously, unlike AppKit, which only marks the area as
        /// needing display and draws it later in the window's display pass.
        /// </summary>
        public void SetNeedsDisplayInRect(CGRect invalidRect) { DrawRect(invalidRect); }
        public virtual void DrawRect(CGRect dirtyRect) { }
        public virtual void UpdateLayer() { }
        /// <summary>
        /// This stub gives an empty bitmap that is not sized to the rectangle, and CacheDisplay
        /// below draws nothing into it, unlike AppKit, where the bitmap matches the rectangle and
        /// CacheDisplay renders the view into it.
        /// </summary>
        public NSBitmapImageRep BitmapImageRepForCachingDisplayInRect(CGRect rect) => new NSBitmapImageRep();
        public virtual void CacheDisplay(CGRect rect, NSBitmapImageRep bitmapImageRep) { }
    }

    public class NSBox : NSView
    {
        public NSBox() { }
        public NSBox(NSCoder coder) : base(coder) { }
    }

    public class NSClipView : NSView
    {
        public NSClipView() { }
        public NSClipView(NSCoder coder) : base(coder) { }
    }

    public class NSScrollView : NSView
    {
        public NSScrollView() { }
        public NSScrollView(NSCoder coder) : base(coder) { }
        public NSScrollView(CGRect frameRect) : base(frameRect) { }

        NSView documentView;
        public NSView DocumentView
        {
            get { return documentView; }
            set { documentView?.RemoveFromSuperview(); documentView = value; if (value != null) AddSubview(value); }
        }
        public bool HasHorizontalRuler { get; set; }
        public bool HasHorizontalScroller { get; set; }
        public bool HasVerticalRuler { get; set; }
        public bool HasVerticalScroller { get; set; }
    }

    public class NSProgressIndicator : NSView
    {
        public NSProgressIndicator() { }
        public NSProgressIndicator(NSCoder coder) : base(coder) { }
        public double DoubleValue { get; set; }
        public double MaxValue { get; set; } = 100;
        public double MinValue { get; set; }
    }

    public class NSTabViewItem : NSObject
    {
        public string Label { get; set; }
        public NSView View { get; set; }
    }

    public class NSTabViewItemEventArgs : EventArgs
    {
        public NSTabViewItemEventArgs(NSTabViewItem item) { Item = item; }
        public NSTabViewItem Item { get; }
    }

    /// <summary>Holds its items as a nib would give them; selecting one raises DidSelect.</summary>
    public class NSTabView : NSView
    {
        public NSTabView() { }
        public NSTabView(NSCoder coder) : base(coder) { }

        public List<NSTabViewItem> Items { get; } = new List<NSTabViewItem>();
        public NSTabViewItem Selected { get; private set; }
        public event EventHandler<NSTabViewItemEventArgs> DidSelect;

        public void SelectAt(nint index)
        {
            if (index < 0 || index >= Items.Count)
                return;
            Selected = Items[(int)index];
            DidSelect?.Invoke(this, new NSTabViewItemEventArgs(Selected));
        }
    }
}
