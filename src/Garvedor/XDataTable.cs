/*
 * Fills this DataTable from two delimited strings: a column schema and row data. Both are
 * separated by control characters 1 and 2, and the schema also uses 3. InitDataTable first creates
 * every column with a type taken from its schema entry. Then, if data is given, it adds one row
 * per record and fills cells by position.
 */
using System;
using System.Collections;
using System.Data;

namespace Garvedor
{
    /// <summary>
    /// 定制的数据表，读取和初始化数据
    /// </summary>
    public class XDataTable : DataTable
    {
        /// <summary>
        /// 初始化数据表
        /// </summary>
        /// <param name="strField">列名等信息</param>
        /// <param name="strData">数据</param>
        public void InitDataTable(string strField, string strData)
        {
            string FieldName = "";
            string ColumnType = "";
            string strDataType = "";
            string[] strFields = null;
            string[] strlst = null;
            string[] data = null;
            string[] rows = null;
            string[] pair = null;
            DataRow datarow = null;

            //建立列名
            strFields = strField.Split((char)1);
            // Each column entry holds key/value pairs separated by char 2, with char 3 between key
            // and value. Example: name, char 3, Qty, char 2, columnType, char 3, number, char 2,
            // dataType, char 3, int gives an Int32 column named Qty. A repeated key makes
            // Hashtable.Add throw.
            for (int i = 0; i < strFields.Length; i++)
            {
                Hashtable column = new Hashtable();
                strlst = strFields[i].Split((char)2);
                for (int j = 0; j < strlst.Length; j++)
                {
                    pair = strlst[j].Split((char)3);
                    column.Add(pair[0], pair[1]);
                }
                // The column is added before its type is set, which is allowed because the table
                // has no rows yet.
                DataColumn dc = new DataColumn();
                this.Columns.Add(dc);
                FieldName = column["name"].ToString();
                dc.ColumnName = FieldName;
                // Convert.ToString turns a missing dataType into an empty string, so dataType is
                // optional. Name and columnType must be present.
                strDataType = Convert.ToString(column["dataType"]).ToLower();
                ColumnType = column["columnType"].ToString();
                if (ColumnType.Equals("string"))
                {
                    dc.DataType = System.Type.GetType("System.String");
                }
                else if (ColumnType.Equals("number"))
                {
                    // Only dataType int, in any letter case because of ToLower, gives Int32. Any
                    // other value, or none, makes a number column Double.
                    if (strDataType.Equals("int"))
                    {
                        dc.DataType = System.Type.GetType("System.Int32");
                    }
                    else
                    {
                        dc.DataType = System.Type.GetType("System.Double");
                    }
                }
                else if (ColumnType.Equals("datetime"))
                {
                    dc.DataType = System.Type.GetType("System.DateTime");
                }
                else
                {
                    // An unknown columnType stops the build, and the column added above stays in
                    // the table with its default type.
                    throw (new Exception("尚未支持的数据类型。"));
                }

            }

            // An empty data string adds no rows. Otherwise records split on char 1 and fields on
            // char 2, and fields are matched to columns by index. Fewer fields than columns leave
            // the remaining cells unset.
            if (strData.Length > 0)
            {
                data = strData.Split((char)1);
                for (int i = 0; i < data.Length; i++)
                {
                    rows = data[i].Split((char)2);
                    datarow = this.NewRow();
                    for (int j = 0; j < rows.Length; j++)
                    {
                        // An empty field becomes DBNull for Int32, Double and DateTime columns,
                        // while String columns keep the empty string. Non-empty text is converted
                        // by the DataRow to the column's type.
                        if (rows[j].Equals(""))
                        {
                            if (this.Columns[j].DataType != System.Type.GetType("System.String"))
                            {
                                datarow[j] = DBNull.Value;
                            }
                            else
                            {
                                datarow[j] = rows[j];
                            }
                        }
                        else
                        {
                            datarow[j] = rows[j];
                        }
                    }
                    this.Rows.Add(datarow);
                }
            }
        }
    }
}
