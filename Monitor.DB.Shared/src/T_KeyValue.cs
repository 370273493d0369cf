namespace Monitor.DB.Shared
{
	/// <summary>
	/// Generic string key/value rows with an integer Id. Key carries no uniqueness attribute.
	/// </summary>
	public class T_KeyValue : DBModel
	{
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
