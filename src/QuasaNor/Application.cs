using System;

using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;

namespace QuasaNor
{
    public static class Application
    {
        public static string StartupPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
    }
}
