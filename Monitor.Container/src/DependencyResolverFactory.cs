/*
 * Each call returns a new Unity-backed resolver with its own separate container.
 */
namespace Monitor.Container
{
    /// <summary>
    /// 容器工厂
    /// </summary>
    public class DependencyResolverFactory
    {
        public IDependencyResolver CreateInstance()
        {
            return new UnityDependencyResolver();
        }
    }
}
