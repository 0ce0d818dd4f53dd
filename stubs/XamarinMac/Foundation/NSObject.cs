// Plain stand-in for Xamarin.Mac's Foundation: holds state only, draws nothing.
using System;

namespace Foundation
{
    public class NSObject : IDisposable
    {
        public NSObject() { }
        public NSObject(IntPtr handle) { }
        public NSObject(NSCoder coder) { }

        /// <summary>Called by the stand-in's nib loading once outlets are filled.</summary>
        public virtual void AwakeFromNib() { }

        /// <summary>
        /// Here a number becomes an NSString of its text, where Xamarin.Mac gives an NSNumber.
        /// </summary>
        public static NSObject FromObject(object obj) => obj as NSObject ?? new NSString(Convert.ToString(obj));

        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
    }

    public class NSCoder : NSObject { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute(string selector) { Selector = selector; }
        public string Selector { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class OutletAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string selector) { Selector = selector; }
        public string Selector { get; }
    }
}
