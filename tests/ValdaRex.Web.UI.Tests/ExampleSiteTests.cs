/*
 * Checks the example site's Default.aspx end to end. Each test requests the page through SiteHost,
 * reads its form fields, and decodes or edits a control's shared state, which is a JSON object in
 * that control's hidden field. PostBack then sends the edited fields back the way the page's
 * script would.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using Xunit;

namespace ValdaRex.Web.UI.Tests
{
    /// <summary>
    /// The example site's page, requested and posted back as a browser would.
    /// </summary>
    public class ExampleSiteTests
    {
        /// <summary>
        /// One serializer is used both to decode the state fields and to encode changed state.
        /// </summary>
        private static readonly JavaScriptSerializer Json = new JavaScriptSerializer();

        /// <summary>
        /// The key is the control's UniqueID plus "$SharedState". For example,
        /// "ClipboardGroup$PasteButton" reads the field "ClipboardGroup$PasteButton$SharedState". A
        /// missing field throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<string, object> State(Dictionary<string, string> fields, string control)
        {
            return Json.Deserialize<Dictionary<string, object>>(fields[control + "$SharedState"]);
        }

        /// <summary>
        /// Posts the page back with one value of a control's shared state changed, as its script
        /// would, and with the given event target.
        /// </summary>
        private static string PostBack(string html, string eventTarget, string control = null, string key = null, object value = null)
        {
            // Starts from every field of the page just rendered, so all other state is posted back
            // unchanged.
            Dictionary<string, string> fields = SiteHost.Fields(html);
            if (control != null)
            {
                Dictionary<string, object> state = State(fields, control);
                // Replaces the value of the key, or adds the key if the state doesn't hold it yet.
                state[key] = value;
                fields[control + "$SharedState"] = Json.Serialize(state);
            }

            // An empty target posts back without raising any control's event. A control's UniqueID
            // raises that control's postback event.
            fields["__EVENTTARGET"] = eventTarget;
            return SiteHost.Instance.Request("Default.aspx", fields);
        }

        private static string MultiPageClass(string html)
        {
            // Returns an empty string when the div isn't found, because a failed match has empty
            // groups.
            return Regex.Match(html, "<div id=\"RibbonPages\" class=\"([^\"]*)\"").Groups[1].Value;
        }

        [Fact]
        public void PageRendersTheRibbon()
        {
            string html = SiteHost.Instance.Request("Default.aspx", null);

            Assert.Contains("<div id=\"ApplicationBar_Text\" class=\"applicationBarText\">Document1 - Ribbon Example</div>", html);
            // The quick access buttons must sit inside the placeholder in order, Save before Undo,
            // followed by the end marker and the Customize element. (.|\n)* lets the match span
            // lines.
            Assert.Matches("id=\"ApplicationBar_PlaceHolder\"[^>]*>\\s*<div id=\"ApplicationBar_SaveButton\"(.|\\n)*id=\"ApplicationBar_UndoButton\"(.|\\n)*</div><div class=\"quickAccessEnd\"></div><div id=\"ApplicationBar_Customize\"", html);
            Assert.Contains("<td id=\"ClipboardGroup_PlaceHolder\"", html);
            Assert.Contains("<img src=\"Office2007Client/Images/Empty.gif\" id=\"ClipboardGroup_PasteButton_Image\"", html);
            Assert.Contains(">Format Painter</span>", html);
            Assert.Contains("<div id=\"FontGroup_FontSeparator\" class=\"ribbonSeparator\">", html);
            foreach (string script in new[] { "_applicationBar = new ApplicationBar(\"ApplicationBar\")", "_saveButton = new QuickAccessRibbonButton(\"ApplicationBar_SaveButton\")",
                "_clipboardGroup = new RibbonGroup(\"ClipboardGroup\")", "_pasteButton = new LargeRibbonButton(\"ClipboardGroup_PasteButton\")",
                "_cutButton = new SmallRibbonButton(\"ClipboardGroup_ClipboardLayout_CutButton\")", "_fontSeparator = new RibbonSeparator(\"FontGroup_FontSeparator\")",
                "_resizingManager = new RibbonResizingManager(\"ResizingManager\")" })
            {
                Assert.Contains(script, html);
            }

            Dictionary<string, string> fields = SiteHost.Fields(html);
            Assert.Equal("Document1", State(fields, "ApplicationBar")["DocumentName"]);
            Assert.Equal("CustomizeMenu", State(fields, "ApplicationBar")["CustomizeMenuID"]);
            Assert.Equal("PasteMenu", State(fields, "ClipboardGroup$PasteButton")["DropDownMenuID"]);
            // State values are compared after JSON decoding, so Checked comes back as a bool.
            Assert.Equal(true, State(fields, "FontGroup$FontLayout$BoldButton")["Checked"]);
        }

        [Fact]
        public void SharedStateChangedInTheBrowserReachesTheServer()
        {
            string html = SiteHost.Instance.Request("Default.aspx", null);
            Assert.Equal("ribbonBar", MultiPageClass(html));

            // Setting MinimizeRibbon to true changes the page container's class from "ribbonBar"
            // to "ribbonBarFloat".
            html = PostBack(html, string.Empty, "ApplicationBar", "MinimizeRibbon", true);
            Assert.Equal("ribbonBarFloat", MultiPageClass(html));

            // MinimizeRibbon comes back from the hidden field.
            html = PostBack(html, string.Empty, "ApplicationBar", "RibbonOpen", false);
            Assert.Equal("ribbonBarClosed", MultiPageClass(html));
            // The server saved the loaded value back into the hidden field on this second
            // postback.
            Assert.Equal(true, State(SiteHost.Fields(html), "ApplicationBar")["MinimizeRibbon"]);
        }

        [Fact]
        public void PostBacksRaiseClickAndCustomizeClick()
        {
            string html = SiteHost.Instance.Request("Default.aspx", null);
            Assert.Contains("onclick=\"if (_pasteButton.getEnabled()) {window.pasted = true;WebForm_DoPostback(&quot;ClipboardGroup$PasteButton&quot;", html);
            // "clicked" appears only in the message a postback sets, so its absence here shows
            // that the first request raised no event.
            Assert.DoesNotContain("clicked", html);

            Assert.Contains("<span id=\"Message\">Paste clicked</span>", PostBack(html, "ClipboardGroup$PasteButton"));
            Assert.Contains("<span id=\"Message\">Customize clicked</span>", PostBack(html, "ApplicationBar"));
        }

        [Fact]
        public void DisabledButtonShowsItsDisabledImageUntilEnabled()
        {
            string html = SiteHost.Instance.Request("Default.aspx", null);
            Assert.Contains("<img src=\"Images/Disabled.gif\" id=\"ClipboardGroup_ClipboardLayout_CutButton_Image\"", html);

            // Posting Enabled as true swaps the disabled image for the normal one.
            html = PostBack(html, string.Empty, "ClipboardGroup$ClipboardLayout$CutButton", "Enabled", true);
            Assert.Contains("<img src=\"Office2007Client/Images/Empty.gif\" id=\"ClipboardGroup_ClipboardLayout_CutButton_Image\"", html);
        }

        [Fact]
        public void ResizingManagerStateHoldsTheRibbonAndItsGroups()
        {
            Dictionary<string, object> state = State(SiteHost.Fields(SiteHost.Instance.Request("Default.aspx", null)), "ResizingManager");

            Assert.Equal("ApplicationBar", state["ApplicationBarID"]);
            Assert.Equal("ApplicationMenu", state["ApplicationMenuID"]);
            Assert.Equal("RibbonTabs", state["RibbonTabStripID"]);
            Assert.Equal("RibbonPages", state["RibbonMultiPageViewID"]);
            // ControlSet is a single string value inside the state, so it is compared as a whole,
            // text for text.
            Assert.Equal("[2,\"_fontGroup\",120,50,279,\"_clipboardGroup\",150,50,209,1,\"_tablesGroup\",60,50,66]", state["ControlSet"]);
        }
    }
}
