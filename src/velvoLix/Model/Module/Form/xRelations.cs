/*
 * Stores four Guids that name a source form and field and a target form and field, in
 * tbl_mdl_xRelations. There are no foreign keys or navigations, so lookups go by id.
 */
using System.ComponentModel.DataAnnotations.Schema;
using velvoLix.Model.Basic;

namespace velvoLix.Model.Module.Form
{
    [Table("tbl_mdl_xRelations")]
    public class xRelations : xModel
    {

        public Guid FromxForm { get; set; }

        public Guid FromxField { get; set; }

        public Guid ToxForm { get; set; }

        public Guid ToxField { get; set; }
    }
}
