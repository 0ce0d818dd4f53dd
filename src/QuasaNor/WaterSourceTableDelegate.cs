using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Cells of the water sources table (No and name columns); selecting a row hands its item to the window
    /// through Click.
    /// </summary>
    public class WaterSourceTableDelegate : ListTableDelegate<waterSource>
    {
        public WaterSourceTableDelegate(WaterSourceTableDataSource datasource)
            : base(() => datasource.waterSources, x => x.No.ToString(), x => x.Name, new[] { "NoColumn" }, new[] { "WaterSourceColumn" })
        {
        }
    }
}
