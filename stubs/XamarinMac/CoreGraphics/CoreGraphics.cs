// Plain stand-in for Xamarin.Mac's CoreGraphics, with no drawing: geometry values and a
// context whose drawing calls do nothing.
using System;

namespace CoreGraphics
{
    public struct CGPoint
    {
        public nfloat X, Y;
        public CGPoint(nfloat x, nfloat y) { X = x; Y = y; }
        public CGPoint(double x, double y) { X = (nfloat)x; Y = (nfloat)y; }
    }

    public struct CGRect
    {
        public nfloat X, Y, Width, Height;
        public CGRect(nfloat x, nfloat y, nfloat width, nfloat height) { X = x; Y = y; Width = width; Height = height; }
        public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
        public nfloat Left => X;
        public nfloat Top => Y;
    }

    public struct CGAffineTransform
    {
        public nfloat xx, yx, xy, yy, x0, y0;
        public static CGAffineTransform MakeIdentity() => new CGAffineTransform { xx = 1, yy = 1 };
    }

    public class CGColor
    {
        public nfloat Red, Green, Blue, Alpha;
    }

    public enum CGPathDrawingMode { Fill, EOFill, Stroke, FillStroke, EOFillStroke }

    public class CGPath
    {
        /// <summary>
        /// No points are kept here, so the path stays empty, unlike CoreGraphics, which adds the
        /// connected line segments to the path.
        /// </summary>
        public void AddLines(CGPoint[] points) { }
    }

    /// <summary>A context with no surface: every drawing call does nothing.</summary>
    public class CGContext
    {
        public CGAffineTransform TextMatrix { get; set; }
        public void AddPath(CGPath path) { }
        public void ClearRect(CGRect rect) { }
        public void DrawPath(CGPathDrawingMode mode) { }
        public void SaveState() { }
        public void SetLineWidth(nfloat w) { }
    }
}
