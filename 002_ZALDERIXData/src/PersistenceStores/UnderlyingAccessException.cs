/*
 * Sealed exception that reports a store access failure and keeps the causing error.
 */
using System;


namespace ZALDERIX.Data.PersistenceStores
{
    public sealed class UnderlyingAccessException : Exception
    {
        /// <summary>
        /// Only constructor, so every instance needs both a message and a cause.
        /// </summary>
        public UnderlyingAccessException
        (
            string message,
            Exception innerException
        )
            :
        base(message, innerException)
        {
        }
    }
}
