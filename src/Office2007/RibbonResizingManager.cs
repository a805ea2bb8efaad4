using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Telerik.WebControls;
using ValdaRex.Web.UI.Office2007;
using System.Collections.Generic;

namespace ValdaRex.Web.UI.Office2007
{
    /// <summary>
    /// Renders an invisible div tag that contains a JSON data structure used by the <c>RibbonResizingManager</c> 
    /// control when resizing the Ribbon user interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The JSON data structure for each Ribbon tab looks like this:
    /// </para>
    /// <para>
    /// count,"groupID1",nExp1,nCollapsed1,gTotalWidthWhenGroup1Collapses,
    /// "groupID2",nExp2,nCollapsed2,gTotalWidthWhenGroup2Collapses, ...
    /// </para>
    /// 
    /// <para>
    /// where <c>count</c> is the number of groups in the JSON array, followed by elements that are groups of four elements for each group,
    /// <c>"groupID"</c> is the ClientMemberName of the RibbonGroup control (ie <c>"gHomeClipboard"</c>), <c>nExp</c> is the number of pixels the
    /// RibbonGroup control requires to be fully expanded, <c>nCollapsed</c> is the number of pixels the RibbonGroup requires to be collapsed,
    /// and <c>gTotalWidthWhenGroupXCollapses</c> is the total number of pixels required to be viewable
    /// when the <c>X</c>th group is the last one collapsed.
    /// </para>
    /// <para>
    /// The ControlSet JSON data structure is returned by the <see cref="RibbonResizingManager"/> control
    /// as part of its shared state; this data is used to add Ribbon groups to a collection
    /// of controls that can be managed when viewers resize their browsers and the Ribbon user interface 
    /// does not have room for all of the groups at full width.
    /// </para>
    /// </remarks>
	[ToolboxData("<{0}:RibbonResizingManager runat=\"server\"></{0}:RibbonResizingManager>")]
    [System.ComponentModel.Designer(typeof(Design.RibbonResizingManagerDesigner))]
	public class RibbonResizingManager : RibbonControl
	{
        /// <summary>
        /// Not read by the members shown here; the tab strip id lives in the shared state under
        /// "RibbonTabStripID".
        /// </summary>
        private string _ribbonTabStripID = String.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonResizingManager"/> class.
        /// </summary>
        public RibbonResizingManager()
        {
            // Every key read or written elsewhere must be registered here first, each with its
            // type and the default used when nothing has been saved.
            SharedState.Add(new SharedStateItem("ApplicationBarID", typeof(string), String.Empty));
            SharedState.Add(new SharedStateItem("ApplicationMenuID", typeof(string), String.Empty));
            SharedState.Add(new SharedStateItem("RibbonTabStripID", typeof(string), String.Empty));
            SharedState.Add(new SharedStateItem("RibbonMultiPageViewID", typeof(string), String.Empty));
            SharedState.Add(new SharedStateItem("MinimumRibbonWidth", typeof(int), 0));
            SharedState.Add(new SharedStateItem("RibbonHidden", typeof(bool), false));
            SharedState.Add(new SharedStateItem("ControlSet", typeof(string), String.Empty));
        }

        #region Properties

        /// <summary>
        /// Gets or sets the minimum width of the Ribbon before the Ribbon control is hidden.
        /// </summary>
        /// <value>Minimum Ribbon width, in pixels, before hiding Ribbon.</value>
        [Description("Specifies the minimum width (in pixels) of the Ribbon before it is hidden."), 
         DefaultValue(0), Category("Behavior")]
        public virtual int MinimumRibbonWidth
        {
            get 
            {
                // Convert.ToInt32 also accepts the value when it comes back from state as a string
                // or another numeric type.
                return Convert.ToInt32(this.SharedState["MinimumRibbonWidth"].Value);
            }
            set 
            {
                this.SharedState["MinimumRibbonWidth"].Value = value;
            }
        }


        /// <summary>
        /// Gets the HTML tag to render for this control.
        /// </summary>
        /// <value>
        ///     One of the <see cref="System.Web.UI.HtmlTextWriterTag"/> enumeration values.
        /// </value>
        protected override System.Web.UI.HtmlTextWriterTag TagKey
        {
            get
            {
                return System.Web.UI.HtmlTextWriterTag.Div;
            }
        }


        /// <summary>
        /// Gets a value indicating whether to hide the Ribbon.
        /// </summary>
        /// <value>
        /// True, if the Ribbon should be hidden; otherwise, False.
        /// </value>
        protected virtual bool RibbonHidden
        {
            get
            {
                // Only readable here; the value is set in the shared state and never assigned by
                // this class.
                return Convert.ToBoolean(this.SharedState["RibbonHidden"].Value);
            }
        } 
        #endregion

