// Plain stand-in for Xamarin.Mac's Foundation types the app calls: state only, draws nothing.
using System;
using System.Collections.Generic;

namespace Foundation
{
    public class NSString : NSObject
    {
        readonly string value;
        public NSString() : this("") { }
        public NSString(string str) { value = str; }
        public override string ToString() => value;
        public static implicit operator string(NSString str) => str?.value;
    }

    public class NSAttributedString : NSObject
    {
        public NSAttributedString(string str) { Value = str; }
        public string Value { get; }
        public override string ToString() => Value;
    }

    public class NSMutableAttributedString : NSAttributedString
    {
        public NSMutableAttributedString(string str) : base(str) { }
        public NSMutableAttributedString(NSString str) : base(str) { }
        public NSMutableAttributedString(NSAttributedString other) : base(other.Value) { }
        /// <summary>
        /// Does nothing in this stub, so no attribute is stored, unlike Xamarin.Mac, which applies
        /// the attribute over the given range of the string.
        /// </summary>
        public void AddAttribute(NSString attributeName, NSObject value, NSRange range) { }
        public void EndEditing() { }
    }

    public struct NSRange
    {
        public nint Location, Length;
        public NSRange(nint start, nint len) { Location = start; Length = len; }
    }

    public class NSBundle : NSObject
    {
        public static NSBundle MainBundle { get; } = new NSBundle();
    }

    public class NSData : NSObject { }

    /// <summary>A point in time, held as seconds since 2001-01-01 00:00 UTC as in the host.</summary>
    public class NSDate : NSObject
    {
        public double SecondsSinceReferenceDate { get; private set; }
        public static NSDate FromTimeIntervalSinceReferenceDate(double secs) => new NSDate { SecondsSinceReferenceDate = secs };
    }

    /// <summary>Base of the app's formatters; the stand-in has no typing user, so it never calls them itself.</summary>
    public class NSFormatter : NSObject
    {
        public virtual string StringFor(NSObject value) => value?.ToString();
        public virtual bool GetObjectValue(out NSObject obj, string str, out NSString error) { obj = new NSString(str); error = null; return true; }
        public virtual bool IsPartialStringValid(string partialString, out string newString, out NSString error) { newString = null; error = null; return true; }
    }

    public class NSNotification : NSObject
    {
        public NSNotification(string name, NSObject obj) { Name = name; Object = obj; }
        public string Name { get; }
        public NSObject Object { get; }
    }

    public class NSNotificationCenter : NSObject
    {
        public static NSNotificationCenter DefaultCenter { get; } = new NSNotificationCenter();
        readonly List<KeyValuePair<string, Action<NSNotification>>> observers = new List<KeyValuePair<string, Action<NSNotification>>>();

        /// <summary>
        /// fromObject is ignored here, so every observer of the name gets every post; in
        /// Xamarin.Mac a non-null sender limits delivery to notifications from that object.
        /// </summary>
        public NSObject AddObserver(NSString aName, Action<NSNotification> notify, NSObject fromObject = null)
        {
            observers.Add(new KeyValuePair<string, Action<NSNotification>>(aName, notify));
            return new NSObject();
        }

        /// <summary>Delivers a notification the stand-in itself posts (e.g. a window's resize).</summary>
        internal void Post(string name, NSObject obj)
        {
            var n = new NSNotification(name, obj);
            foreach (var o in observers.ToArray())
                if (o.Key == name) o.Value(n);
        }
    }

    /// <summary>No run loop: a scheduled timer fires only when Fire() is called.</summary>
    public class NSTimer : NSObject
    {
        readonly Action<NSTimer> block;
        NSTimer(Action<NSTimer> block) { this.block = block; }
        bool valid = true;

        /// <summary>
        /// The interval is ignored and nothing is scheduled, unlike Xamarin.Mac, which adds the
        /// timer to the current run loop to fire every interval.
        /// </summary>
        public static NSTimer CreateRepeatingScheduledTimer(TimeSpan interval, Action<NSTimer> block) => new NSTimer(block);
        public void Fire() { if (valid) block(this); }
        public void Invalidate() { valid = false; }
    }

    public class NSUrl : NSObject
    {
        public NSUrl(string path) { Path = path; }
        public string Path { get; }
    }
}
