// Plain stand-in for Xamarin.Mac's NSApplication, with no drawing, no screen and no event loop:
// Main creates what Info.plist and Main.storyboard name (the "AppDelegate" delegate and a window
// whose content controller is "ViewController"), finishes launching and returns.
using System;
using Foundation;

namespace AppKit
{
    public class NSApplicationDelegate : NSObject
    {
        public virtual void DidFinishLaunching(NSNotification notification) { }
        public virtual void WillTerminate(NSNotification notification) { }
    }

    public class NSApplication : NSResponder
    {
        public static NSApplication SharedApplication { get; } = new NSApplication();

        /// <summary>What Main launched, for tests to reach the running app.</summary>
        public NSApplicationDelegate Delegate { get; private set; }
        public NSWindow MainWindow { get; private set; }

        public static void Init() { }

        public static void Main(string[] args)
        {
            var app = SharedApplication;
            app.Delegate = Nib.Load<NSApplicationDelegate>("AppDelegate", null, d => { });
            var window = new NSWindow();
            window.ContentViewController = Nib.Load<NSViewController>("ViewController", null, c => { });
            window.IsVisible = true;
            app.MainWindow = window;
            app.Delegate.DidFinishLaunching(new NSNotification("NSApplicationDidFinishLaunchingNotification", app));
        }

        /// <summary>No user to wait for: the window is shown and the session ends at once.</summary>
        /// <summary>The last window run modally, for tests to reach a window the app keeps nowhere.</summary>
        public NSWindow ModalWindow { get; private set; }

        /// <summary>A test's user inside the next modal sessions (it may click the window's buttons).</summary>
        public Action<NSWindow> WhileModal { get; set; }

        public nint RunModalForWindow(NSWindow theWindow)
        {
            ModalWindow = theWindow;
            theWindow.IsVisible = true;
            WhileModal?.Invoke(theWindow);
            return -1000;
        }

        public void StopModal() { }

        public void Terminate(NSObject sender)
        {
            Delegate?.WillTerminate(new NSNotification("NSApplicationWillTerminateNotification", this));
            Environment.Exit(0);
        }
    }
}
