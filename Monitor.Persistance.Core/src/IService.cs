/*
 * Contract for getting repositories by interface type and checking their registration.
 */
using Monitor.Persistance.Shared;
using System;

namespace Monitor.Persistance.Core
{
    public interface IService
    {
        T GetService<T>() where T : IRepository;
        bool IsRegisted(Type type);
    }
}
