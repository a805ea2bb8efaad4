// Stand-in for the Telerik RadPageView, which can't be had here: a container of one RadMultiPage.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.WebControls
{
	/// <summary>
	/// One page of a RadMultiPage, holding any controls.
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadPageView : WebControl
	{
		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}
	}
}
