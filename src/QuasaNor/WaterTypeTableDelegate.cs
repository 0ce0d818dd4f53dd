using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Cells of the water types table (No and name columns); selecting a row hands its item to the window
    /// through Click.
    /// </summary>
    public class WaterTypeTableDelegate : ListTableDelegate<waterType>
    {
        public WaterTypeTableDelegate(WaterTypeTableDataSource datasource)
            : base(() => datasource.waterTypes, x => x.No.ToString(), x => x.Name, new[] { "col_01", "no" }, new[] { "col_02", "name" })
        {
        }
    }
}
