using Foundation;

namespace QuasaNor
{
	[Register ("frm_recirculationPermeateController")]
	partial class frm_recirculationPermeateController
	{
	}
}
