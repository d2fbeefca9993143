using Microsoft.EntityFrameworkCore;
using Migration = Microsoft.EntityFrameworkCore.Migrations.Migration;

namespace velvoLix.Migrations {
	public partial class AddConditionsToxField : Migration
	{
		/// <summary>
		/// EF Core creates migrations through a public parameterless constructor.
		/// </summary>
		public AddConditionsToxField() {
		}
	}
}
