using cn.norvenex.ps.data;
using Xunit;

namespace ps.Tests
{
    public class ConnStrBuilderTest
    {
        [Fact]
        public void BuildsTheConnectionStringAndTheWhereClauseFromConfigXml()
        {
            // The printers cover a plain name, a quote doubled in SQL, and a missing name that
            // becomes the literal 'NULL'.
            using (StandIn.UseConfig("127.0.0.1,1500", "<printer name=\"KitchenPrinter\"/>", "<printer name=\"O'Brien Bar\"/>", "<printer/>"))
            {
                Assert.Equal("Server=127.0.0.1,1500;initial catalog=restaurant;user id=ps;password=ps", ConnStrBuilder.getConnectionStr());
                Assert.Equal(" where printer_name = 'KitchenPrinter'  or printer_name = 'O''Brien Bar'  or printer_name = 'NULL' ",
                    ConnStrBuilder.getWhereClause());
            }
        }

        [Fact]
        public void HasNoWhereClauseWithoutPrinters()
        {
            using (StandIn.UseConfig("127.0.0.1,1500"))
            {
                // No printers, no where clause.
                Assert.Equal("", ConnStrBuilder.getWhereClause());
            }
        }
    }
}
