/*
 * Tests ribbon controls: their XML round trip through Serialize and Deserialize, how AutoSizeWidth
 * sizes a button from its text and drop-down arrow, the markup and client script that buttons
 * render, and the requirement for an ID and a client member. RoundTrip writes one control to XML
 * and reads that XML into a second instance. Rendering tests inspect the HTML from TestPage.Render
 * with the Element regex helper.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using ValdaRex.Web.UI.Office2007;
using Xunit;

namespace ValdaRex.Web.UI.Tests
{
    public class RibbonButtonTests
    {
        /// <summary>
        /// This returns the given target so callers keep its concrete type. A target given
        /// non-default values shows whether Deserialize overwrites them or keeps them.
        /// </summary>
        private static T RoundTrip<T>(RibbonControl source, T target) where T : RibbonControl
        {
            StringBuilder xml = new StringBuilder();
            // The writer is disposed before the XML is read, which flushes everything it buffered
            // into the StringBuilder.
            using (XmlWriter writer = XmlWriter.Create(xml))
            {
                source.Serialize(writer);
            }

            XmlDocument document = new XmlDocument();
            document.LoadXml(xml.ToString());
            target.Deserialize(document.DocumentElement);
            return target;
        }

        [Fact]
        public void SerializeThenDeserializeRestoresAnApplicationBar()
        {
            ApplicationBar bar = new ApplicationBar { ID = "Bar", ApplicationName = "Word", DocumentName = "Letter", Enabled = false };
            bar.OriginallySelectedTabIndex = 2;
            bar.MinimizeRibbon = true;

            ApplicationBar copy = RoundTrip(bar, new ApplicationBar());

            Assert.False(copy.Enabled);
            Assert.Equal("Word", copy.ApplicationName);
            Assert.Equal("Letter", copy.DocumentName);
            Assert.True(copy.MinimizeRibbon);
            // While the bar is minimized, RibbonOpen comes back false.
            Assert.False(copy.RibbonOpen);
            Assert.Equal(2, copy.OriginallySelectedTabIndex);

            // Not minimized, the ribbon is always open.
            bar.MinimizeRibbon = false;
            copy = RoundTrip(bar, new ApplicationBar());
            Assert.False(copy.MinimizeRibbon);
            // Unminimized, RibbonOpen is true even though the earlier copy had it false.
            Assert.True(copy.RibbonOpen);
        }

        [Fact]
        public void SerializeThenDeserializeRestoresTextButtons()
        {
            LargeRibbonButton large = new LargeRibbonButton { ID = "Paste", Text = "Paste", DropDownMenuID = "PasteMenu", Checked = true, Enabled = false, EnabledImageUrl = "/img/paste.gif", DisabledImageUrl = "/img/paste-off.gif" };
            LargeRibbonButton largeCopy = RoundTrip(large, new LargeRibbonButton());
            Assert.Equal("Paste", largeCopy.Text);
            Assert.Equal("PasteMenu", largeCopy.DropDownMenuID);
            Assert.True(largeCopy.Checked);
            Assert.False(largeCopy.Enabled);
            Assert.Equal("/img/paste.gif", largeCopy.EnabledImageUrl);
            Assert.Equal("/img/paste-off.gif", largeCopy.DisabledImageUrl);

            // The target starts with Checked = true. It ends false, so Deserialize writes Checked
            // even when the source only has the default.
            SmallRibbonButton smallCopy = RoundTrip(new SmallRibbonButton { ID = "Cut", Text = "Cut" }, new SmallRibbonButton { Checked = true });
            Assert.Equal("Cut", smallCopy.Text);
            Assert.False(smallCopy.Checked);
            Assert.True(smallCopy.Enabled);
            // A button with no EnabledImageUrl falls back to the Empty.gif image under
            // Office2007Client.
            Assert.Equal("~/Office2007Client/Images/Empty.gif", smallCopy.EnabledImageUrl);
        }

        [Fact]
        public void DeserializeRejectsAnEnabledThatIsNoBoolean()
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml("<RibbonControl Enabled=\"yes\" />");
            // "yes" is not accepted as a boolean, and the result is a FormatException rather than
            // a silent default.
            Assert.Throws<FormatException>(() => new SmallRibbonButton().Deserialize(document.DocumentElement));
        }

        [Fact]
        public void AutoSizeWidthFollowsTheText()
        {
            SmallRibbonButton button = new SmallRibbonButton();

            button.AutoSizeWidth();
            // With no text the width is 45.
            Assert.Equal(45, (int)button.Width.Value);

            button.Text = "Format Painter";
            button.AutoSizeWidth();
            int plain = (int)button.Width.Value;
            button.Text = "Format Painter Special";
            button.AutoSizeWidth();
            Assert.True(button.Width.Value > plain);

            button.Text = "Format Painter";
            button.DropDownMenuID = "Menu";
            button.AutoSizeWidth();
            // A drop-down menu adds exactly 10 to the width of the same text.
            Assert.Equal(plain + 10, (int)button.Width.Value);

            button.Text = "Paste Special";
            button.AutoSizeWidth(false);
            double oneLine = button.Width.Value;
            button.AutoSizeWidth(true);
            // Wrapping the text onto two lines gives a narrower width than one line.
            Assert.True(button.Width.Value < oneLine);
        }

        private static string Element(string html, string id)
        {
            // This returns the first opening div, span or img tag whose id is exactly the given
            // one, or an empty string when there is none, which Assert.Empty relies on.
            return Regex.Match(html, "<(div|span|img)[^>]* id=\"" + id + "\"[^>]*>").Value;
        }

        [Fact]
        public void ButtonsRenderImageTextArrowAndCheckedClass()
        {
            string html = TestPage.Render(page =>
            {
                page.Controls.Add(new LargeRibbonButton { ID = "Paste", Text = "Paste", DropDownMenuID = "PasteMenu", Checked = true, EnabledImageUrl = "/img/paste.gif" });
                page.Controls.Add(new SmallRibbonButton { ID = "Cut", Text = "Cut", Enabled = false, EnabledImageUrl = "/img/cut.gif", DisabledImageUrl = "/img/cut-off.gif" });
                page.Controls.Add(new QuickAccessRibbonButton { ID = "Save", EnabledImageUrl = "/img/save.gif" });
                page.Controls.Add(new QuickAccessRibbonButton { ID = "Undo", Checked = true });
            });

            // A checked button adds ribbonButtonChecked after its own type class.
            Assert.Contains("class=\"largeRibbonButton ribbonButtonChecked\"", Element(html, "Paste"));
            Assert.Contains("src=\"/img/paste.gif\"", Element(html, "Paste_Image"));
            Assert.Contains(">Paste</div>", html);
            Assert.NotEmpty(Element(html, "Paste_DropDown"));
            // The client object is stored in "_paste", derived from the ID "Paste".
            Assert.Contains("_paste = new LargeRibbonButton(\"Paste\");", html);

            Assert.Contains("class=\"smallRibbonButton\"", Element(html, "Cut"));
            // A disabled button shows its DisabledImageUrl instead of the enabled one.
            Assert.Contains("src=\"/img/cut-off.gif\"", Element(html, "Cut_Image"));
            Assert.Contains(">Cut</span>", html);
            Assert.Empty(Element(html, "Cut_DropDown"));
            // Disabling does not put a disabled attribute or class on the button's tag.
            Assert.DoesNotContain("disabled", Element(html, "Cut"));

            Assert.Contains("class=\"quickAccessRibbonButton\"", Element(html, "Save"));
            Assert.Contains("src=\"/img/save.gif\"", Element(html, "Save_Image"));
            Assert.Contains("class=\"quickAccessRibbonButton ribbonButtonChecked\"", Element(html, "Undo"));
            Assert.Contains("src=\"~/Office2007Client/Images/Empty.gif\"", Element(html, "Undo_Image"));
        }

        [Fact]
        public void ClientScriptWithoutASemicolonStillEndsBeforeThePostBack()
        {
            string html = TestPage.Render(page =>
            {
                page.Controls.Add(new ApplicationBar { ID = "Bar", CustomizeMenuID = "Menu", AutoPostBack = true, OnClientCustomizeClick = "a()" });
                page.Controls.Add(new LargeRibbonButton { ID = "Paste", AutoPostBack = true, OnClientClick = "b()" });
            });

            // A semicolon is appended after "a()" so the postback call that follows, with "Bar" as
            // its argument, stays a separate statement.
            Assert.Matches("onclick=\"a\\(\\);\\w+\\(&quot;Bar&quot;", html);
            // The button's script runs only when the client object reports itself enabled.
            Assert.Matches("onclick=\"if \\(_paste.getEnabled\\(\\)\\) \\{b\\(\\);\\w+\\(&quot;Paste&quot;", html);
        }

        [Fact]
        public void RibbonControlsNeedAnIDAndTheirClientMember()
        {
            // Turning GenerateClientMember off is refused as soon as the property is set.
            Assert.Throws<NotSupportedException>(() => new RibbonSeparator { GenerateClientMember = false });

            // A separator without an ID fails during the page life cycle with an
            // InvalidOperationException, which the page wraps in an HttpUnhandledException.
            HttpUnhandledException error = Assert.Throws<HttpUnhandledException>(() => TestPage.Render(page => page.Controls.Add(new RibbonSeparator())));
            Assert.IsType<InvalidOperationException>(error.InnerException);
        }
    }
}
