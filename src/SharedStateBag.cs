using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace ValdaRex.Web.UI
{
    /// <summary>
    /// Holds the shared state items of a control and carries them to and from the browser as one
    /// JSON object in the control's SharedStateHiddenField.
    /// </summary>
    public class SharedStateBag
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SharedStateBag class.
        /// </summary>
        /// <param name="parent">The control whose shared state the bag holds.</param>
        public SharedStateBag(SharedStateWebControl parent)
        {
            this._parent = parent;
        }
        #endregion

        #region Variables

        /// <summary>
        /// Stores the control whose shared state the bag holds.
        /// </summary>
        private SharedStateWebControl _parent = null;

        /// <summary>
        /// Stores the items by their keys, in the order they were added.
        /// </summary>
        private Dictionary<string, SharedStateItem> _items = new Dictionary<string, SharedStateItem>();
        #endregion

        #region Properties

        /// <summary>
        /// Gets the control whose shared state the bag holds.
        /// </summary>
        public SharedStateWebControl Parent
        {
            get { return this._parent; }
        }

        /// <summary>
        /// Gets the ID of the hidden field that carries the shared state.
        /// </summary>
        public string SharedStateFieldID
        {
            get { return "SharedState"; }
        }

        /// <summary>
        /// Gets the item stored with the specified key.
        /// </summary>
        /// <param name="key">The key of the item.</param>
        public SharedStateItem this[string key]
        {
            get { return this._items[key]; }
        }
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Adds an item to the bag under its key.
        /// </summary>
        /// <param name="item">The item to add.</param>
        public void Add(SharedStateItem item)
        {
            this._items.Add(item.Key, item);
        }

        /// <summary>
        /// Writes every item into the control's hidden field as one JSON object.
        /// </summary>
        public void Save()
        {
            SharedStateHiddenField stateField = this.FindStateField();
            if (stateField != null)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (SharedStateItem item in this._items.Values)
                {
                    values[item.Key] = item.Value;
                }

                stateField.Value = new JavaScriptSerializer().Serialize(values);
            }
        }

        /// <summary>
        /// Sets the items from the JSON object posted in the control's hidden field. Without a field
        /// or a value nothing changes, and keys the bag does not hold are passed over.
        /// </summary>
        public void Load()
        {
            SharedStateHiddenField stateField = this.FindStateField();
            if (stateField != null && !string.IsNullOrEmpty(stateField.Value))
            {
                Dictionary<string, object> values = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(stateField.Value);
                foreach (KeyValuePair<string, object> value in values)
                {
                    SharedStateItem item = null;
                    if (this._items.TryGetValue(value.Key, out item))
                    {
                        // The item converts the value to its own type.
                        item.Value = value.Value;
                    }
                }
            }
        }
        #endregion
        #region Private

        /// <summary>
        /// Returns the control's hidden field, or null when the control has none.
        /// </summary>
        private SharedStateHiddenField FindStateField()
        {
            return this.Parent.FindControl(this.SharedStateFieldID) as SharedStateHiddenField;
        }
        #endregion
        #endregion
    }
}
