/*
 * Designs a RibbonSeparator with resizing turned off. It calls the control's FinalizeRender before
 * returning the base design-time markup, so the separator is shown in its finished state.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

namespace ValdaRex.Web.UI.Office2007.Design
{
    public class RibbonSeparatorDesigner : ControlDesigner
    {
        private RibbonSeparator _control = null;

        #region Properties

        public override bool AllowResize
        {
            get { return false; }
        }
        #endregion

        #region Methods

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            _control = (RibbonSeparator)component;
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // This needs Initialize to have cached the control first; otherwise _control is null
            // and the call throws.
            _control.FinalizeRender();

            return base.GetDesignTimeHtml(regions);
        }
        #endregion
    }
}
