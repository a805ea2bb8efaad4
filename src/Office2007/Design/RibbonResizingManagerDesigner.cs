using System.Web.UI.Design;
using System.Web.UI;
using Telerik.WebControls;
using System.ComponentModel.Design;
using System.ComponentModel;


namespace ValdaRex.Web.UI.Office2007.Design
{
    /// <summary>
    /// Provides design-time support for the RibbonResizingManager class.
    /// </summary>
    public class RibbonResizingManagerDesigner : ControlDesigner
    {
        private RibbonResizingManager _control;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonResizingManagerDesigner"/> class.
        /// </summary>
        public RibbonResizingManagerDesigner()
        {

        }


        /// <summary>
        /// A value indicating whether this control can be resized.
        /// </summary>
        /// <value>True, if the control can be resized; otherwise, False.</value>
        public override bool AllowResize
        {
            get
            {
                // The control stands for hidden data, so its design surface keeps a fixed size.
                return false;
            }
        }

        /// <summary>
        /// Initializes the Designer and loads the specified component.
        /// </summary>
        /// <param name="component"></param>
        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // The cast throws if the designer is attached to any other control type; the later
            // GetDesignTimeHtml call relies on this field being set.
            _control = (RibbonResizingManager)component;
        }


        /// <summary>
        /// Gets the HTML source to use for design-time representation of the control.
        /// </summary>
        /// <param name="regions"></param>
        /// <returns></returns>
        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // Forces the shared state to be computed at design time as well, so errors in locating
            // the ribbon parts show up in the designer before the placeholder is rendered.
            _control.FinalizeRender();

            // A fixed placeholder is returned because the control renders no visible content of
            // its own.
            string html = "<div class='ribbonResizingManager'><span>RibbonResizingManager</span></div>";

            return html;
        }
    }
}
