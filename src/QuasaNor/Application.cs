using System;

using AppKit;
using Foundation;
using CoreAnimation;
using CoreGraphics;

namespace QuasaNor
{
    public static class Application
    {
        /// <summary>
        /// Drops the "MonoBundle/" segment of the base directory so the path points into
        /// Resources/data; it always ends with a slash.
        /// </summary>
        public static string StartupPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";
        /// <summary>The update server's folder: QUASANOR_UPDATE_SERVER when set (e.g. the replacement in stubs/UpdateServer), else the vendor's.</summary>
        public static string UpdateServer => Environment.GetEnvironmentVariable("QUASANOR_UPDATE_SERVER") ?? "https://updates.example/upload/doc/tools/";
    }
}
