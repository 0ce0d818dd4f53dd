// Plain stand-in for Xamarin.Mac's AppKit windows and controllers, with no drawing: a window keeps
// its frame, content and visibility; controllers load their nib (see Nib.cs) when first asked.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSWindow : NSResponder
    {
        NSViewController contentViewController;
        public NSWindow() { }
        public NSWindow(IntPtr handle) : base(handle) { }
        public NSWindow(NSCoder coder) : base(coder) { }

        public event EventHandler WillClose;
        public string Title { get; set; }
        public CGRect Frame { get; private set; }
        public bool IsVisible { get; set; }
        public NSView ContentView { get; set; } = new NSView();
        /// <summary>Setting it loads the controller's view and makes it the content view.</summary>
        public NSViewController ContentViewController
        {
            get { return contentViewController; }
            set { contentViewController = value; ContentView = value.View; }
        }

        /// <summary>A change of size posts NSWindowDidResizeNotification, as the host does.</summary>
        public void SetFrame(CGRect frameRect, bool display)
        {
            bool resized = frameRect.Width != Frame.Width || frameRect.Height != Frame.Height;
            Frame = frameRect;
            if (resized)
                NSNotificationCenter.DefaultCenter.Post("NSWindowDidResizeNotification", this);
        }

        public void Close()
        {
            WillClose?.Invoke(this, EventArgs.Empty);
            IsVisible = false;
        }

        public virtual void PerformClose(NSObject sender) { Close(); }
    }

    public class NSPanel : NSWindow { }

    public class NSWindowController : NSResponder
    {
        readonly string windowNibName;
        NSWindow window;

        public NSWindowController(IntPtr handle) : base(handle) { }
        public NSWindowController(NSCoder coder) : base(coder) { }
        public NSWindowController(string windowNibName) { this.windowNibName = windowNibName; }

        /// <summary>The window of the nib, loaded on first use (null if no class is registered under the name).</summary>
        public NSWindow Window
        {
            get
            {
                if (window == null && windowNibName != null)
                    Nib.Load<NSWindow>(windowNibName, this, w => window = w);
                return window;
            }
        }

        public virtual void Close() { Window?.Close(); }
    }

    public class NSViewController : NSResponder
    {
        readonly string nibName;
        NSView view;

        public NSViewController(IntPtr handle) : base(handle) { }
        public NSViewController(NSCoder coder) : base(coder) { }
        public NSViewController(string nibNameOrNull, NSBundle nibBundleOrNull) { nibName = nibNameOrNull; }

        public string Title { get; set; }
        public virtual NSObject RepresentedObject { get; set; }

        /// <summary>The view of the nib (a plain view with no nib), loaded on first use; then ViewDidLoad runs.</summary>
        public NSView View
        {
            get
            {
                if (view == null)
                {
                    if (nibName != null)
                        Nib.Load<NSView>(nibName, this, v => view = v);
                    else
                        view = new NSView();
                    ViewDidLoad();
                }
                return view;
            }
        }

        public virtual void ViewDidLoad() { }
    }
}
