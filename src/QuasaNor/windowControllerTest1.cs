/*
 * Registers windowControllerTest1 with the Objective-C runtime and gives it an empty parameterless
 * constructor.
 */
using Foundation;
using AppKit;


namespace QuasaNor
{
	[Register("windowControllerTest1")]
	public partial class windowControllerTest1{
		public windowControllerTest1 ()
		{
		}
	}
}
