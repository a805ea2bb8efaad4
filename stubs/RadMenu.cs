// Stand-in for the Telerik RadMenu, which can't be had here: a container whose ID the ribbon
// controls hand to the browser.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.WebControls
{
	/// <summary>
	/// A menu, holding any controls as its items.
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadMenu : WebControl
	{
		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}
	}
}
