// ERP 服务器 DataItem 外观的替身（stand-in）：服务器无法取得，这里用一个 DataSet 作存储，
// 连同结构保存到 FacadeURL 指定的 XML 文件，下次启动再读回。
using System;
using System.Collections;
using System.Data;
using System.IO;

namespace ERP.Facade
{
    public class DataItem
    {
        private const string TypeTable = "DataItemType";
        private const string ItemTable = "DataItem";

        private string fileName;
        private DataSet store = new DataSet("DataItemStore");

        public DataItem(string facadeURL)
        {
            fileName = facadeURL;
            DataTable type = store.Tables.Add(TypeTable);
            AddColumns(type, typeof(string), "Guid", "Code", "Name", "Notes");
            AddColumns(type, typeof(bool), "IsHidden");
            DataTable item = store.Tables.Add(ItemTable);
            AddColumns(item, typeof(string), "Guid", "DataItemTypeGuid", "ParentGUID", "Code", "Name", "HelpCode", "FullName", "Notes");
            AddColumns(item, typeof(bool), "IsLeaf", "IsSystem");
            AddColumns(item, typeof(string), "Char1", "Char2", "Char3", "Char4", "Char5");
            AddColumns(item, typeof(double), "Float1", "Float2", "Float3", "Float4", "Float5");
            AddColumns(item, typeof(string), "EnglishName", "ChtName", "BranchGuid");
            type.PrimaryKey = new DataColumn[] { type.Columns["Guid"] };
            item.PrimaryKey = new DataColumn[] { item.Columns["Guid"] };
            if (File.Exists(fileName))
                store.ReadXml(fileName, XmlReadMode.IgnoreSchema);
            store.AcceptChanges();
        }

        private static void AddColumns(DataTable table, Type type, params string[] names)
        {
            foreach (string name in names)
                table.Columns.Add(name, type);
        }

        //取类别，typeGuid 不空时只取这一个
        public object GetItemTypeDS(Hashtable h)
        {
            string typeGuid = h["typeGuid"] as string;
            return Query(TypeTable, string.IsNullOrEmpty(typeGuid) ? "" : "Guid='" + typeGuid + "'");
        }

        //取上级为 s 的资料
        public object GetChildDs(Hashtable h)
        {
            return Query(ItemTable, "ParentGUID='" + h["s"] + "'");
        }

        //取 Guid 为 s 的资料
        public object GetDicDs(Hashtable h)
        {
            return Query(ItemTable, "Guid='" + h["s"] + "'");
        }

        //按 Guid 写入：新的加入，已有的替换
        public object SaveDS(Hashtable h)
        {
            try
            {
                DataTable source = ((DataSet)h["Mainds"]).Tables[0];
                DataTable target = store.Tables[source.TableName];
                foreach (DataRow dr in source.Rows)
                {
                    DataRow row = target.Rows.Find(dr["Guid"]) ?? target.NewRow();
                    foreach (DataColumn col in source.Columns)
                        if (target.Columns.Contains(col.ColumnName))
                            row[col.ColumnName] = dr[col];
                    if (row.RowState == DataRowState.Detached)
                        target.Rows.Add(row);
                }
                Save();
                return "";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        //没有下级时为明细
        public object ChangeIsleaf(Hashtable h)
        {
            DataRow row = store.Tables[ItemTable].Rows.Find(h["s"]);
            if (row != null)
            {
                row["IsLeaf"] = store.Tables[ItemTable].Select("ParentGUID='" + h["s"] + "'").Length == 0;
                Save();
            }
            return "";
        }

        //删除类别及其资料
        public object DeleteGroup(Hashtable h)
        {
            return Delete(ItemTable, "DataItemTypeGuid='" + h["guid"] + "'", TypeTable, "Guid='" + h["guid"] + "'");
        }

        public object DeleteGroupItem(Hashtable h)
        {
            return Delete(ItemTable, "Guid='" + h["guid"] + "'");
        }

        //成对的参数：表名、条件
        private string Delete(params string[] tableFilters)
        {
            try
            {
                for (int i = 0; i < tableFilters.Length; i += 2)
                    foreach (DataRow dr in store.Tables[tableFilters[i]].Select(tableFilters[i + 1]))
                        dr.Delete();
                Save();
                return "";
            }
            catch (Exception err)
            {
                return err.Message;
            }
        }

        private DataSet Query(string tableName, string filter)
        {
            DataTable table = store.Tables[tableName].Clone();
            foreach (DataRow dr in store.Tables[tableName].Select(filter, "Code"))
                table.ImportRow(dr);
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        private void Save()
        {
            store.AcceptChanges();
            store.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }
    }
}
