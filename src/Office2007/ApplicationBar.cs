/*
 * Builds an Office 2007 style ribbon from ASP.NET server controls. ApplicationBar draws the title
 * bar, with a quick access area, a customize button and the title text, and keeps the ribbon's
 * minimized or open state in step with a RadTabStrip and its MultiPage. RibbonButton is a base for
 * clickable ribbon buttons with enabled, checked and image state, and TextRibbonButton adds text,
 * a drop-down menu ID and width measuring. Values the client script needs live in SharedState
 * items registered in each constructor, and each class writes them to XML in SerializeContent and
 * reads them back in Deserialize, always calling the base class first. Rendering setup runs in
 * FinalizeRender, where each subclass calls base first and then its own steps, and postbacks come
 * back through RaisePostBackEvent as CustomizeClick or Click.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;
using Telerik.WebControls;

namespace ValdaRex.Web.UI.Office2007
{
	#region ApplicationBar
	/// <summary>
	/// Renders as a div with class "applicationBar" whose children are, in render order, a start
	/// spacer, the quick access start, the placeholder, the quick access end, the customize button
	/// and the title text. Minimizing is tied to the tab strip named by RibbonTabStripID.
	/// </summary>
	[ToolboxData("<{0}:ApplicationBar runat=\"server\"></{0}:ApplicationBar>")]
	[ParseChildren(true)]
	[Designer(typeof(ValdaRex.Web.UI.Office2007.Design.ApplicationBarDesigner))]
	public class ApplicationBar : RibbonControl, IPostBackEventHandler
	{
		#region event
		/// <summary>
		/// Raises CustomizeClick only when a handler is attached; RaisePostBackEvent is its only
		/// caller here.
		/// </summary>
		protected virtual void OnCustomizeClick(EventArgs e)
		{
			if(CustomizeClick != null)
			{
				CustomizeClick(this, e);
			}
		}
		public event EventHandler CustomizeClick;
		#endregion

		#region fields
		private ITemplate _placeHolder = null;
		/// <summary>
		/// Created on first read of PlaceHolderControls. Its controls move into the "PlaceHolder"
		/// div during OnLoad.
		/// </summary>
		private ControlCollection _placeHolderControls = null;
		private string _customizeScript = string.Empty;
		private string _customizeToolTip = string.Empty;
		private bool _autoPostBack = false;
		private string _customizeMenuID = string.Empty;
		/// <summary>
		/// ApplicationMenuID and RibbonTabStripID keep server IDs in plain fields. SaveSharedState
		/// writes the matching client IDs into the shared state items of the same names.
		/// </summary>
		private string _applicationMenuID = string.Empty;
		private string _ribbonTabStripID = string.Empty;
		#endregion fields

		#region overrides
		protected override HtmlTextWriterTag TagKey
		{
            get { return HtmlTextWriterTag.Div; }
        }
		#endregion

		#region ctor
		public ApplicationBar() : base()
		{
			// The getters and setters look up these items by name, so each name here must match
			// its property. RibbonOpen starts true, and OriginallySelectedTabIndex -1 means no tab
			// is remembered.
			this.SharedState.Add(new SharedStateItem("ApplicationName", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("DocumentName", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("ApplicationMenuID", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("RibbonTabStripID", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("RibbonMultiPageViewID", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("CustomizeMenuID", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("MinimizeRibbon", typeof(bool), false));
			this.SharedState.Add(new SharedStateItem("RibbonOpen", typeof(bool), true));
			this.SharedState.Add(new SharedStateItem("OriginallySelectedTabIndex", typeof(int), -1));
		}
		#endregion ctor

		#region properties
		/// <summary>
		/// Specifies the name of the application. The title is displayed in the format ApplicationName - DocumentName.
		/// </summary>
		[Description("Specifies the name of the application. The title is displayed in the format ApplicationName - DocumentName.")]
		[DefaultValue("")]
		public string ApplicationName
		{
			get
			{
				// Convert.ToString turns a null value into an empty string, so this never returns
				// null.
				return Convert.ToString(this.SharedState["ApplicationName"].Value);
			}
			set 
			{ 
				this.SharedState["ApplicationName"].Value = value;
			}
		}

		/// <summary>
		/// Specifies the name of the document. The title is displayed in the format ApplicationName - DocumentName.
		/// </summary>
		[Description("Specifies the name of the document. The title is displayed in the format ApplicationName - DocumentName.")]
		[DefaultValue("")]
		public string DocumentName
		{
			get
			{
				return Convert.ToString(this.SharedState["DocumentName"].Value);
			}
			set 
			{ 
				this.SharedState["DocumentName"].Value = value;
			}
		}

		/// <summary>
		/// Specifies the ID of the menu associated with the application button.
		/// </summary>
		[DefaultValue("")]
		[Description("Specifies the ID of the menu associated with the application button.")]
		public virtual string ApplicationMenuID
		{
			get {return _applicationMenuID; }
			set {_applicationMenuID = value; }
		}

		/// <summary>
		/// Specifies the ID of the tab strip associated with the ribbon.
		/// </summary>
		[Description("Specifies the ID of the tab strip associated with the ribbon.")]
		[DefaultValue("")]
		public virtual string RibbonTabStripID
		{
			get {return _ribbonTabStripID; }
			set {_ribbonTabStripID = value; }
		}

		/// <summary>
		/// Specifies the tool tip to display for the customize access toolbar button.
		/// </summary>
		[DefaultValue("")]
		[Description("Specifies the tool tip to display for the customize access toolbar button.")]
		public string CustomizeToolTip
		{
			get {return _customizeToolTip; }
			set {_customizeToolTip = value; }
		}
		
		/// <summary>
		/// Specifies the ID of the menu used for customizing the quick access toolbar.
		/// </summary>
		[DefaultValue("")]
		[Description("Specifies the ID of the menu used for customizing the quick access toolbar.")]
		public virtual string CustomizeMenuID
		{
			get {return _customizeMenuID; }
			set
			{
				_customizeMenuID = value;
				// Updates the customize div's visibility and tooltip as soon as the ID changes,
				// before FinalizeRender runs.
				SetCustomizeButtonState();
			}
		}

		/// <summary>
		/// Specifies the client code to execute when the customization button is clicked.
		/// </summary>
		[DefaultValue("")]
		[Description("Specifies the client code to execute when the customization button is clicked.")]
		public virtual string OnClientCustomizeClick
		{
			get { return _customizeScript; }
			set { _customizeScript = value; }
		}

		/// <summary>
		/// Specifies whether the ribbon is minimized.
		/// </summary>
		[Description("Specifies whether the ribbon is minimized.")]
		[DefaultValue(false)]
		public virtual bool MinimizeRibbon
		{
			get
			{
				return Convert.ToBoolean(this.SharedState["MinimizeRibbon"].Value);
			}
			set 
			{
				// Determine if this is this dirty
				bool dirty = value != this.MinimizeRibbon;

				// Save out the value
				this.SharedState["MinimizeRibbon"].Value = value;

				// The new value is stored before RibbonOpen is set, because RibbonOpen's setter
				// reads MinimizeRibbon. Minimizing sets RibbonOpen to false, and that value is
				// kept only because the ribbon is now minimized. Restoring sets it to true.
				if(dirty)
				{
					this.RibbonOpen = !value;

					// When RibbonTabStripID finds no RadTabStrip, the state still changes but the
					// tab selection is left alone.
					RadTabStrip tabStrip = ControlFinder.FindUniqueControl(this.Page, this.RibbonTabStripID) as RadTabStrip;
					if(tabStrip != null)
					{
						if(value)
						{
							// Minimizing clears the tab selection. Restoring selects the index
							// saved in SaveSharedState, if one was saved.
							tabStrip.SelectedIndex = -1;
						}
						else if(this.OriginallySelectedTabIndex != -1)
						{
							tabStrip.SelectedIndex = this.OriginallySelectedTabIndex;
						}
					}
				}
			}
		}

		/// <summary>
		/// Specifies whether the ribbon is open.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(false)]
		public virtual bool RibbonOpen
		{
			get
			{
				return Convert.ToBoolean(this.SharedState["RibbonOpen"].Value);
			}
			// RibbonOpen can only be false while the ribbon is minimized. For example, with
			// MinimizeRibbon false, assigning false stores true.
			set 
			{
				// Force the ribbon to float when not in a minimized state
				if(!this.MinimizeRibbon) value = true;

				// Save out the value
				this.SharedState["RibbonOpen"].Value = value;
			}
		}

        /// <summary>
        ///  Contains a ITemplate object which is displayed within the Application Bar
        /// </summary>
        [Browsable(false)]
		[TemplateInstance(TemplateInstance.Single)]
        [DefaultValue(null),PersistenceMode(PersistenceMode.InnerProperty)]
        public ITemplate PlaceHolder
		{
			get { return _placeHolder; }
			set { _placeHolder = value; }
		}

		/// <summary>
		/// Specifies the collection of controls that are placed inside the ApplicationBar.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
        public ControlCollection PlaceHolderControls
		{
			get 
			{
				// The collection is owned by this control, so it is created with this control as
				// owner.
				if(_placeHolderControls == null) _placeHolderControls = new ControlCollection(this);
				return _placeHolderControls;
			}
		}

		/// <summary>
		/// Specifies whether clicking the customize button causes a post back.
		/// </summary>
		[Description("Specifies whether clicking the customize button causes a post back.")]
		[DefaultValue(false)]
		public bool AutoPostBack
		{
			get { return _autoPostBack; }
			set { _autoPostBack = value; }
		}
		#endregion properties

		#region Method
		/// <summary>
		/// The order is SetText, then the ribbon's CSS class, then the customize button. The
		/// onclick script is added only at run time, because it needs Page.ClientScript.
		/// </summary>
		public override void FinalizeRender()
		{
			base.FinalizeRender ();

			// Setup
			this.SetText();
			this.SetRibbonBarState();
			this.SetCustomizeButtonState();

			// Runtime only
			if(!this.DesignMode) this.RenderClientOnCustomizeClick();
		}

		/// <summary>
		/// Adds an onclick only when CustomizeMenuID is set and there is a client script, a
		/// postback reference or both. For example, with OnClientCustomizeClick "show()" and
		/// AutoPostBack on, the attribute is "show();" followed by the postback reference. It
		/// relies on the "Customize" div built in CreateChildControls.
		/// </summary>
		protected virtual void RenderClientOnCustomizeClick()
		{
			string postBackResults = string.Empty;
			string script = string.Empty;

			// Get to control
			HtmlGenericControl customize = this.FindControl("Customize") as HtmlGenericControl;

			if(!string.IsNullOrEmpty(this.CustomizeMenuID))
			{
				if(this.AutoPostBack)
				{
					// Figure out the post back
					PostBackOptions options = new PostBackOptions(this);
					options.AutoPostBack = true;
					// The postback targets this control, so it arrives in RaisePostBackEvent and
					// raises CustomizeClick. No argument is set.
					postBackResults = this.Page.ClientScript.GetPostBackEventReference(options);
				}

				if(!string.IsNullOrEmpty(this.OnClientCustomizeClick))
				{
					script = this.OnClientCustomizeClick;
					// The postback reference follows, so the script must end its statement.
					if(!script.TrimEnd().EndsWith(";")) script += ";";
				}

				if(!string.IsNullOrEmpty(script) || !string.IsNullOrEmpty(postBackResults))
				{
					string results = script + postBackResults;

					customize.Attributes.Add("onclick", results);
				}
			}

		}

		protected override void RegisterClientMemberScript(HtmlTextWriter writer)
		{
			base.RegisterClientMemberScript (writer);

			// Find controls
			RibbonControlFinder finder = new RibbonControlFinder(this.Page);
			RadTabStrip ribbonTabStrip = finder.FindRibbonTabStrip();

			string refreshState = this.ClientMemberName + ".refreshSharedState();" ;
			// The script is keyed by type and UniqueID, so each instance registers its
			// refreshSharedState call once per page.
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), this.UniqueID, refreshState, true);
		}
		#endregion Method

		#region ApplicationBar
		/// <summary>
		/// Gets or sets the selected tab index when minimizing the Ribbon.
		/// </summary>
		[Browsable(false)]
		public virtual int OriginallySelectedTabIndex
		{
			get
			{
				return Convert.ToInt32(this.SharedState["OriginallySelectedTabIndex"].Value);
			}
			set 
			{
				// Save out the value
				this.SharedState["OriginallySelectedTabIndex"].Value = value;
			}
		}
		#endregion ApplicationBar

		#region init
		/// <summary>
		/// Runs only at run time, so controls added in code through PlaceHolderControls are not
		/// shown in the designer.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Runtime only
			if(!this.DesignMode)
			{
				// Create runtime controls
				this.AddRuntimeControls();
			}
		}

		/// <summary>
		/// Creates all child controls
		/// </summary>
        protected override void CreateChildControls()
		{
			// Controls are added in the order they render. View state is off for every generated
			// div. The title text and the customize button's state are set again during
			// FinalizeRender.
			this.ClearControls();

			this.Attributes.Add("class", "applicationBar");

			// Left Right spacing
			HtmlGenericControl applicationBarStart = new HtmlGenericControl("div");
			applicationBarStart.EnableViewState = false;
			applicationBarStart.Attributes.Add("class", "applicationBarStart");
			this.Controls.Add(applicationBarStart);

			// Quick access start
			HtmlGenericControl quickStart = new HtmlGenericControl("div");
			quickStart.EnableViewState = false;
			quickStart.Attributes.Add("class", "quickAccessStart");
			this.Controls.Add(quickStart);

			// Setup the placeholder
			HtmlGenericControl placeHolder = new HtmlGenericControl("div");
			placeHolder.EnableViewState = false;
			// The IDs "PlaceHolder", "Customize" and "Text" are what AddRuntimeControls,
			// SetCustomizeButtonState, RenderClientOnCustomizeClick and SetText search for.
			// Renaming one breaks those lookups.
			placeHolder.ID = "PlaceHolder";
			placeHolder.Attributes.Add("class", "quickAccessPlaceHolder");

			if(this.PlaceHolder != null)
			{
				// TemplateInstance.Single on PlaceHolder lets page code reach the controls inside
				// the template directly.
				this.PlaceHolder.InstantiateIn(placeHolder);
			}

			this.Controls.Add(placeHolder);

			// Quick access end
			HtmlGenericControl quickEnd = new HtmlGenericControl("div");
			quickEnd.EnableViewState = false;
			quickEnd.Attributes.Add("class", "quickAccessEnd");
			this.Controls.Add(quickEnd);

			// Setup the Customize
			HtmlGenericControl customize = new HtmlGenericControl("div");
			customize.EnableViewState = false;
			customize.ID = "Customize";
			customize.Attributes.Add("class", "quickAccessCustomizeButton");
			this.Controls.Add(customize);

			// Setup the text
			HtmlGenericControl text = new HtmlGenericControl("div");
			text.EnableViewState = false;
			text.ID = "Text";		
			text.Attributes.Add("class", "applicationBarText");
			this.Controls.Add(text);

		}
		#endregion init

		#region helper
		/// <summary>
		/// Save the shared state
		/// </summary>
		protected override void SaveSharedState()
		{
			// Get control IDs
			if(this.Page != null)
			{
				// Server IDs are turned into rendered client IDs before base.SaveSharedState
				// writes them out, so the client script gets IDs it can find in the DOM.
				string clientID = this.GetClientID(this.Page, this.ApplicationMenuID);
				this.SharedState["ApplicationMenuID"].Value = clientID;

				clientID = this.GetClientID(this.Page, this.CustomizeMenuID);
				this.SharedState["CustomizeMenuID"].Value = clientID;

				clientID = this.GetClientID(this.Page, this.RibbonTabStripID);
				this.SharedState["RibbonTabStripID"].Value = clientID;

				// Find the required control
				RibbonControlFinder finder = new RibbonControlFinder(this.Page);
				RadTabStrip ribbonTabStrip = finder.FindRibbonTabStrip();
				if(ribbonTabStrip != null)
				{
					// A tab strip without a MultiPage leaves the stored multipage ID as it was.
					if(ribbonTabStrip.MultiPage != null)
					{
						this.SharedState["RibbonMultiPageViewID"].Value = ribbonTabStrip.MultiPage.ClientID;
					}

					if(ribbonTabStrip.SelectedIndex != -1)
					{
						// Remembers the selected tab so that restoring from minimized (the
						// MinimizeRibbon setter) can select it again. With no selection, the old
						// remembered index is kept.
						this.OriginallySelectedTabIndex = ribbonTabStrip.SelectedTab.Index;
					}
				}
			}

			// Save out
			base.SaveSharedState ();
		}

		/// <summary>
		/// Set the text
		/// </summary>
		protected virtual void SetText()
		{
			// Builds "DocumentName - ApplicationName", document first. For example, "Report" and
			// "Editor" give "Report - Editor". With only one name set, it appears alone with no
			// dash, and with neither set the text is empty.
			string text = string.Empty;

			// Add the document name if needed
			if(!string.IsNullOrEmpty(this.DocumentName)) text += this.DocumentName;

			// Add dash
			if(!string.IsNullOrEmpty(this.DocumentName) && !string.IsNullOrEmpty(this.ApplicationName)) text += " - ";

			if(!string.IsNullOrEmpty(this.ApplicationName)) text += this.ApplicationName;

			HtmlGenericControl cntText = this.FindControl("Text") as HtmlGenericControl;
			if(cntText != null)
			{
				// InnerText HTML-encodes the names, so markup in them shows as literal text.
				cntText.InnerText = text;
			}
		}

		/// <summary>
		/// Set minimize type state
		/// </summary>
		protected virtual void SetRibbonBarState()
		{
			// Nag the page
			if(this.Page != null)
			{
				// Find the required control
				RibbonControlFinder finder = new RibbonControlFinder(this.Page);
				RadTabStrip ribbonTabStrip = finder.FindRibbonTabStrip();
				if(ribbonTabStrip != null)
				{
					// Get Reference
					RadMultiPage multiPage = ribbonTabStrip.MultiPage;
					if(multiPage != null)
					{
						// Not minimized gives "ribbonBar". Minimized and open gives
						// "ribbonBarFloat", and minimized and closed gives "ribbonBarClosed".
						// Without a tab strip or MultiPage, nothing is changed.
						if(this.MinimizeRibbon)
						{
							if(this.RibbonOpen)
							{
								multiPage.CssClass = "ribbonBarFloat";
							}
							else
							{
								multiPage.CssClass = "ribbonBarClosed";
							}
						}
						else
						{
							multiPage.CssClass = "ribbonBar";
						}
					}
				}
			}
		}

		protected virtual void SetCustomizeButtonState()
		{
			HtmlGenericControl customize = this.FindControl("Customize") as HtmlGenericControl;
			// The customize button shows only when a customize menu is named. Its title attribute
			// carries CustomizeToolTip.
			customize.Visible = !string.IsNullOrEmpty(this.CustomizeMenuID);
			customize.Attributes.Add("title", this.CustomizeToolTip);
		}

		private void AddRuntimeControls()
		{
			// Appends each control from PlaceHolderControls after any controls the PlaceHolder
			// template created.
			HtmlGenericControl cntPlaceHolder = this.FindControl("PlaceHolder") as HtmlGenericControl;
			foreach(Control control in this.PlaceHolderControls)
			{
				cntPlaceHolder.Controls.Add(control);
			}
		}
		#endregion helper

        #region serialization
        protected override void SerializeContent(XmlWriter writer)
        {
            base.SerializeContent(writer);

            // Booleans are written with ToString as "True" or "False", which Convert.ToBoolean
            // reads back in Deserialize.
            writer.WriteAttributeString("ApplicationName", this.ApplicationName);
            writer.WriteAttributeString("DocumentName", this.DocumentName);
			writer.WriteAttributeString("MinimizeRibbon", this.MinimizeRibbon.ToString());
			writer.WriteAttributeString("RibbonOpen", this.RibbonOpen.ToString());
			writer.WriteAttributeString("OriginallySelectedTabIndex", this.OriginallySelectedTabIndex.ToString());

			// SelectedTabIndex is written only when the tab strip is found, and Deserialize
			// applies it only in that case too.
			RadTabStrip radStrip = ControlFinder.FindUniqueControl(this.Page, this.RibbonTabStripID) as RadTabStrip;
			if(radStrip != null)
			{
				writer.WriteAttributeString("SelectedTabIndex", radStrip.SelectedIndex.ToString());
			}
        }

        /// <summary>
        /// Only attributes that are present are applied. MinimizeRibbon comes before RibbonOpen, so
        /// RibbonOpen's rule sees the restored minimize state. SelectedTabIndex comes last, so it
        /// overrides any tab change the MinimizeRibbon setter made.
        /// </summary>
        public override void Deserialize(XmlElement element)
        {
			// Save my base members
			base.Deserialize(element);

			if(element.HasAttribute("ApplicationName"))
			{
				string value = element.Attributes["ApplicationName"].Value;
				this.ApplicationName = value;
			}

			if(element.HasAttribute("DocumentName"))
			{
				string value = element.Attributes["DocumentName"].Value;
				this.DocumentName = value;
			}

			if(element.HasAttribute("MinimizeRibbon"))
			{
				bool value = Convert.ToBoolean(element.Attributes["MinimizeRibbon"].Value);
				// When the value differs from the current one, this setter also changes RibbonOpen
				// and the tab selection.
				this.MinimizeRibbon = value;
			}

			if(element.HasAttribute("RibbonOpen"))
			{
				bool value = Convert.ToBoolean(element.Attributes["RibbonOpen"].Value);
				this.RibbonOpen = value;
			}

			if(element.HasAttribute("OriginallySelectedTabIndex"))
			{
				int value = Convert.ToInt32(element.Attributes["OriginallySelectedTabIndex"].Value);
				this.OriginallySelectedTabIndex = value;
			}

			if(element.HasAttribute("SelectedTabIndex"))
			{
				RadTabStrip radStrip = ControlFinder.FindUniqueControl(this.Page, this.RibbonTabStripID) as RadTabStrip;
				if(radStrip != null)
				{
					int value = Convert.ToInt32(element.Attributes["SelectedTabIndex"].Value);
					radStrip.SelectedIndex = value;
					if(radStrip.MultiPage != null)
					{
						// Keeps the MultiPage on the same index as the tab strip, so the page
						// shown matches the selected tab.
						radStrip.MultiPage.SelectedIndex = value;
					}
				}
			}
        }
        #endregion serialization

		#region IPostBackEventHandler Members

		/// <summary>
		/// The argument is ignored. Every postback to this control raises CustomizeClick.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			this.OnCustomizeClick(EventArgs.Empty);
		}

		#endregion
		
	}
	#endregion ApplicationBar

    #region RibbonButton
    /// <summary>
    /// Parent class of all RibbonButtons
    /// </summary>
    [DefaultEvent("Click")]
    public class RibbonButton : RibbonControl, IPostBackEventHandler
	{
		#region event
		/// <summary>
		/// The handler is stored in the control's Events list under ClickEvent, not in a delegate
		/// field.
		/// </summary>
		protected virtual void OnClick(EventArgs e)
		{
			EventHandler handler = (EventHandler)Events[ClickEvent];
			if ( handler != null ) handler(this, e);
		}
		public event EventHandler Click
		{
			add { Events.AddHandler(ClickEvent, value); }
			remove { Events.RemoveHandler(ClickEvent, value); }
		}
		/// <summary>
		/// One static key is shared by all buttons. Only the object's identity matters for the
		/// Events lookup.
		/// </summary>
		public static readonly object ClickEvent = new object();
		#endregion

		#region fields
		private string _script = string.Empty;
		private bool _autoPostBack = false;
		#endregion fields

		#region  overrides
		protected override HtmlTextWriterTag TagKey
		{
            get { return HtmlTextWriterTag.Div; }
        }
		#endregion

		#region ctor
		/// <summary>
		/// The constructor is protected, so only subclasses create buttons. It registers the shared
		/// state items that Enabled, Checked and the image properties read.
		/// </summary>
		protected RibbonButton()
		{
			this.SharedState.Add(new SharedStateItem("Enabled", typeof(bool), true));
			this.SharedState.Add(new SharedStateItem("Checked", typeof(bool), false));
			this.SharedState.Add(new SharedStateItem("EnabledImageUrl", typeof(String), string.Empty));
			this.SharedState.Add(new SharedStateItem("DisabledImageUrl", typeof(String), string.Empty));
		}
		#endregion  ctor

		#region properties
		/// <summary>
		/// Specifies whether the button is enabled or disabled.
		/// </summary>
		[DefaultValue(true)]
		[Description("Specifies whether the button is enabled or disabled.")]
		public override bool Enabled
		{
			get 
			{
				// This overrides WebControl.Enabled, so the value lives in SharedState where the
				// client script can read it.
				return Convert.ToBoolean(this.SharedState["Enabled"].Value);
			}
			set 
			{
				// Save out
				this.SharedState["Enabled"].Value = value;
			}
		}

		/// <summary>
		/// Specifies whether the button is in a checked state or not.
		/// </summary>
		[Description("Specifies whether the button is in a checked state or not.")]
		[DefaultValue(false)]
		public virtual bool Checked
		{
			get
			{
				return Convert.ToBoolean(this.SharedState["Checked"].Value);
			}
			set
			{
				this.SharedState["Checked"].Value = value;
			}
		}

		/// <summary>
		/// Specifies the image to display when enabled.
		/// </summary>
		[Description("Specifies the image to display when enabled.")]
		[Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public string EnabledImageUrl
		{
			get
			{
				string result = Convert.ToString(this.SharedState["EnabledImageUrl"].Value);
				if(string.IsNullOrEmpty(result))
				{
					// An empty stored value is replaced by the app-relative default image and
					// written back, so the getter never returns an empty string.
					this.SharedState["EnabledImageUrl"].Value = "~/Office2007Client/Images/Empty.gif";
					result = "~/Office2007Client/Images/Empty.gif";
				}
				return result;
			}
			set 
			{
				if(string.IsNullOrEmpty(value)) value = "~/Office2007Client/Images/Empty.gif";
				// Values assigned here are resolved to client URLs at once. The getter's default
				// stays "~"-relative until SetImage resolves it.
				value = ResolveClientUrl(value);
				this.SharedState["EnabledImageUrl"].Value = value;
			}
		}

		/// <summary>
		/// Specifies the image to display when disabled.
		/// </summary>
		[Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[Description("Specifies the image to display when disabled.")]
		public string DisabledImageUrl
		{
			get
			{
				string result = Convert.ToString(this.SharedState["DisabledImageUrl"].Value);
				if(string.IsNullOrEmpty(result))
				{
					this.SharedState["DisabledImageUrl"].Value = "~/Office2007Client/Images/Empty.gif";
					result = "~/Office2007Client/Images/Empty.gif";
				}
				return result;
			}
			set 
			{
				if(string.IsNullOrEmpty(value)) value = "~/Office2007Client/Images/Empty.gif";
				value = ResolveClientUrl(value);
				this.SharedState["DisabledImageUrl"].Value = value;
			}
		}

		/// <summary>
		/// Specifies the client code to execute when the button is clicked.
		/// </summary>
		[DefaultValue("")]
		[Description("Specifies the client code to execute when the button is clicked.")]
		public virtual string OnClientClick
		{
			get { return _script; }
			set { _script = value; }
		}

		/// <summary>
		/// Specifies whether clicking the button causes a post back.
		/// </summary>
		[Description("Specifies whether clicking the button causes a post back.")]
		[DefaultValue(false)]
		public virtual bool AutoPostBack
		{
			get { return _autoPostBack; }
			set { _autoPostBack = value; }
		}
		#endregion properties

		#region Method		
		/// <summary>
		/// Order: SetCheckedState (a hook for subclasses), then the image source, then the onclick
		/// script at run time only.
		/// </summary>
		public override void FinalizeRender()
		{
			base.FinalizeRender ();

			// Setup
			this.SetCheckedState();
			this.SetImage();

			// Runtime only
			if(!this.DesignMode) this.RenderClientPostBack();
		}
		
		public override void RenderBeginTag(HtmlTextWriter writer)
		{
			bool before = this.Enabled;
			// Base tag rendering sees Enabled as true. The real value is put back in finally, even
			// if rendering throws, and the onclick script checks getEnabled on the client instead.
			this.Enabled = true;

			try
			{
				base.RenderBeginTag (writer);
			}
			finally
			{
				this.Enabled = before;
			}
		}

		protected virtual void RenderClientPostBack()
		{
			string postBackResults = string.Empty;
			string script = string.Empty;

			if(this.AutoPostBack)
			{
				PostBackOptions options = new PostBackOptions(this);
				options.AutoPostBack = true;
				// RaisePostBackEvent is virtual, so a subclass gets this button's ID as
				// eventArgument. The base version ignores it.
				options.Argument = this.ID;
				postBackResults = this.Page.ClientScript.GetPostBackEventReference(options);
			}

			if(!string.IsNullOrEmpty(this.OnClientClick))
			{
				script = this.OnClientClick;
				// The postback reference follows, so the script must end its statement.
				if(!script.TrimEnd().EndsWith(";")) script += ";";
			}

			// The click script runs only while the client object reports itself enabled. With
			// OnClientClick "a()" and AutoPostBack on, the result is "if (<member>.getEnabled())
			// {a();<postback>}".
			if(!string.IsNullOrEmpty(script) || !string.IsNullOrEmpty(postBackResults))
			{
				// Figure out the client script
				string result = "if (" + this.ClientMemberName + ".getEnabled()) {" + script + postBackResults + "}";

				// Post-back
				this.Attributes.Add("onclick", result);
			}
		}
		#endregion Methods
	
		#region internal
		/// <summary>
		/// Empty by default. Subclasses override it to show their checked state.
		/// </summary>
		protected virtual void SetCheckedState()
		{
			// Its up to child classes to do this
		}

		protected virtual void SetImage()
		{
			// Does nothing when there is no HtmlImage child with ID "Image". Otherwise it picks
			// the enabled or disabled URL from Enabled.
			HtmlImage image = this.FindControl("Image") as HtmlImage;
			if(image != null)
			{
				// Determine image
				if(this.Enabled)
				{
					image.Src = this.ResolveClientUrl(this.EnabledImageUrl);
				}
				else
				{
					image.Src = this.ResolveClientUrl(this.DisabledImageUrl);
				}
			}
		}
		#endregion internal

		#region serialization
		protected override void SerializeContent(XmlWriter writer)
		{
			base.SerializeContent(writer);

			writer.WriteAttributeString("Checked", this.Checked.ToString());
			// The getters put in the default image when a URL is empty, so the written URLs are
			// never empty.
			writer.WriteAttributeString("EnabledImageUrl", this.EnabledImageUrl);
			writer.WriteAttributeString("DisabledImageUrl", this.DisabledImageUrl);
		}
		
		/// <summary>
		/// The URLs go through their setters, so an empty value gets the default image and any
		/// other value is resolved with ResolveClientUrl.
		/// </summary>
		public override void Deserialize(XmlElement element)
		{
			// Save my base members
			base.Deserialize(element);

			if(element.HasAttribute("Checked"))
			{
				string value = element.Attributes["Checked"].Value;
				this.Checked = Convert.ToBoolean(value);
			}

			if(element.HasAttribute("EnabledImageUrl"))
			{
				string value = element.Attributes["EnabledImageUrl"].Value;
				this.EnabledImageUrl = value;
			}

			if(element.HasAttribute("DisabledImageUrl"))
			{
				string value = element.Attributes["DisabledImageUrl"].Value;
				this.DisabledImageUrl = value;
			}
		}
		#endregion serialization

		#region IPostBackEventHandler Members

		/// <summary>
		/// Virtual, so subclasses can use eventArgument. The base version raises Click.
		/// </summary>
		public virtual void RaisePostBackEvent(string eventArgument)
		{
			this.OnClick(EventArgs.Empty);
		}

		#endregion
	}
	#endregion RibbonButton

	#region TextRibbonButton
	/// <summary>
	/// Adds Text and DropDownMenuID. FinalizeRender calls three empty hooks, SetWidth, SetText and
	/// SetDropDownMenu, for subclasses to fill in.
	/// </summary>
	public class TextRibbonButton : RibbonButton
	{
		#region fields
		/// <summary>
		/// Holds the server ID. The "DropDownMenuID" shared state item holds the client ID that
		/// SaveSharedState works out.
		/// </summary>
		private string _dropDownMenuID = string.Empty;
		#endregion fields

		#region ctor
		protected TextRibbonButton() : base()
		{
			this.SharedState.Add(new SharedStateItem("Text", typeof(string), string.Empty));
			this.SharedState.Add(new SharedStateItem("DropDownMenuID", typeof(string), string.Empty));
		}
		#endregion  ctor

		#region properties
		/// <summary>
		/// Specifies the text to display in the button.
		/// </summary>
		[Description("Specifies the text to display in the button.")]
		[DefaultValue("")]
		public virtual string Text
		{
			get
			{
				string result = Convert.ToString(this.SharedState["Text"].Value);
				if(result == null) result = string.Empty;
				return result;
			}
			set 
			{
				this.SharedState["Text"].Value = value;
			}
		}
		#endregion properties

		#region properties
		/// <summary>
		/// Specifies the ID of the drop down menu associated with the button.
		/// </summary>
		[Description("Specifies the ID of the drop down menu associated with the button.")]
		[DefaultValue(null)]
		public virtual string DropDownMenuID
		{
			get 
			{
				return _dropDownMenuID;
			}
			set 
			{
				_dropDownMenuID = value;
			}
		}
		#endregion properties

		#region Methods
		public override void FinalizeRender()
		{
			base.FinalizeRender ();

			// Setup
			this.SetWidth();
			this.SetText();
			this.SetDropDownMenu();
		}

		public virtual void AutoSizeWidth()
		{
			// With no arguments, this measures without wrapping, using 8pt Arial, padding 4 and a
			// minimum width of 45.
			this.AutoSizeWidth(false);
		}

		public virtual void AutoSizeWidth(bool allowWrap)
		{
			// Get common font
			Font font = new Font("Arial", 8);
				
			// Autosize
			this.AutoSizeWidth(font, 4, 45, allowWrap);
			// The font is created here, so it is disposed here once measuring is done.
			font.Dispose();
		}

		/// <summary>
		/// Width is the larger of the measured text width plus padding on both sides, or minWidth.
		/// For example, text measured at 50 with no drop-down gives max(50+8, 45) = 58. With a
		/// drop-down, padding becomes 9, giving 68. Text measured at 20 gives 45.
		/// </summary>
		public virtual void AutoSizeWidth(Font font, int padding, int minWidth, bool allowWrap)
		{
			// Define
			Size measured = Size.Empty;

			if(allowWrap)
			{
				// Measure
				measured = this.MeasureWrappedString(this.Text, font);
			}
			else
			{
				// Measure
				measured = this.MeasureString(this.Text, font);
			}

			// Account for drighpdown
			if(!string.IsNullOrEmpty(this.DropDownMenuID))
			{
				// A drop-down adds 5 to the padding on each side, 10 pixels in all.
				padding += 5;
			}

			// Measured width in pixels
			int width = Math.Max(measured.Width + padding * 2, minWidth);

			// Save out
			this.Width = width;
		}


		protected override void SaveSharedState()
		{
			// Get control IDs
			string clientID = this.GetClientID(this.Page, this.DropDownMenuID);
			// Stores the rendered client ID of the drop-down menu before base.SaveSharedState
			// writes the state out.
			this.SharedState["DropDownMenuID"].Value = clientID;

			// Save out
			base.SaveSharedState ();
		}

		/// <summary>
		/// Empty by default. Subclasses set their own width here, for example by calling
		/// AutoSizeWidth.
		/// </summary>
		protected virtual void SetWidth()
		{
			// Allow child to set the width.
		}

		protected virtual void SetText()
		{
			// Use Text to set display etc.
		}

		protected virtual void SetDropDownMenu()
		{
			// Set the drop down button
		}
		#endregion

		#region serialization
		protected override void SerializeContent(XmlWriter writer)
		{
			base.SerializeContent(writer);

			writer.WriteAttributeString("Text", this.Text);
			// Writes the server-side DropDownMenuID, not the client ID kept in SharedState.
			writer.WriteAttributeString("DropDownMenuID", this.DropDownMenuID);
		}
		
		public override void Deserialize(XmlElement element)
		{
			// Save my base members
			base.Deserialize(element);

			// Only attributes that are present are applied, so a missing Text attribute leaves the
			// current text as it is.
			if(element.HasAttribute("Text"))
			{
				string value = element.Attributes["Text"].Value;
				this.Text = value;
			}

			if(element.HasAttribute("DropDownMenuID"))
			{
				string value = element.Attributes["DropDownMenuID"].Value;
				this.DropDownMenuID = value;	
			}
		}
		#endregion serialization
	}
	#endregion TextRibbonButton
}
