// Stand-in for the Telerik RadTabStrip, which can't be had here: a row of tabs, one of them
// selected, bound to a RadMultiPage.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.WebControls
{
	/// <summary>
	/// A row of tabs bound to a RadMultiPage by its MultiPageID.
	/// </summary>
	[ParseChildren(true)]
	public class RadTabStrip : WebControl
	{
		#region fields
		private TabCollection _tabs = new TabCollection();
		private string _multiPageID = string.Empty;
		#endregion fields

		#region properties
		/// <summary>
		/// The tabs, in their order.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		public TabCollection Tabs
		{
			get { return this._tabs; }
		}

		/// <summary>
		/// The ID of the RadMultiPage whose page views the tabs select.
		/// </summary>
		[DefaultValue("")]
		public string MultiPageID
		{
			get { return this._multiPageID; }
			set { this._multiPageID = value; }
		}

		/// <summary>
		/// The index of the selected tab; -1 selects none.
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

		/// <summary>
		/// The selected tab, or null when none is selected.
		/// </summary>
		public Tab SelectedTab
		{
			get
			{
				int index = this.SelectedIndex;
				return index >= 0 && index < this.Tabs.Count ? this.Tabs[index] : null;
			}
		}

		/// <summary>
		/// The RadMultiPage named by MultiPageID in this strip's naming container, or null.
		/// </summary>
		public RadMultiPage MultiPage
		{
			get
			{
				if (string.IsNullOrEmpty(this.MultiPageID) || this.NamingContainer == null)
				{
					return null;
				}

				return this.NamingContainer.FindControl(this.MultiPageID) as RadMultiPage;
			}
		}
		#endregion properties

		#region render
		protected override void RenderContents(HtmlTextWriter writer)
		{
			foreach (Tab tab in this.Tabs)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, tab.Index == this.SelectedIndex ? "tab tabSelected" : "tab");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.WriteEncodedText(tab.Text);
				writer.RenderEndTag();
			}
		}
		#endregion render
	}

	/// <summary>
	/// One tab of a RadTabStrip.
	/// </summary>
	public class Tab
	{
		private string _text = string.Empty;
		private int _index = -1;

		/// <summary>
		/// The text shown on the tab.
		/// </summary>
		public string Text
		{
			get { return this._text; }
			set { this._text = value; }
		}

		/// <summary>
		/// The position of the tab in its strip.
		/// </summary>
		public int Index
		{
			get { return this._index; }
			internal set { this._index = value; }
		}
	}

	/// <summary>
	/// The tabs of a RadTabStrip; each tab added learns its index.
	/// </summary>
	public class TabCollection : Collection<Tab>
	{
		protected override void InsertItem(int index, Tab item)
		{
			base.InsertItem(index, item);

			for (int x = index; x < this.Count; x++)
			{
				this[x].Index = x;
			}
		}
	}
}
