/*
 * Checks that TwoRowLayout and ThreeRowLayout render one cell per row, top to bottom, in which
 * each row's template content comes first and is followed by the controls added to the matching
 * PlaceHolderControls collection. A row with no template renders only its added controls.
 */
using System.Text.RegularExpressions;
using System.Web.UI;
using ValdaRex.Web.UI.Office2007;
using Xunit;

namespace ValdaRex.Web.UI.Tests
{
    public class LayoutTests
    {
        private static string[] Rows(string html)
        {
            // This matches cells classed ribbonGroupBlockHalf or ribbonGroupBlockThird, and group
            // 2 is the inner HTML. The lazy (.*?) ends at the first "</td>", so a row that
            // contained a nested table cell would be cut short.
            MatchCollection cells = Regex.Matches(html, "<td class=\"ribbonGroupBlock(Half|Third) ribbonPart\">(.*?)</td>");
            string[] rows = new string[cells.Count];
            for (int x = 0; x < cells.Count; x++)
            {
                rows[x] = cells[x].Groups[2].Value;
            }

            return rows;
        }

        [Fact]
        public void TwoRowLayoutRendersItsTemplatesAndControlsInItsRows()
        {
            string html = TestPage.Render(page =>
            {
                TwoRowLayout layout = new TwoRowLayout { ID = "Layout" };
                layout.TopPlaceHolder = new Template(new LiteralControl("top"));
                layout.BottomPlaceHolder = new Template(new LiteralControl("bottom"));
                layout.TopPlaceHolderControls.Add(new LiteralControl("+top"));
                layout.BottomPlaceHolderControls.Add(new LiteralControl("+bottom"));
                page.Controls.Add(layout);
            });

            // "top+top" shows the template's literal rendered before the control added to
            // TopPlaceHolderControls.
            Assert.Equal(new[] { "top+top", "bottom+bottom" }, Rows(html));
        }

        [Fact]
        public void ThreeRowLayoutRendersItsTemplatesAndControlsInItsRows()
        {
            string html = TestPage.Render(page =>
            {
                ThreeRowLayout layout = new ThreeRowLayout { ID = "Layout" };
                layout.TopPlaceHolder = new Template(new LiteralControl("top"));
                layout.CenterPlaceHolder = new Template(new LiteralControl("center"));
                layout.CenterPlaceHolderControls.Add(new LiteralControl("+center"));
                layout.BottomPlaceHolderControls.Add(new LiteralControl("+bottom"));
                page.Controls.Add(layout);
            });

            // ThreeRowLayout sets no bottom template, so its last row holds only the added
            // "+bottom".
            Assert.Equal(new[] { "top", "center+center", "+bottom" }, Rows(html));
        }
    }
}
