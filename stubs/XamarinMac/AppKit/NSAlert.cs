// Plain stand-in for Xamarin.Mac's AppKit alert, with no drawing: no window is shown; RunModal
// gives the answer a test has queued, else the last button (Cancel), as there is no user to click.
using System;
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
    public enum NSAlertStyle { Warning, Informational, Critical }

    public class NSAlert : NSObject
    {
        /// <summary>Answers that only tests queue; each RunModal takes the next one.</summary>
        public static readonly Queue<nint> QueuedAnswers = new Queue<nint>();
        /// <summary>Every alert run, for a test to read what the app said.</summary>
        public static readonly List<NSAlert> Shown = new List<NSAlert>();

        readonly List<NSButton> buttons = new List<NSButton>();

        public NSAlertStyle AlertStyle { get; set; }
        public string InformativeText { get; set; }
        public string MessageText { get; set; }

        /// <summary>The n-th added button answers 1000 + n (from 0), as in the host.</summary>
        public NSButton AddButton(string title)
        {
            var button = new NSButton { Title = title };
            buttons.Add(button);
            return button;
        }

        public nint RunModal()
        {
            Shown.Add(this);
            return QueuedAnswers.Count > 0 ? QueuedAnswers.Dequeue() : 1000 + Math.Max(buttons.Count - 1, 0);
        }
    }
}
