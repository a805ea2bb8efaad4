using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// A ribbon button with a large image above its text, which may wrap onto a second line, and a
	/// drop-down arrow below when it has a DropDownMenuID.
	/// </summary>
	[ToolboxData("<{0}:LargeRibbonButton runat=\"server\"></{0}:LargeRibbonButton>")]
	public class LargeRibbonButton : TextRibbonButton
	{
		#region ctor
		public LargeRibbonButton() : base()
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

			this.Attributes.Add("class", "largeRibbonButton");

			// SetImage fills the image
			HtmlImage image = new HtmlImage();
			image.EnableViewState = false;
			image.ID = "Image";
			image.Attributes.Add("class", "largeRibbonButtonImage");
			this.Controls.Add(image);

			// SetText fills the text
			HtmlGenericControl text = new HtmlGenericControl("div");
			text.EnableViewState = false;
			text.ID = "Text";
			text.Attributes.Add("class", "largeRibbonButtonText");
			this.Controls.Add(text);

			// SetDropDownMenu shows the arrow
			HtmlGenericControl dropDown = new HtmlGenericControl("div");
			dropDown.EnableViewState = false;
			dropDown.ID = "DropDown";
			dropDown.InnerHtml = "&#9662;";
			dropDown.Attributes.Add("class", "largeRibbonButtonDropDown");
			this.Controls.Add(dropDown);
		}
		#endregion init

		#region internal
		protected override void SetCheckedState()
		{
			this.Attributes["class"] = this.Checked ? "largeRibbonButton ribbonButtonChecked" : "largeRibbonButton";
		}

		protected override void SetWidth()
		{
			// The text may wrap onto two lines
			this.AutoSizeWidth(true);
		}

		protected override void SetText()
		{
			HtmlGenericControl text = this.FindControl("Text") as HtmlGenericControl;
			if(text != null)
			{
				text.InnerText = this.Text;
			}
		}

		protected override void SetDropDownMenu()
		{
			HtmlGenericControl dropDown = this.FindControl("DropDown") as HtmlGenericControl;
			if(dropDown != null)
			{
				dropDown.Visible = !string.IsNullOrEmpty(this.DropDownMenuID);
			}
		}
		#endregion internal
	}
}
