using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace ValdaRex.Web.UI
{
    /// <summary>
    /// Provides a base class for the creation of advanced composite controls.
    /// </summary>
    public class SharedStateWebControl : WebControl
    {
        #region Variables

        /// <summary>
        /// Stores the value to indicate whether the shared state bag is enabled.
        /// </summary>
        private bool _enableSharedState = true;

        /// <summary>
        /// Stores the shared state bag object for the advanced control.
        /// </summary>
        private SharedStateBag _sharedState = null;

        /// <summary>
        /// Stores the value indicating whether necessary client members should be generated.
        /// </summary>
        private bool _generateClientMember = false;

        /// <summary>
        /// Stores the name of the client side member object name.
        /// </summary>
        private string _clientMemberName = string.Empty;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SharedStateWebControl class.
        /// </summary>
        public SharedStateWebControl()
            : base()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the shared state feature is used.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableSharedState
        {
            get { return this._enableSharedState; }
            set { this._enableSharedState = value; }
        }

        /// <summary>
		/// Gets or sets an value indicating whether a client-side object should be generated. 
		/// </summary>
        [DefaultValue(false)]
        public virtual bool GenerateClientMember
        {
            get { return _generateClientMember; }
            set { _generateClientMember = value; }
        }

        /// <summary>
        /// Gets or sets the name of the client side generated object.
        /// </summary>
        [DefaultValue("")]
        public string ClientMemberName
        {
            get { return this._clientMemberName; }
            set { this._clientMemberName = value; }
        }
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Finalizes the control before rendering is complete.
        /// </summary>
        public virtual void FinalizeRender()
        {
        }
        #endregion
        #region Protected

        /// <summary>
        /// Gets or sets the shared state bag for storing data on the client.
        /// </summary>
        protected virtual SharedStateBag SharedState
        {
            get
            {
                // Created lazily on first use, so the bag always has this control as its parent.
                if (this._sharedState == null)
                {
                    this._sharedState = new SharedStateBag(this);
                }

                return this._sharedState;
            }
            set
            {
                //If the non-null value has a parent assigned, it has to be this advanced control.
                if (value != null)
                {
                    // A bag built for another control is rejected; null is allowed and clears the
                    // bag, and the next get then creates a fresh one.
                    if (value.Parent != this)
                    {
                        string err = "The parent of the shared state bag must be the same as the control it is added to.";
                        throw new ArgumentException(err, "SharedState");
                    }
                }

                this._sharedState = value;
            }
        }

        /// <summary>
        /// Measures the width of the specified string using the specified font.
        /// </summary>
        /// <param name="text">The text string to measure.</param>
        /// <param name="font">The font the text is displayed in.</param>
        protected Size MeasureString(string text, Font font)
        {
            // Only the size is kept; the font's name is reused, and style and unit are not copied
            // into the measuring font.
            Font measuringFont = new Font(font.Name, font.Size);

            // The 8 by 8 bitmap only supplies a Graphics context; its size does not limit the
            // measurement.
            Bitmap measurementBitmap = new Bitmap(8, 8);
            Graphics graphics = Graphics.FromImage(measurementBitmap);

            SizeF sizeF = graphics.MeasureString(text, measuringFont);

            graphics.Dispose();
            measurementBitmap.Dispose();
            measuringFont.Dispose();

            // ToSize rounds each dimension to the nearest integer, so 12.4 gives 12 and 12.6 gives
            // 13.
            return sizeF.ToSize();
        }

        /// <summary>
        /// Returns the smallest width for the specified wrapped text as it will be displayed.
        /// </summary>
        /// <param name="text">The wrapped text (or potentially wrapped text) to measure.</param>
        /// <param name="font">The font the text is displayed in.</param>
        protected Size MeasureWrappedString(string text, Font font)
        {
            // Stays Size.Empty when nothing is measured, though GetWrappedTextCombinations always
            // returns at least one string.
            Size smallestSize = Size.Empty;

            //Get all of the possibilities if the string has to be wrapped.
            string[] allTextCombinations = GetWrappedTextCombinations(text);

            //Check all of the possible combinations of the string, so we can pick
            //the smallest width/height of one, so we can avoid cutoff text with CSS.
            foreach (string possibleString in allTextCombinations)
            {
                Size tempSize = MeasureString(possibleString, font);

                //Determine whether this is the smallest width so far that is valid.
                if (smallestSize == Size.Empty || tempSize.Width < smallestSize.Width)
                {
                    smallestSize = tempSize;
                }
            }

            return smallestSize;
        }

        /// <summary>
        /// Returns one two-line candidate for each run of spaces, split there; "Paste Special Item"
        /// gives "Paste\nSpecial Item" and "Paste Special\nItem". Text with no spaces comes back as
        /// a single entry, and null is treated as empty.
        /// </summary>
        private string[] GetWrappedTextCombinations(string text)
        {
            string[] allOptions = new string[] { };

            if (text == null)
            {
                text = string.Empty;
            }

            List<int> spaceIndexes = new List<int>();

            //Find the indexes where the spaces are.
            for (int x = 0; x < text.Length; x++)
            {
                // oldChar is reset on every pass, so each space in a run of spaces is recorded and
                // produces its own split.
                char oldChar = '\x00';
                char newChar = text[x];

                if (newChar == ' ' && oldChar != ' ')
                {
                    spaceIndexes.Add(x);
                }

                oldChar = newChar;
            }

            //If there are no spaces, there's no need to break down the string.
            if (spaceIndexes.Count == 0)
            {
                allOptions = new string[] { text };
            }
            else
            {
                List<string> allWraps = new List<string>();
                for (int x = 0; x < spaceIndexes.Count; x++)
                {
                    // Trim removes the spaces on both sides of the split, so neither line starts
                    // or ends with a blank.
                    string textOne = text.Substring(0, spaceIndexes[x]).Trim();
                    string textTwo = text.Substring(spaceIndexes[x]).Trim();

                    string newText = textOne + Environment.NewLine + textTwo;
                    allWraps.Add(newText);
                }

                allOptions = allWraps.ToArray();
            }

            //Return all combinations of text that are possibilities.
            return allOptions;
        }

        /// <summary>
        /// Raises the Init event of the control.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            //Create the hidden field required to store shared state data.
            if (this.EnableSharedState)
            {
                SharedStateHiddenField stateField = new SharedStateHiddenField();
                // The field ID comes from the bag, which the SharedState getter creates here if it
                // does not exist yet.
                stateField.ID = SharedState.SharedStateFieldID;
                // View state is off because the field carries its own value in the posted form.
                stateField.EnableViewState = false;

                this.Controls.Add(stateField);
            }

            //Generate the default client name if a name is not assigned.
            if (this.ClientMemberName == string.Empty && !string.IsNullOrEmpty(this.ID))
            {
                // The client name is "_" plus the ID with its first letter in lower case; an ID of
                // "SaveButton" gives "_saveButton".
                this.ClientMemberName = "_" + Char.ToLower(this.ID[0]) + this.ID.Substring(1);
            }
        }

        /// <summary>
        /// Raises the Load event of the control.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Shared state is loaded before base.OnLoad, so the page's Load handlers already see
            // the posted values.
            this.LoadSharedState();

            base.OnLoad(e);
        }

        /// <summary>
        /// Raises the PreRender event of the control.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Saved before FinalizeRender and before base.OnPreRender, so all earlier changes are
            // written back.
            if (this.EnableSharedState)
            {
                this.SaveSharedState();
            }

            FinalizeRender();

            base.OnPreRender(e);
        }

        /// <summary>
        /// Removes unnecessary controls when rendering is completed.
        /// </summary>
        protected virtual void ClearControls()
        {
            // Runs backwards so that removing a control does not shift the indexes still to be
            // visited.
            for (int x = this.Controls.Count - 1; x >= 0; x--)
            {
                Control control = this.Controls[x];

                //You don't want to remove the state field.
                if (!(control is SharedStateHiddenField))
                {
                    this.Controls.Remove(control);
                }
            }
        }

        /// <summary>
        /// Finds the client ID of a control by the specific ID path.
        /// </summary>
        /// <param name="source">The template of the control.</param>
        /// <param name="id">The ID of the specific control.</param>
        protected virtual string GetClientID(Control source, string id)
        {
            string result = id;

            // Falls back to the raw id when there is no source, no id, or no matching control.
            if (source != null && !string.IsNullOrEmpty(id))
            {
                Control targetControl = ControlFinder.FindUniqueControl(source, id);
                if (targetControl != null)
                {
                    result = targetControl.ClientID;
                }
            }

            return result;
        }

        /// <summary>
        /// Renders the contents of the composite control.
        /// </summary>
        /// <param name="writer">The HtmlTextWriter to which the control writes.</param>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);

            // The designer never receives the client script.
            if (!this.DesignMode && this.GenerateClientMember)
            {
                RegisterClientMemberScript(writer);
            }
        }

        /// <summary>
        /// Registers the necessary client side script to create a client-side representation of this advanced control.
        /// </summary>
        protected virtual void RegisterClientMemberScript(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.ID))
            {
                string err = "The control must have an ID in order to create a client member variable.";
                throw new InvalidOperationException(err);
            }

            if (string.IsNullOrEmpty(this.ClientMemberName))
            {
                string err = "The control must have a client member name assigned.";
                throw new InvalidOperationException(err);
            }

            string managedTypeName = this.GetType().Name;
            // The client constructor has the managed class name, so the page must define a script
            // type of that name, and it is given the ClientID.
            string script = "<script language=\"javascript\" type=\"text/javascript\">" + this.ClientMemberName + " = new " + managedTypeName + "(\"" + this.ClientID + "\");</script>";

            writer.Write(script);
        }

        /// <summary>
        /// Loads the current shared state information from the client.
        /// </summary>
        protected virtual void LoadSharedState()
        {
            // Runs even when EnableSharedState is false, while saving and the hidden field depend
            // on that flag.
            this.SharedState.Load();
        }

        /// <summary>
        /// Saves the current shared state information to the client.
        /// </summary>
        protected virtual void SaveSharedState()
        {
            this.SharedState.Save();
        }
        #endregion
        #endregion
    }
}
