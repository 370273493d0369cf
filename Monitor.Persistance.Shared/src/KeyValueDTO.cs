/*
 * A pair of strings, key and value, read and written through IKeyValueRepository.
 */
namespace Monitor.Persistance.Shared
{
    public class KeyValueDTO
    {
        /// <summary>
        /// Key
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// 值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The key is fixed at construction, while Value stays writable afterwards.
        /// </summary>
        public KeyValueDTO(string key)
        {
            this.Key = key;
        }
    }
}
