using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// A ribbon button with a small image, its text on one line beside it, and a drop-down arrow
	/// after the text when it has a DropDownMenuID.
	/// </summary>
	[ToolboxData("<{0}:SmallRibbonButton runat=\"server\"></{0}:SmallRibbonButton>")]
	public class SmallRibbonButton : TextRibbonButton
	{
		#region ctor
		public SmallRibbonButton() : base()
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

			this.Attributes.Add("class", "smallRibbonButton");

			// Image, text and arrow stand in one line
			HtmlImage image = new HtmlImage();
			image.EnableViewState = false;
			image.ID = "Image";
			image.Attributes.Add("class", "smallRibbonButtonImage");
			this.Controls.Add(image);

			HtmlGenericControl text = new HtmlGenericControl("span");
			text.EnableViewState = false;
			text.ID = "Text";
			text.Attributes.Add("class", "smallRibbonButtonText");
			this.Controls.Add(text);

			HtmlGenericControl dropDown = new HtmlGenericControl("span");
			dropDown.EnableViewState = false;
			dropDown.ID = "DropDown";
			dropDown.InnerHtml = "&#9662;";
			dropDown.Attributes.Add("class", "smallRibbonButtonDropDown");
			this.Controls.Add(dropDown);
		}
		#endregion init

		#region internal
		protected override void SetCheckedState()
		{
			this.Attributes["class"] = this.Checked ? "smallRibbonButton ribbonButtonChecked" : "smallRibbonButton";
		}

		protected override void SetWidth()
		{
			// The text stays on one line
			this.AutoSizeWidth(false);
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
