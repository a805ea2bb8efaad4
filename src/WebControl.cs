using System.Web.UI.WebControls;
using System.Web.UI;

namespace ValdaRex.Web.UI
{
    /// <summary>
    /// Provides a base shared WebControl class for all advanced WebControl classes.
    /// </summary>
	public class WebControl : CompositeControl
    {
        #region Constructors

        /// <summary>
        /// Shared base: a CompositeControl with nothing added.
        /// </summary>
        public WebControl()
            : base()
		{
		}
        #endregion
	}
}
