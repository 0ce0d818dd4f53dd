using Foundation;

namespace QuasaNor
{
	[Register ("frm_simpleSplitController")]
	partial class frm_simpleSplitController
	{
	}
}
