/*
 * Delegate type for callbacks that receive a file path and a name.
 */
namespace ImagequalityEngine
{
	public delegate void RenamedHandle(string filepath, string name);
}
