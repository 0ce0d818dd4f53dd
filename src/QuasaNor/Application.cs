using System;

using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;
using CoreImage;
using ObjCRuntime;
using SceneKit;

namespace QuasaNor
{
    public static class Application
    {
        public static string StartupPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
    }
}
