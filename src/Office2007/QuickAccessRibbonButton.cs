using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// A button of the quick access toolbar, placed in the ApplicationBar's PlaceHolder; it shows
	/// only its image.
	/// </summary>
	[ToolboxData("<{0}:QuickAccessRibbonButton runat=\"server\"></{0}:QuickAccessRibbonButton>")]
	public class QuickAccessRibbonButton : RibbonButton
	{
		#region ctor
		public QuickAccessRibbonButton() : base()
		{
		}
		#endregion ctor

		#region init
		/// <summary>
		/// Creates all child controls
		/// </summary>
		protected override void CreateChildControls()
		{
			this.ClearControls();

			this.Attributes.Add("class", "quickAccessRibbonButton");

			// SetImage fills the image
			HtmlImage image = new HtmlImage();
			image.EnableViewState = false;
			image.ID = "Image";
			this.Controls.Add(image);
		}
		#endregion init

		#region internal
		protected override void SetCheckedState()
		{
			this.Attributes["class"] = this.Checked ? "quickAccessRibbonButton ribbonButtonChecked" : "quickAccessRibbonButton";
		}
		#endregion internal
	}
}
