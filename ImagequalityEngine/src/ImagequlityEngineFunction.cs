/*
 * Public class with only an empty parameterless constructor and no state.
 */
namespace ImagequalityEngine
{
	public class ImagequlityEngineFunction
	{
		public ImagequlityEngineFunction()
		{
		}
	}
}
