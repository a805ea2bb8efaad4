/*
 * Provides the design-surface behavior for a RibbonGroup. It turns on template editing, exposes
 * the group's PlaceHolder template as one editable region, and moves markup between that region
 * and the template. GetDesignTimeHtml registers the region, which is named after the control ID
 * plus "_0", and marks the rendered "PlaceHolder" cell as region index 0. The designer host then
 * calls GetEditableDesignerRegionContent to fill the region and SetEditableDesignerRegionContent
 * to store edits. Initialize must run first, because every other method reads the control it
 * caches.
 */
using System;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;

namespace ValdaRex.Web.UI.Office2007.Design
{
    public class RibbonGroupDesigner : ControlDesigner
    {
        /// <summary>
        /// A reference to the design-time representation the RibbonGroup control on the design surface.
        /// </summary>
        private RibbonGroup _control = null;

        /// <summary>
        /// Initializes a new instance of the RibbonGroupDesigner class.
        /// </summary>
        public RibbonGroupDesigner()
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

            // Template editing has to be on for the editable region added in GetDesignTimeHtml to
            // accept content.
            this.SetViewFlags(ViewFlags.TemplateEditing, true);

            _control = (RibbonGroup)component;
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // FinalizeRender runs here so that whatever it prepares on the control is in place
            // before FindControl and the base rendering read the child controls.
            this._control.FinalizeRender();

            TableCell cell = _control.FindControl("PlaceHolder") as TableCell;
            if (cell != null)
            {
                // The attribute value is the index of a region in the regions collection, so "0"
                // ties this cell to the single region added below.
                cell.Attributes[DesignerRegion.DesignerRegionAttributeName] = "0";
            }

            //Create an editable region for the placeholder.
            EditableDesignerRegion editableRegion = new EditableDesignerRegion(this, _control.ID + "_0", false);
            // The region name is the control ID plus "_0", for example "RibbonGroup1_0", and the
            // get and set methods below look the region up by that name.
            regions.Add(editableRegion);

            //Return the HTML markup for the control.
            string markup = base.GetDesignTimeHtml();

            return markup;
        }

        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            string content = string.Empty;

            IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
            if (designerHost != null)
            {
                ITemplate template = null;
                // Only the exact region name maps to PlaceHolder. Any other region, a missing host
                // or a null template returns the empty string.
                if (region.Name == _control.ID + "_0")
                {
                    template = _control.PlaceHolder;
                }

                if (template != null)
                {
                    content = ControlPersister.PersistTemplate(template, designerHost);
                }
            }

            return content;
        }

        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            if (content != null)
            {
                IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));

                if (designerHost != null)
                {
                    //Try to parse the template again.
                    ITemplate template = ControlParser.ParseTemplate(designerHost, content);

                    if (template != null)
                    {
                        // The name is matched by suffix here. Null content or a null parse result
                        // leaves PlaceHolder unchanged.
                        if (region.Name.EndsWith(_control.ID + "_0"))
                        {
                            _control.PlaceHolder = template;
                        }
                    }
                }
            }
        }
    }
}
