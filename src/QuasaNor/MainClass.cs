/*
 * Starts the Cocoa application with Console output and error sent to null writers, so later
 * Console writes print nothing.
 */
using System;

using System.IO;

using AppKit;
using Foundation;
using SoltaVo;
using CoreGraphics;

namespace QuasaNor
{
    static class MainClass
    {
        static void Main(string[] args)
        {
            Console.SetOut(TextWriter.Null);
            Console.SetError(TextWriter.Null);
            NSApplication.Init();
            NSApplication.Main(args);
        }
    }
}
