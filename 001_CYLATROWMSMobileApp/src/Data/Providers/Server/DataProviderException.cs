/*
 * Exception type for DataProvider failures, with the standard constructors plus a copy constructor
 * and serialization support.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class DataProviderException : Exception
    {
        public DataProviderException()
        {
        }

        public DataProviderException(string message) : base(message)
        {
        }

        /// <summary>
        /// Copies only the message of the given exception; its stack trace and inner exception are
        /// not kept.
        /// </summary>
        public DataProviderException(DataProviderException exception) : base(exception.Message)
        {
        }

        public DataProviderException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data.
        /// </summary>
        protected DataProviderException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
