/*
 * String-keyed dictionary storage: Get and Delete take the key, while Set writes a whole
 * KeyValueDTO.
 */
namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 键值字典持久层数据
    /// </summary>
    public interface IKeyValueRepository : IRepository
    {
        KeyValueDTO Get(string key);

        bool Set(KeyValueDTO dto);

        bool Delete(string key);
    }
}
