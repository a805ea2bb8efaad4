/*
 * Renders a ribbon separator as a div with the class "ribbonSeparator" and no children.
 */
using System.ComponentModel;
using System.Web.UI;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// A vertical line between ribbon groups or buttons.
	/// </summary>
	[ToolboxData("<{0}:RibbonSeparator runat=\"server\"></{0}:RibbonSeparator>")]
	[Designer(typeof(ValdaRex.Web.UI.Office2007.Design.RibbonSeparatorDesigner))]
	public class RibbonSeparator : RibbonControl
	{
		#region overrides
		/// <summary>
		/// The control's own outer element is a div, and that div carries the separator class.
		/// </summary>
		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}
		#endregion

		#region ctor
		public RibbonSeparator() : base()
		{
		}
		#endregion ctor

		#region init
		protected override void CreateChildControls()
		{
			this.ClearControls();

			this.Attributes.Add("class", "ribbonSeparator");
		}
		#endregion init
	}
}
