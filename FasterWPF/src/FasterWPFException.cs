using System;

namespace FasterWPF
{
    /// <summary>
    /// The Exception thrown when the requested key can't be found in the dictionary.
    /// </summary>
    public class CompositeKeyNotFoundException : Exception
    {

        
        /// <summary>
        /// This is a plain field behind KeyString, which is only set from the constructor.
        /// </summary>
        string keyString;

        /// <summary>
        /// The key it couldn't find.
        /// </summary>
        public string KeyString { get { return keyString; } private set { keyString = value; } }

        /// <summary>
        /// Instantiates a new instance of the <see cref="CompositeKeyNotFoundException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="keyString">The keystring.</param>
        public CompositeKeyNotFoundException(string message, string keyString)
            : base(message)
        {
            // keyString is not checked, so null or empty is kept as given.
            this.KeyString = keyString;
        }
    }

    /// <summary>
    /// An exception that says the Key already exists in the system.
    /// I use this to protect my data.
    /// </summary>
    public class DuplicateSettingException : Exception
    {
        
        /// <summary>
        /// This is a plain field behind KeyString, which is only set from the constructor.
        /// </summary>
        string keyString;

        /// <summary>
        /// The duplicate key
        /// </summary>
        public string KeyString { get { return keyString; } private set { keyString = value; } }

        /// <summary>
        /// Instantiates a new instance of the <see cref="DuplicateSettingException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="keyString">The keystring.</param>
        public DuplicateSettingException(string message, string keyString)
            : base(message)
        {
            // The duplicate key is kept unchanged, so handlers can report which setting clashed.
            this.KeyString = keyString;
        }
    }

    /// <summary>
    /// An exception that gets thrown if your key is null.
    /// </summary>
    public class KeyNullException : Exception
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="KeyNullException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public KeyNullException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// An Exception that gets thrown if an object is not a parent.
    /// </summary>
    public class NotAParentException : Exception
    {
        /// <summary>
        /// Instantiates a new instance of the <see cref="NotAParentException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        public NotAParentException(string message)
            : base(message)
        {
        }

        
    }

    /// <summary>
    /// An exception that gets thrown when trying to modify a property that doesn't exist
    /// or you failed to implement.
    /// </summary>
    public class InvalidPropertyException : Exception
    {
        /// <summary>
        /// This is a plain field behind PropertyString, which is only set from the constructor.
        /// </summary>
        string propertyString;

        /// <summary>
        /// The property that is giving the exception.
        /// </summary>
        public string PropertyString { get { return propertyString; } private set { propertyString = value; } }

        /// <summary>
        /// Instantiates a new instance of the <see cref="InvalidPropertyException"/> class.
        /// </summary>
        /// <param name="message">The exception message.</param>
        /// <param name="propertyString">The property string.</param>
        public InvalidPropertyException(string message, string propertyString)
            : base(message)
        {
            // propertyString is stored as given, with no check for null or for an unknown name.
            this.PropertyString = propertyString;
        }
    }
}
