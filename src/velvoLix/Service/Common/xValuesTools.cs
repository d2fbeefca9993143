using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json;
using xBasic.Common;
using xBasic.Encryption;
using velvoLix.Basic;
using velvoLix.Model.Basic;
using velvoLix.Model.Common;
using velvoLix.Model.Infrastructure.Group;
using velvoLix.Model.Infrastructure.Org;

namespace velvoLix.Service.Common
{
    /// <summary>
    /// Keeps a protected copy of the security fields of people, groups and memberships in
    /// xValues: Value1 is the row's Id, Value2 the salted hash of its fields, Value3 the fields
    /// encrypted, Value4 the salt. CheckValidate finds rows whose fields were changed outside the
    /// program.
    /// </summary>
    public static class xValuesTools
    {
        private static readonly Dictionary<Type, (Type data, xEncryptPurpose purpose)> Snapshots = new()
        {
            { typeof(xPeople), (typeof(xPeopleEncryptedData), xEncryptPurpose.PeopleValue) },
            { typeof(xGroup), (typeof(xGroupEncryptedData), xEncryptPurpose.GroupValue) },
            { typeof(xInGroup), (typeof(xInGroupEncryptedData), xEncryptPurpose.InGroupValue) },
        };

        /// <summary>
        /// The security fields of t as JSON, the same text for the same values.
        /// </summary>
        public static string EncryptedData<T>(T t) where T : xModel
        {
            var data = Activator.CreateInstance(Snapshots[typeof(T)].data)!;
            foreach (var property in data.GetType().GetProperties())
                property.SetValue(data, typeof(T).GetProperty(property.Name)!.GetValue(t));
            return JsonConvert.SerializeObject(data);
        }

        public static xResult SaveEncryptedData<T>(T t, xContext context, bool isSaveChange, IDbContextTransaction transaction) where T : xModel
        {
            var data = EncryptedData(t);
            var service = new xModelManager<xValues>(context);
            var values = service.FirstOrDefault(a => a.Value1 == t.Id.ToString());
            var isNew = values == null;
            values ??= new xValues { Value1 = t.Id.ToString() };
            values.Value2 = (data + values.Value4).GetHashOf();
            values.Value3 = data.Encrypt(Snapshots[typeof(T)].purpose);
            return isNew ? service.Insert(values, isSaveChange, transaction) : service.Update(values, isSaveChange, transaction);
        }

        /// <summary>
        /// Fails with Access when the stored row of t no longer matches its saved copy. A row that
        /// has no saved copy yet passes.
        /// </summary>
        public static xResult CheckValidate<T>(T t, xContext context, bool isSaveChange) where T : xModel
        {
            var stored = context.Set<T>().AsNoTracking().FirstOrDefault(a => a.Id == t.Id);
            var values = new xModelManager<xValues>(context).FirstOrDefault(a => a.Value1 == t.Id.ToString());
            if (stored == null || values == null)
                return new xResult(xResultDefaults.Succed);
            return (EncryptedData(stored) + values.Value4).GetHashOf() == values.Value2 ? new xResult(xResultDefaults.Succed) : new xResult(xResultDefaults.Access);
        }
    }
}
