using Foundation;

namespace QuasaNor
{
	[Register ("frm_scalingControlController")]
	partial class frm_scalingControlController
	{
	}
}
