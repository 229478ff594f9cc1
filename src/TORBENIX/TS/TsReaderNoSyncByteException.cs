/*
 * Defines the exception for a transport stream in which no packet sync byte can be found. It
 * offers the four constructors of the usual .NET exception pattern: one with no arguments, one
 * with a message, one with a message and an inner exception, and the protected one used for
 * serialization.
 */
namespace TORBENIX.TS
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;

    /// <summary>
    /// Derives directly from Exception, so a handler for Exception also catches it; catch this type
    /// first to tell a missing sync byte apart from other read failures.
    /// </summary>
    public class TsReaderNoSyncByteException : Exception
    {
        #region Diverses
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TsReaderNoSyncByteException"/> Klasse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TsReaderNoSyncByteException()
        {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TsReaderNoSyncByteException"/> Klasse.
        /// </summary>
        /// <param name="message">The message.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TsReaderNoSyncByteException(string message)
            : base(message)
        {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TsReaderNoSyncByteException"/> Klasse.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TsReaderNoSyncByteException(string message, Exception inner)
            : base(message, inner)
        {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="TsReaderNoSyncByteException"/> Klasse.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected TsReaderNoSyncByteException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
