using System;

namespace ValdaRex.Web.UI
{
    /// <summary>
    /// Represents an item in a shared state bag.
    /// </summary>
    public class SharedStateItem
    {
        /// <summary>
        /// Initializes a new instance of the SharedStateItem class.
        /// </summary>
        /// <param name="key">The key to store the value with.</param>
        /// <param name="type">The data type of the object storing the value.</param>
        /// <param name="value">The value to store.</param>
        public SharedStateItem(string key, Type type, object value)
        {
            // The key can be null and becomes empty, but the type is required because both
            // defaulting and conversion depend on it.
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            if (key == null)
            {
                key = string.Empty;
            }

            this._type = type;
            this._key = key;

            if (value == null)
            {
                // A null value gives the type's default: zero or false for value types, and null
                // for reference types.
                SetDefaultValue();
            }
            else
            {
                this.Value = value;
            }
        }

        /// <overloads>
        /// Initializes a new instance of the SharedStateItem class.
        /// </overloads>
        /// <summary>
        /// Initializes a new instance of the SharedStateItem class.
        /// </summary>
        /// <param name="key">The key to store the value with.</param>
        /// <param name="type">The data type of the object storing the value.</param>
        public SharedStateItem(string key, Type type)
            : this(key, type, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SharedStateItem class.
        /// </summary>
        /// <param name="type">The data type of the object storing the value.</param>
        public SharedStateItem(Type type)
            : this(null, type)
        {
        }
        
        #region Variables

        /// <summary>
        /// Stores the private key value for the item.
        /// </summary>
        private string _key = string.Empty;

        /// <summary>
        /// Stores the private data type value for the item.
        /// </summary>
        private Type _type = null;

        /// <summary>
        /// Stores the private value stored in the shared state item.
        /// </summary>
        private object _value = null;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the key for the item.
        /// </summary>
        public string Key
        {
            get { return this._key; }
        }

        /// <summary>
        /// Gets the data type for the item.
        /// </summary>
        public Type Type
        {
            get { return this._type; }
        }

        /// <summary>
        /// Gets or sets the value for the item.
        /// </summary>
        public object Value
        {
            get { return this._value; }
            set
            {
                //Make sure the value is correct, or convert it automatically.
                if (value != null && value.GetType() != this.Type)
                {
                    // A value of another type is converted with Convert.ChangeType; if no
                    // conversion exists, it throws an InvalidCastException or a FormatException.
                    value = Convert.ChangeType(value, this.Type);
                }

                this._value = value;
            }
        }
        #endregion

        private void SetDefaultValue()
        {
            if (Type.IsValueType)
            {
                object defaultValue = Activator.CreateInstance(Type);
                Value = defaultValue;
            }
            else
            {
                Value = null;
            }
        }
    }
}
