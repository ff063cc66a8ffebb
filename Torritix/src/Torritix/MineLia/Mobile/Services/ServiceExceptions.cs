using System;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
    /// <summary>
    /// Class ClientNotSupportedException.
    /// Implements the <see cref="ValvoLin.Utilities.Services.ServiceException" />
    /// </summary>
    /// <seealso cref="ValvoLin.Utilities.Services.ServiceException" />
    public class ClientNotSupportedException : ServiceException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientNotSupportedException"/> class.
        /// </summary>
        public ClientNotSupportedException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ClientNotSupportedException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientNotSupportedException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ClientNotSupportedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Class DataStoreException.
    /// Implements the <see cref="System.Exception" />
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class DataStoreException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataStoreException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public DataStoreException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="DataStoreException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DataStoreException(string message)
            : base(message)
        {

        }
    }

    /// <summary>
    /// Class ErrorEventArgs.
    /// Implements the <see cref="EventArgs" />
    /// </summary>
    /// <seealso cref="EventArgs" />
    public class ErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the ex.
        /// </summary>
        /// <value>The ex.</value>
        public Exception ex { get; set; }

        /// <summary>
        /// Sets the throw.
        /// </summary>
        /// <value>The throw.</value>
        public bool Throw
        {
            // Write-only: setting false does nothing, while setting true throws the stored
            // exception from inside this setter.
            set
            {
                // This throw restarts the exception's stack trace at this setter. If ex was never
                // set, a NullReferenceException is raised instead, as throwing a null reference
                // does in C#. Callers that set Throw must assign ex first. The exception leaves
                // the setter, so code after the assignment to Throw does not run.
                if (value) throw ex;
            }
        }
    }

    /// <summary>
    /// Class IdentifierDoesNotExistsException.
    /// Implements the <see cref="Torritix.MineLia.Mobile.Services.DataStoreException" />
    /// </summary>
    /// <seealso cref="Torritix.MineLia.Mobile.Services.DataStoreException" />
    public class IdentifierDoesNotExistsException : DataStoreException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifierDoesNotExistsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public IdentifierDoesNotExistsException(string message, Exception innerException)
            : base(message, innerException)
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifierDoesNotExistsException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public IdentifierDoesNotExistsException(string message)
            : base(message)
        {

        }
    }
}
