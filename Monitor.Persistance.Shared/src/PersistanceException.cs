/*
 * Exception type for the persistence layer, created with or without a message.
 */
using System;

namespace Monitor.Persistance.Shared
{
    /// <summary>
    /// 持久层异常
    /// </summary>
    public class PersistanceException : Exception
    {
        public PersistanceException()
        {
        }

        /// <summary>
        /// Passes msg on as the base Exception message.
        /// </summary>
        public PersistanceException(string msg)
            : base(msg)
        {
        }
    }
}
