/*
 * Delegate type for callbacks that receive a file path and a name.
 */
namespace ImagequalityEngine
{
	public delegate void ChangedHandle(string filepath, string name);
}
