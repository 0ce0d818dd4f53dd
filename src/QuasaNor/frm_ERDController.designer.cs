using Foundation;

namespace QuasaNor
{
    [Register("frm_ERDController")]
    partial class frm_ERDController
    {
    }
}
