using System;
using System.Data;

namespace TORBENIX.Core.Support
{
    /// <summary>Builds a table of the name with the columns added.</summary>
    public class TableBuilder
    {
        private readonly DataTable _table;

        public TableBuilder(string name)
        {
            _table = new DataTable(name);
        }

        public void AddColumn(string name, Type type)
        {
            _table.Columns.Add(name, type);
        }

        public DataTable Build()
        {
            return _table.Clone();
        }
    }
}
