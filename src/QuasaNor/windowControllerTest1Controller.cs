/*
 * Registers windowControllerTest1Controller with the Objective-C runtime and gives it an empty
 * parameterless constructor.
 */
using Foundation;
using AppKit;


namespace QuasaNor
{
	[Register("windowControllerTest1Controller")]
	public partial class windowControllerTest1Controller{
		public windowControllerTest1Controller ()
		{
		}
	}
}
