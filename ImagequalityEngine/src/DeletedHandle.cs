/*
 * Delegate type for callbacks that receive a file path and a name.
 */
namespace ImagequalityEngine
{
	public delegate void DeletedHandle(string filepath, string name);
}
