/*
 * Holds plain value sets for operating limits and for a flow, pressure and concentration record,
 * and shows critical-style modal alerts through AppKit's NSAlert.
 */
using System;
using System.Diagnostics.Tracing;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Foundation;

namespace SoltaVo
{
    public class WarningProperty
    {
        public double MaximumElementFlux;
        public double MaximumElementRecovery;
        public double MaximumElementFeedFlow;
        public double MinimumElementConcentrageFlow;
        public double Maximum_P_perVessel;
        public double Maximum_P_erElement;
        public double MaxPolarizationIndex;
    }
    [Serializable]
    public class CPFD
    {
        public double FlowRate;
        public double pressure;
        public double TDS;
        public double Chloride;
        public double Boron;
    }

    public static partial class MessageBox
    {
        /// <summary>
        /// t becomes the smaller informative text and s the bold headline; RunModal blocks the
        /// caller until the alert is dismissed, and the using block releases the native alert
        /// afterwards.
        /// </summary>
        public static void Show(string t, string s)
        {
            using (var alert = new AppKit.NSAlert())
            {
                alert.AlertStyle = AppKit.NSAlertStyle.Critical;
                alert.InformativeText = t;
                alert.MessageText = s;                              

                alert.RunModal();
            }
        }
        /// <summary>
        /// Same alert, with only the headline set.
        /// </summary>
        public static void Show(string s)
        {
            using (var alert = new AppKit.NSAlert())
            {
                alert.AlertStyle = AppKit.NSAlertStyle.Critical;
                alert.MessageText = s;

                alert.RunModal();
            }
        }
    }
}