        /// <summary>
        /// Saves the control's client state, including the control instance and IDs for
        /// resizing functionality (required when they postback across movement among tabs).
        /// </summary>
        protected override void SaveSharedState()
        {
            // Without a page there is nothing to search, so the state keeps its previous values
            // and only the base save runs.
            if (this.Page != null)
            {
                RibbonControlFinder finder = new RibbonControlFinder(this.Page);

                var appBar = finder.FindApplicationBar();
                var appMenu = finder.FindApplicationMenu(); 
                var ribbonTabStrip = finder.FindRibbonTabStrip(); 

                // The finder returns server ids, which are turned into client ids for use by
                // client script. A control that is not found leaves its stored id as it was.
                string clientId = String.Empty;
                if (appBar != null)
                {
                    clientId = GetClientID(Page, appBar.ID);
                    this.SharedState["ApplicationBarID"].Value = clientId;
                }

                if (appMenu != null)
                {
                    clientId = GetClientID(Page, appMenu.ID);
                    this.SharedState["ApplicationMenuID"].Value = clientId;
                }

                if (ribbonTabStrip != null)
                {
                    clientId = GetClientID(Page, ribbonTabStrip.ID);
                    this.SharedState["RibbonTabStripID"].Value = clientId;
                }

                RadMultiPage ribbonMultiPageView = ribbonTabStrip != null ? ribbonTabStrip.MultiPage : null; 
                // The multipage supplies its own ClientID, so no lookup through the page is
                // needed.
                if (ribbonMultiPageView != null)
                {
                    this.SharedState["RibbonMultiPageViewID"].Value = ribbonMultiPageView.ClientID; 
                }

                // add client-side JSON code that identifies material required to resize the Ribbon 
                // when a screen resize occurs
                // the data is stored in the shared state of the control and rendered as client-side JSON data
                // structures when rendering the control

                string controlSet = String.Empty;
                if (ribbonTabStrip != null && ribbonTabStrip.MultiPage != null)
                {
                    foreach (RadPageView pageView in ribbonTabStrip.MultiPage.PageViews)
                    {
                        List<RibbonGroup> ribbonGroups = new List<RibbonGroup>();

                        // Each tab begins with a "{0}" placeholder that the String.Format below
                        // replaces with the tab's group count. Earlier tabs have already been
                        // formatted, so only this tab's placeholder remains.
                        controlSet += (controlSet == String.Empty ? String.Empty : ",") + "{0}";

                        // Only direct children of the page view are included; a RibbonGroup nested
                        // inside another control is not.
                        foreach (Control control in pageView.Controls)
                        {
                            RibbonGroup group = control as RibbonGroup;
                            if (group != null)
                            {
                                ribbonGroups.Add(group);
                            }
                        }

                        // sort the array based on:
                        // 1 - the CollapseSequence property of the RibbonGroup object
                        // 2 - then based on the order in which the control appears on the page 
                        //     (ie: the LAST object in the sequence of ties based on the sequence property collapses FIRST)
                        ribbonGroups.Sort(delegate(RibbonGroup group1, RibbonGroup group2)
                             {
                                // Groups with a lower CollapseSequence sort first and therefore
                                // collapse first.
                                int compareResult = group1.CollapseSequence.CompareTo(group2.CollapseSequence);
                                if (compareResult == 0)
                                {
                                    // if controls have same seuqence, use order in which these controls appear in parent
                                    int group1Index = group1.Parent.Controls.IndexOf(group1);
                                    int group2Index = group2.Parent.Controls.IndexOf(group2);

                                    // The operands are reversed so that, on a tie, the group
                                    // placed later in its parent sorts earlier and collapses
                                    // first.
                                    compareResult = group2Index.CompareTo(group1Index); 
                                }
                                 return compareResult;
                             }
                        );

                        // Groups are written in collapse order, so the client can collapse them
                        // from the front of the list as space runs out.
                        for (int iCount = 0; iCount < ribbonGroups.Count; iCount++)
                        {
                            RibbonGroup currentGroup = ribbonGroups[iCount];

                            // calculate total group width when THIS group collapses including all previous groups collapsed
                            int totalWidthWhenGroupCollapses = 0;
                            // Groups before this one are counted at collapsed width, while this
                            // group and all groups after it are counted at expanded width. For
                            // example, with expanded widths 100, 80, 60 and collapsed widths 40,
                            // 30, 20, the second group gives 40 + 80 + 60 = 180.
                            for (int iSubCount = 0; iSubCount < ribbonGroups.Count; iSubCount++)
                            {
                                RibbonGroup subGroup = ribbonGroups[iSubCount];
                                // The group being measured falls into the else branch, so its own
                                // width is counted as expanded.
                                if (iSubCount < iCount)
                                {
                                    // existing group MUST collapse, so use collapsed width
                                    totalWidthWhenGroupCollapses += subGroup.CollapsedWidth;
                                }
                                else
                                {
                                    // existing control has not yet collapsed
                                    totalWidthWhenGroupCollapses += subGroup.ExpandedWidth;
                                }
                            }

                            // add on width required by groups, including padding and margins for groups
                            totalWidthWhenGroupCollapses += 3 + 3 * (ribbonGroups.Count - 1) + 3;

                            // The name is enclosed in quotes so that it forms a JSON string, and
                            // the three widths follow as bare numbers, giving four values per
                            // group after the count. For three groups the padding term adds 3 + 3
                            // * 2 + 3 = 12, so the total in the example becomes 192.
                            controlSet += "," + 
                                "\"" + currentGroup.ClientMemberName + "\"," + 
                                currentGroup.ExpandedWidth.ToString() + "," + 
                                currentGroup.CollapsedWidth.ToString() + "," +
                                totalWidthWhenGroupCollapses.ToString();
                        }

                        // insert the group count in front of the four elements written for each RibbonGroup
                        controlSet = String.Format(controlSet, ribbonGroups.Count.ToString());
                    }
                }

                // enclose the data of all ribbon tabs in one array
                controlSet = "[" + controlSet + "]";

                // This becomes a JSON array holding, for each tab, its group count followed by
                // four values per group. A tab without groups adds only a 0, and having no
                // multipage gives "[]".
                this.SharedState["ControlSet"].Value = controlSet;
            }

            // Called last so that the values assigned above are the ones the base class saves.
            base.SaveSharedState();
        }
	}
}
