using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// A group of ribbon controls filled from its PlaceHolder template. The RibbonResizingManager
	/// collapses the groups of a tab in CollapseSequence order when the ribbon runs out of room.
	/// </summary>
	[ToolboxData("<{0}:RibbonGroup runat=\"server\"></{0}:RibbonGroup>")]
	[ParseChildren(true)]
	[Designer(typeof(ValdaRex.Web.UI.Office2007.Design.RibbonGroupDesigner))]
	public class RibbonGroup : RibbonControl
	{
		#region fields
		private ITemplate _placeHolder = null;
		private int _collapseSequence = 0;
		private int _expandedWidth = 0;
		private int _collapsedWidth = 0;
		#endregion fields

		#region overrides
		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}
		#endregion

		#region ctor
		public RibbonGroup() : base()
		{
		}
		#endregion ctor

		#region properties
		/// <summary>
		/// Contains a ITemplate object which is displayed within the group.
		/// </summary>
		[Browsable(false)]
		[TemplateInstance(TemplateInstance.Single)]
		[DefaultValue(null), PersistenceMode(PersistenceMode.InnerProperty)]
		public ITemplate PlaceHolder
		{
			get { return this._placeHolder; }
			set { this._placeHolder = value; }
		}

		/// <summary>
		/// Specifies the order in which the group collapses; a lower sequence collapses first.
		/// </summary>
		[DefaultValue(0)]
		[Description("Specifies the order in which the group collapses; a lower sequence collapses first.")]
		public int CollapseSequence
		{
			get { return this._collapseSequence; }
			set { this._collapseSequence = value; }
		}

		/// <summary>
		/// Specifies the width in pixels that the group needs when expanded.
		/// </summary>
		[DefaultValue(0)]
		[Description("Specifies the width in pixels that the group needs when expanded.")]
		public int ExpandedWidth
		{
			get { return this._expandedWidth; }
			set { this._expandedWidth = value; }
		}

		/// <summary>
		/// Specifies the width in pixels that the group needs when collapsed.
		/// </summary>
		[DefaultValue(0)]
		[Description("Specifies the width in pixels that the group needs when collapsed.")]
		public int CollapsedWidth
		{
			get { return this._collapsedWidth; }
			set { this._collapsedWidth = value; }
		}
		#endregion properties

		#region init
		/// <summary>
		/// Creates all child controls: a table whose one cell, "PlaceHolder", holds the template.
		/// </summary>
		protected override void CreateChildControls()
		{
			this.ClearControls();

			this.Attributes.Add("class", "ribbonGroup");

			Table table = new Table();
			table.EnableViewState = false;
			table.CellSpacing = 0;
			table.CellPadding = 0;
			TableRow row = new TableRow();

			TableCell placeHolder = new TableCell();
			placeHolder.ID = "PlaceHolder";
			placeHolder.Attributes.Add("class", "ribbonGroupPlaceHolder");

			if(this.PlaceHolder != null)
			{
				this.PlaceHolder.InstantiateIn(placeHolder);
			}

			row.Cells.Add(placeHolder);
			table.Rows.Add(row);
			this.Controls.Add(table);
		}
		#endregion init
	}
}
