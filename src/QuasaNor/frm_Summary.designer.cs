// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
    [Register ("frm_Summary")]
    partial class frm_Summary
    {
        [Outlet]
        AppKit.NSButton btnStartCalculate { get; set; }
        
        void ReleaseDesignerOutlets ()
        {
            if (btnStartCalculate != null) {
                btnStartCalculate.Dispose ();
                btnStartCalculate = null;
            }
        }
    }
}
