// Plain stand-in for Xamarin.Mac's open/save panels, with no drawing: no window is shown; RunModal
// gives the answer a test has queued (OK = 1 also takes the next queued path), else Cancel (0),
// as there is no user.
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
    public class NSSavePanel : NSPanel
    {
        /// <summary>Answers that only tests queue; each RunModal takes the next one.</summary>
        public static readonly Queue<nint> QueuedAnswers = new Queue<nint>();
        /// <summary>The path chosen with each queued OK answer.</summary>
        public static readonly Queue<string> QueuedPaths = new Queue<string>();

        public string[] AllowedFileTypes { get; set; }
        public string Filename { get; private set; }
        public NSUrl Url => Filename == null ? null : new NSUrl(Filename);

        public nint RunModal()
        {
            nint answer = QueuedAnswers.Count > 0 ? QueuedAnswers.Dequeue() : 0;
            if (answer == 1)
                Filename = QueuedPaths.Dequeue();
            return answer;
        }
    }

    public class NSOpenPanel : NSSavePanel
    {
        public static NSOpenPanel OpenPanel => new NSOpenPanel();
        public bool CanChooseDirectories { get; set; }
        public bool CanChooseFiles { get; set; } = true;
        public NSUrl[] Urls => Filename == null ? new NSUrl[0] : new[] { new NSUrl(Filename) };
    }
}
