/*
 * Tests how ribbon controls are looked up in a control tree, and what the resizing manager and the
 * application bar save in their shared state. BuildRibbon assembles a bar, a menu, a tab strip and
 * a multipage that are linked by IDs. The finder tests use a plain Page that is never rendered.
 * The state tests render through TestPage.Render, and State then reads the JSON that a control
 * wrote into its hidden "<id>_SharedState" input.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using Telerik.WebControls;
using ValdaRex.Web.UI.Office2007;
using Xunit;

namespace ValdaRex.Web.UI.Tests
{
    public class FinderTests
    {
        /// <summary>
        /// A ribbon: an application bar with its menu and tab strip, and a multipage whose first view
        /// holds the given controls; the second view stays empty.
        /// </summary>
        private static void BuildRibbon(Control root, params Control[] homeControls)
        {
            // The bar names its menu and tab strip only by ID. FindApplicationMenu and
            // FindRibbonTabStrip resolve them through these IDs, so a wrong or empty ID makes them
            // return null.
            ApplicationBar bar = new ApplicationBar { ID = "Bar", ApplicationMenuID = "AppMenu", RibbonTabStripID = "Tabs" };
            // Save sits inside the bar's placeholder template. This is why
            // FindQuickAccessRibbonButton finds it, while the page-level "Elsewhere" button is not
            // found.
            bar.PlaceHolder = new Template(new QuickAccessRibbonButton { ID = "Save" });
            root.Controls.Add(bar);
            root.Controls.Add(new RadMenu { ID = "AppMenu" });
            // MultiPageID ties the tab strip to "Pages". The resizing manager reports that ID as
            // RibbonMultiPageViewID.
            root.Controls.Add(new RadTabStrip { ID = "Tabs", MultiPageID = "Pages" });

            RadMultiPage pages = new RadMultiPage { ID = "Pages" };
            RadPageView home = new RadPageView { ID = "Home" };
            foreach (Control control in homeControls)
            {
                home.Controls.Add(control);
            }

            pages.Controls.Add(home);
            // The second view is left empty, so only the Home view contributes groups to the
            // manager's ControlSet.
            pages.Controls.Add(new RadPageView { ID = "Insert" });
            root.Controls.Add(pages);
        }

        [Fact]
        public void FindsTheRibbonControlsByTheirIDs()
        {
            Page page = new Page();
            RibbonGroup group = new RibbonGroup { ID = "Clipboard" };
            // The two buttons are placed inside the group's template, so the finder has to search
            // below the group to reach them.
            group.PlaceHolder = new Template(new LargeRibbonButton { ID = "Paste" }, new SmallRibbonButton { ID = "Cut" });
            BuildRibbon(page, group);
            page.Controls.Add(new QuickAccessRibbonButton { ID = "Elsewhere" });

            RibbonControlFinder finder = new RibbonControlFinder(page);
            ApplicationBar bar = finder.FindApplicationBar();
            Assert.Equal("Bar", bar.ID);
            Assert.Equal("AppMenu", finder.FindApplicationMenu().ID);
            Assert.Equal("Tabs", finder.FindRibbonTabStrip().ID);
            Assert.Same(group, finder.FindRibbonGroup("Clipboard"));
            Assert.Equal("Paste", finder.FindLargeRibbonButton("Paste").ID);
            Assert.Equal("Cut", finder.FindSmallRibbonButton("Cut").ID);
            Assert.Equal("Save", finder.FindQuickAccessRibbonButton("Save").ID);
            // The typed finder and the untyped FindUniqueControl return the same instance for the
            // same ID.
            Assert.Same(finder.FindSmallRibbonButton("Cut"), ControlFinder.FindUniqueControl(page, "Cut"));

            // Lookups are typed: Cut is a small button, so a large-button lookup gives null rather
            // than a wrong control or an exception. Likewise, Paste is not a group.
            Assert.Null(finder.FindLargeRibbonButton("Cut"));
            Assert.Null(finder.FindSmallRibbonButton("Missing"));
            Assert.Null(finder.FindRibbonGroup("Paste"));
            // "Elsewhere" has the right type but sits outside the bar's placeholder, and it is not
            // found.
            Assert.Null(finder.FindQuickAccessRibbonButton("Elsewhere"));
            // A null root and an empty ID both yield null rather than throwing.
            Assert.Null(ControlFinder.FindUniqueControl(null, "Cut"));
            Assert.Null(ControlFinder.FindUniqueControl(page, string.Empty));

            // The menu is resolved again on each call. Once the bar names the tab strip as its
            // menu, the control found by that ID is no menu, so the result is null.
            bar.ApplicationMenuID = "Tabs";
            Assert.Null(finder.FindApplicationMenu());
        }

        [Fact]
        public void FinderWithoutAnApplicationBarFindsNoMenuOrTabStrip()
        {
            Page page = new Page();
            // A tab strip with no bar naming it is not found, because the finder reaches the tab
            // strip through the bar.
            page.Controls.Add(new RadTabStrip { ID = "Tabs" });

            RibbonControlFinder finder = new RibbonControlFinder(page);
            Assert.Null(finder.FindApplicationBar());
            Assert.Null(finder.FindRibbonTabStrip());
            Assert.Null(finder.FindApplicationMenu());
            // The constructor rejects a null root at once instead of failing on a later lookup.
            Assert.Throws<ArgumentNullException>(() => new RibbonControlFinder(null));
        }

        private static Dictionary<string, object> State(string html, string id)
        {
            // The regex takes the value attribute of the input whose id is "<id>_SharedState". The
            // value is HTML-encoded JSON, so it is decoded before deserializing.
            string field = Regex.Match(html, "id=\"" + id + "_SharedState\"[^>]* value=\"([^\"]*)\"").Groups[1].Value;
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(HttpUtility.HtmlDecode(field));
        }

        [Fact]
        public void ResizingManagerListsTheGroupsOfEachViewInCollapseOrder()
        {
            string html = TestPage.Render(page =>
            {
                BuildRibbon(
                    page,
                    new RibbonGroup { ID = "G1", CollapseSequence = 1, ExpandedWidth = 60, CollapsedWidth = 20 },
                    new RibbonGroup { ID = "G2", ExpandedWidth = 80, CollapsedWidth = 30 },
                    new RibbonGroup { ID = "G3", ExpandedWidth = 100, CollapsedWidth = 40 });
                // The manager is added after the ribbon it describes.
                page.Controls.Add(new RibbonResizingManager { ID = "Manager" });
            });

            Dictionary<string, object> state = State(html, "Manager");
            // The groups are listed G3, G2, G1, although only G1 sets a CollapseSequence, and
            // client names follow the "_" plus lowercased-first-letter pattern. The third number
            // of consecutive entries drops by each group's expanded minus collapsed width: 252 -
            // 192 = 60 = 100 - 40, and 192 - 142 = 50 = 80 - 30.
            Assert.Equal("[3,\"_g3\",100,40,252,\"_g2\",80,30,192,\"_g1\",60,20,142,0]", state["ControlSet"]);
            Assert.Equal("Bar", state["ApplicationBarID"]);
            Assert.Equal("AppMenu", state["ApplicationMenuID"]);
            Assert.Equal("Tabs", state["RibbonTabStripID"]);
            Assert.Equal("Pages", state["RibbonMultiPageViewID"]);
        }

        [Fact]
        public void BarAndResizingManagerSaveWithoutTheControlsTheyName()
        {
            // No application bar at all.
            Dictionary<string, object> state = State(TestPage.Render(page => page.Controls.Add(new RibbonResizingManager { ID = "Manager" })), "Manager");
            // Without a bar, IDs are saved as empty strings rather than left out, and ControlSet
            // is an empty JSON array.
            Assert.Equal(string.Empty, state["ApplicationBarID"]);
            Assert.Equal("[]", state["ControlSet"]);

            // A bar that names no menu and no tab strip.
            state = State(TestPage.Render(page =>
            {
                page.Controls.Add(new ApplicationBar { ID = "Bar" });
                page.Controls.Add(new RibbonResizingManager { ID = "Manager" });
            }), "Manager");
            Assert.Equal("Bar", state["ApplicationBarID"]);
            Assert.Equal(string.Empty, state["ApplicationMenuID"]);
            Assert.Equal(string.Empty, state["RibbonTabStripID"]);

            // A tab strip with no multipage.
            string html = TestPage.Render(page =>
            {
                page.Controls.Add(new ApplicationBar { ID = "Bar", RibbonTabStripID = "Tabs" });
                page.Controls.Add(new RadTabStrip { ID = "Tabs" });
                page.Controls.Add(new RibbonResizingManager { ID = "Manager" });
            });
            Assert.Equal("Tabs", State(html, "Manager")["RibbonTabStripID"]);
            Assert.Equal(string.Empty, State(html, "Manager")["RibbonMultiPageViewID"]);
            // The bar's own hidden field also carries RibbonMultiPageViewID, and it is empty here
            // too.
            Assert.Equal(string.Empty, State(html, "Bar")["RibbonMultiPageViewID"]);
        }
    }
}
