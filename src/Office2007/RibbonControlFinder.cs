using System;
using System.Web.UI;
using Telerik.WebControls;
using ValdaRex.Web.UI.Office2007;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// Finds common controls on the page for the Deserializer
	/// </summary>
	public class RibbonControlFinder : ControlFinder
	{
		Control _owner = null;
		ApplicationBar _applicationBar = null;

		/// <summary>
		/// Finds common controls on the page for the Deserializer
		/// </summary>
		/// <param name="owner"></param>
		public RibbonControlFinder(Control owner)
		{
			// Checked here because every lookup walks Owner's Controls.
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			_owner = owner;
		}

		/// <summary>
		/// Owner Control used for searching the control tree
		/// </summary>
		public Control Owner
		{
			get { return _owner; }
		}

		/// <summary>
		/// The one-and-only ApplicationBar
		/// </summary>
		/// <returns></returns>
		public ApplicationBar FindApplicationBar()
		{
			// The walk starts from Owner, so a bar outside Owner's subtree is not found and null
			// is returned.
			FindApplicationBar(Owner);
			return _applicationBar;
		}

		/// <summary>
		/// Finds the Ribbon's Application Menu
		/// </summary>
		/// <returns></returns>
		public RadMenu FindApplicationMenu()
		{
			RadMenu result = null;

			ApplicationBar applicationBar = FindApplicationBar();
			if (applicationBar != null && !string.IsNullOrEmpty(applicationBar.ApplicationMenuID))
			{
				// An ID that resolves to a control of another type also yields null because of the
				// as cast.
				result = FindUniqueControl(this.Owner, applicationBar.ApplicationMenuID) as RadMenu;
			}
			return result;
		}

		/// <summary>
		/// Find the Ribbon's RadTabStrip
		/// </summary>
		public RadTabStrip FindRibbonTabStrip()
		{
			RadTabStrip result = null;

			ApplicationBar applicationBar = FindApplicationBar();
			if (applicationBar != null && !string.IsNullOrEmpty(applicationBar.RibbonTabStripID))
			{
				result = FindUniqueControl(this.Owner, applicationBar.RibbonTabStripID) as RadTabStrip;
			}
			return result;
		}

		/// <summary>
		/// Finds the given QuickAccessRibbonButton
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public QuickAccessRibbonButton FindQuickAccessRibbonButton(string id)
		{
			QuickAccessRibbonButton result = null;
			ApplicationBar applicationBar = FindApplicationBar();
			if (applicationBar != null)
			{
				// Searches only beneath the ApplicationBar, so a quick-access button placed
				// elsewhere yields null.
				result = FindUniqueControl(applicationBar, id) as QuickAccessRibbonButton;
			}
			return result;
		}

		/// <summary>
		/// Finds the given RibbonGroup
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public RibbonGroup FindRibbonGroup(string id)
		{
			return FindUniqueControl(this.Owner, id) as RibbonGroup;
		}

		/// <summary>
		/// Finds the given RibbonButton
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public RibbonButton FindRibbonButton(string id)
		{
			return FindUniqueControl(this.Owner, id) as RibbonButton;
		}

		/// <summary>
		/// Finds the given LargeRibbonButton
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public LargeRibbonButton FindLargeRibbonButton(string id)
		{
			// Null both when no RibbonButton has this id and when the button found is not a
			// LargeRibbonButton.
			return FindRibbonButton(id) as LargeRibbonButton;
		}

		/// <summary>
		/// Finds the given SmallRibbonButton
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public SmallRibbonButton FindSmallRibbonButton(string id)
		{
			return FindRibbonButton(id) as SmallRibbonButton;
		}

		/// <summary>
		/// Finds the unique ApplicationBar
		/// </summary>
		/// <param name="owner"></param>
		public void FindApplicationBar(Control owner)
		{
			// Only the first ApplicationBar found is ever cached; once set, later calls skip the
			// walk, so a bar added to the tree afterwards is never picked up.
			if (_applicationBar == null)
			{
				foreach (Control item in owner.Controls)
				{
					if (item is ApplicationBar)
					{
						_applicationBar = (ApplicationBar)item;
					}
					else if (item.HasControls())
					{
						FindApplicationBar(item);
					}

					// Stop as soon as a bar is set, including by the recursive call above, so the
					// depth-first walk returns the first match and does no more work.
					if (_applicationBar != null)
					{
						break;
					}
				}
			}
		}
	}
}
