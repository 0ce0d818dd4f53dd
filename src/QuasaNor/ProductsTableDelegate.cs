using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Cells of the products (element types) table (No and name columns); selecting a row hands its item to the window
    /// through Click.
    /// </summary>
    public class ProductsTableDelegate : ListTableDelegate<products>
    {
        public ProductsTableDelegate(ProductsTableDataSource datasource)
            : base(() => datasource.products, x => x.No.ToString(), x => x.productsName, new[] { "no" }, new[] { "col_productName", "name" })
        {
        }
    }
}
