using Foundation;
using AppKit;
using CoreGraphics;

namespace QuasaNor
{
    /// <summary>
    /// The registered name must match the delegate class named in the storyboard or in Info.plist.
    /// </summary>
    [Register("AppDelegate")]
    public class AppDelegate : NSApplicationDelegate
    {
        public AppDelegate()
        {
        }

        public override void DidFinishLaunching(NSNotification notification)
        {
            // Insert code here to initialize your application
        }

        public override void WillTerminate(NSNotification notification)
        {
            // Insert code here to tear down your application
        }
    }
}
