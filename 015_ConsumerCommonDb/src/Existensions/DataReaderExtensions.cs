/*
 * Reports whether a data reader's result schema has a given column by scanning the schema rows.
 */
using System.Data.Common;

namespace Consumer.Common.Db.Existensions
{
    public static class DataReaderExtensions
    {
        public static bool HasColumn(this DbDataReader reader, string columnName)
        {
            foreach (var dataRow in reader.GetSchemaTable().Rows)
            {
                // Compares each row's ColumnName with ==, an exact, case-sensitive match; the
                // first match returns true.
                if (((System.Data.DataRow) dataRow)["ColumnName"].ToString() == columnName)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
