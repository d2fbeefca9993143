using System.Data;
using xBasic.Common;
using velvoLix.Basic;
using velvoLix.Model.Module.Form;

namespace velvoLix.Service.Module.Form
{
    public class xImportService : xModelManager<xImport>
    {
        public xImportService(xContext _context) : base(_context)
        {
        }

        /// <summary>
        /// The Id of the first row of the table or view whose column holds this value, or
        /// Defaults.Guid when no row does.
        /// </summary>
        public Guid ReturnId_By_ValueInColumn(string tableOrViewName, string columnName, string value)
        {
            var result = context.SelectSql($"SELECT TOP 1 Id FROM {tableOrViewName} WHERE [{columnName.Replace("]", "]]")}] = @Value", new Dictionary<string, string> { { "Value", value } });
            if (!result.IsSucced || ((DataTable)result.Data!).Rows.Count == 0 || !Guid.TryParse(((DataTable)result.Data!).Rows[0][0].ToString(), out var id))
                return Defaults.Guid;
            return id;
        }
    }
}
