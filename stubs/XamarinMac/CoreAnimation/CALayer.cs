// Plain stand-in for Xamarin.Mac's CoreAnimation layer, with no drawing: it keeps its colour.
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
    public class CALayer : NSObject
    {
        public CGColor BackgroundColor { get; set; }
    }
}
