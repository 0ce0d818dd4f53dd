// Plain stand-in for Xamarin.Mac's AppKit colours, images and graphics context, with no drawing:
// colours keep their components, images and bitmaps hold nothing, the context draws nothing.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSColor : NSObject
    {
        readonly nfloat red, green, blue, alpha;
        NSColor(nfloat r, nfloat g, nfloat b, nfloat a) { red = r; green = g; blue = b; alpha = a; }

        public static NSColor Clear => new NSColor(0, 0, 0, 0);
        public static NSColor Red => new NSColor(1, 0, 0, 1);
        public static NSColor White => new NSColor(1, 1, 1, 1);
        /// <summary>Components from 0 to 255.</summary>
        public static NSColor FromRgb(int red, int green, int blue) => FromRgba(red, green, blue, 255);
        /// <summary>Components from 0 to 1.</summary>
        public static NSColor FromRgb(nfloat red, nfloat green, nfloat blue) => new NSColor(red, green, blue, 1);
        public static NSColor FromRgba(int red, int green, int blue, int alpha) => new NSColor(red / 255f, green / 255f, blue / 255f, alpha / 255f);

        public CGColor CGColor => new CGColor { Red = red, Green = green, Blue = blue, Alpha = alpha };
        /// <summary>
        /// Set does nothing in this stub, unlike AppKit, where it makes the colour the current
        /// context's fill and stroke colour.
        /// </summary>
        public void Set() { }
        public void SetStroke() { }
    }

    public class NSImage : NSObject
    {
        /// <summary>
        /// Any name, even one with no image behind it, gives a new empty image here, unlike AppKit,
        /// which returns null when no image is found.
        /// </summary>
        public static NSImage ImageNamed(string name) => new NSImage();
    }

    public class NSImageRep : NSObject { }

    public enum NSBitmapImageFileType { Tiff, Bmp, Gif, Jpeg, Png, Jpeg2000 }

    public class NSBitmapImageRep : NSImageRep
    {
        public NSData RepresentationUsingTypeProperties(NSBitmapImageFileType storageType) => new NSData();
    }

    public class NSGraphicsContext : NSObject
    {
        public static NSGraphicsContext CurrentContext { get; } = new NSGraphicsContext();
        public CGContext GraphicsPort { get; } = new CGContext();
    }

    public static class NSStringAttributeKey
    {
        public static NSString ForegroundColor { get; } = new NSString("NSColor");
    }
}
