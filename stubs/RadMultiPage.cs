// Stand-in for the Telerik RadMultiPage, which can't be had here: it holds RadPageViews and shows
// only the selected one.
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.WebControls
{
	/// <summary>
	/// A set of page views of which the one at SelectedIndex is shown.
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public class RadMultiPage : WebControl
	{
		#region properties
		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}

		/// <summary>
		/// The page views among the child controls, in their order.
		/// </summary>
		public List<RadPageView> PageViews
		{
			get
			{
				List<RadPageView> pageViews = new List<RadPageView>();
				foreach (Control control in this.Controls)
				{
					RadPageView pageView = control as RadPageView;
					if (pageView != null)
					{
						pageViews.Add(pageView);
					}
				}

				return pageViews;
			}
		}

		/// <summary>
		/// The index of the page view shown; -1 shows none.
		/// </summary>
		[DefaultValue(-1)]
		public int SelectedIndex
		{
			get
			{
				object value = this.ViewState["SelectedIndex"];
				return value == null ? -1 : (int)value;
			}
			set { this.ViewState["SelectedIndex"] = value; }
		}
		#endregion properties

		#region render
		/// <summary>
		/// Every page view is rendered, so the controls in each keep posting their fields, but all
		/// except the selected one are hidden.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			List<RadPageView> pageViews = this.PageViews;
			for (int x = 0; x < pageViews.Count; x++)
			{
				if (x == this.SelectedIndex)
				{
					pageViews[x].Style.Remove(HtmlTextWriterStyle.Display);
				}
				else
				{
					pageViews[x].Style[HtmlTextWriterStyle.Display] = "none";
				}
			}

			base.RenderContents(writer);
		}
		#endregion render
	}
}
