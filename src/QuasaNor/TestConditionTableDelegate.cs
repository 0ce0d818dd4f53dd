using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Cells of the test conditions table (No and name columns); selecting a row hands its item to the window
    /// through Click.
    /// </summary>
    public class TestConditionTableDelegate : ListTableDelegate<editCondition>
    {
        public TestConditionTableDelegate(TestConditionTableDataSource datasource)
            : base(() => datasource.editConditions, x => x.No.ToString(), x => x.Name, new[] { "no" }, new[] { "name" })
        {
        }
    }
}
