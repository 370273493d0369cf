/*
 * Keeps simple key-value entries in storage. The extension pair copies between record and transfer
 * object, and the repository removes, reads and writes entries by key through the shared context.
 */
using Monitor.DB.Shared;
using Monitor.Persistance.Shared;

namespace Monitor.Persistance.Core
{
    public static class KeyValueExtension
    {
        public static KeyValueDTO ToDTO(this T_KeyValue model)
        {
            return AutoMapperContext.Current.Map<KeyValueDTO>(model);
        }

        public static T_KeyValue ToModel(this KeyValueDTO dto)
        {
            return AutoMapperContext.Current.Map<T_KeyValue>(dto);
        }
    }
    public class KeyValueRepository : RepositoryBase, IKeyValueRepository
    {
        public bool Delete(string key)
        {
            // Reports success only when exactly one row was removed, so a missing key gives false
            // and so do several matches.
            return this.Context.KeyValue.Delete(kv => kv.Key == key) == 1;
        }

        public KeyValueDTO Get(string key)
        {
            return this.Context.KeyValue.GetModel(m => m.Key == key).ToDTO();
        }

        public bool Set(KeyValueDTO dto)
        {
            // Writing removes any entry with the same key and then inserts the new one, both
            // inside one transaction call. This makes Set behave as insert-or-replace, and for a
            // new key the delete simply matches nothing.
            return this.Context.KeyValue.RunTransaction(() =>
            {
                this.Context.KeyValue.Delete(kv => kv.Key == dto.Key);
                this.Context.KeyValue.Insert(dto.ToModel());
            });
        }
    }
}
