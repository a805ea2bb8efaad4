using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;

namespace ValdaRex.Web.UI.Office2007.Design
{
    /// <summary>
    /// Designer that turns on template editing for ApplicationBar and exposes its PlaceHolder
    /// template, the quick access toolbar, as one region named after the control ID.
    /// </summary>
    public class ApplicationBarDesigner : ControlDesigner
    {
        /// <summary>
        /// A reference to the design-time representation the ApplicationBar control on the design surface.
        /// </summary>
        private ApplicationBar _control = null;

        /// <summary>
        /// Initializes a new instance of the ApplicationBarDesigner class.
        /// </summary>
        public ApplicationBarDesigner()
            : base()
        {
        }

        public override bool AllowResize
        {
            get { return true; }
        }

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            this.SetViewFlags(ViewFlags.TemplateEditing, true);

            _control = (ApplicationBar)component;
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // FinalizeRender is called first, because OnPreRender, which normally calls it, does
            // not run at design time.
            this._control.FinalizeRender();

            // Marks the "PlaceHolder" div as region index 0, which matches the single region
            // added below.
            HtmlGenericControl placeHolder = _control.FindControl("PlaceHolder") as HtmlGenericControl;
            if (placeHolder != null)
            {
                placeHolder.Attributes[DesignerRegion.DesignerRegionAttributeName] = "0";
            }

            //Create an editable region for the placeholder.
            EditableDesignerRegion editableRegion = new EditableDesignerRegion(this, _control.ID + "_0", false);
            regions.Add(editableRegion);

            //Return the HTML markup for the control.
            string markup = base.GetDesignTimeHtml();

            return markup;
        }

        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            string content = string.Empty;

            IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
            if (designerHost != null && region.Name == _control.ID + "_0" && _control.PlaceHolder != null)
            {
                content = ControlPersister.PersistTemplate(_control.PlaceHolder, designerHost);
            }

            return content;
        }

        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            // Null content is ignored, so the template is not cleared.
            if (content != null)
            {
                IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));

                if (designerHost != null)
                {
                    //Try to parse the template again.
                    ITemplate template = ControlParser.ParseTemplate(designerHost, content);

                    if (template != null && region.Name.EndsWith(_control.ID + "_0"))
                    {
                        _control.PlaceHolder = template;
                    }
                }
            }
        }
    }
}
