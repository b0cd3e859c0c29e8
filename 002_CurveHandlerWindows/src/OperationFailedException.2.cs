#region Imports

using System;
using System.Runtime.Serialization;

#endregion

namespace CurveHandler.Windows
{
    /// <summary>
    /// The serialization constructor lets this exception cross serialization boundaries. It wraps
    /// the underlying driver or port exception as InnerException.
    /// </summary>
    [Serializable]
    public class OperationFailedException : Exception
    {
        public OperationFailedException()
        {
        }

        public OperationFailedException(string message) 
            : base(message)
        {
        }

        public OperationFailedException(string message, Exception inner) 
            : base(message, inner)
        {
        }

        protected OperationFailedException(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
        }
    }
}
