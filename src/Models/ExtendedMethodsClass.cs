/*
 * Extension helpers that format dates as "yyyy-MM-dd HH:mm:ss" text, copy a list into a DataTable
 * with one column per property TypeDescriptor reports for T, and turn a null string into the text
 * "null".
 */
namespace CysaVex.Models
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;

    internal static class ExtendedMethodsClass
    {
        public static string ToMySqlString(this DateTime? datetime)
        {
            // Reading Value on an empty DateTime? throws InvalidOperationException, so callers
            // must pass a date.
            return datetime.Value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static string ToMySqlString(this DateTime datetime)
        {
            return datetime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// from list to datatable
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>return datatable data is equal to data</returns>
        public static DataTable ToDataTable<T>(this IList<T> data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            foreach (PropertyDescriptor prop in props)
            {
                // DataColumn cannot take a Nullable<T> type, so an int? property becomes an int
                // column; nulls are stored as DBNull below.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    // Null property values are written as DBNull.Value, which DataRow expects in
                    // place of null.
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }

                table.Rows.Add(row);
            }

            return table;
        }

        public static string IfNullThenNullStr(this string str)
        {
            if (str == null)
            {
                return "null";
            }
            else
            {
                return str;
            }
        }
    }
}
