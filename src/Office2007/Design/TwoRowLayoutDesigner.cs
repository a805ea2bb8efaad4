/*
 * Makes the two rows of a TwoRowLayout editable as separate template regions on the design
 * surface. GetDesignTimeHtml registers regions "A" and "B", and CreateChildControls tags the top
 * and bottom table cells with region indexes 0 and 1. The get and set methods map "A" to
 * TopPlaceHolder and "B" to BottomPlaceHolder, persisting templates to markup and parsing edited
 * markup back. Initialize caches the control that every other member reads.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.Design.WebControls;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ValdaRex.Web.UI.Office2007.Design
{
    public class TwoRowLayoutDesigner : CompositeControlDesigner
    {
        #region Constructors

        public TwoRowLayoutDesigner()
            : base()
        {
        }
        #endregion

        private TwoRowLayout _control = null;

        public override bool AllowResize
        {
            get { return true; }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            _control = (TwoRowLayout)component;
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // The order matters: the cell attributes set in CreateChildControls name regions by
            // their index in this collection, so A is 0 (the top row) and B is 1 (the bottom row).
            EditableDesignerRegion regionA = new EditableDesignerRegion(this, "A", false);
            EditableDesignerRegion regionB = new EditableDesignerRegion(this, "B", false);

            regions.Add(regionA);
            regions.Add(regionB);

            return base.GetDesignTimeHtml();
        }

        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            string content = string.Empty;

            IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
            if (designerHost != null)
            {
                ITemplate template = null;

                // An unknown region, a missing host or an unset template yields the empty string.
                if (region.Name == "A")
                {
                    template = _control.TopPlaceHolder;
                }
                else if (region.Name == "B")
                {
                    template = _control.BottomPlaceHolder;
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
                    //Try to persist the template back again.
                    ITemplate template = ControlParser.ParseTemplate(designerHost, content);

                    if (template != null)
                    {
                        // Names ending in "A" set the top template and names ending in "B" set the
                        // bottom one. Null content or a null parse result changes nothing.
                        if (region.Name.EndsWith("A"))
                        {
                            _control.TopPlaceHolder = template;
                        }
                        else if (region.Name.EndsWith("B"))
                        {
                            _control.BottomPlaceHolder = template;
                        }
                    }
                }
            }
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            // base.CreateChildControls has the control build its children, and TwoRowLayout puts a
            // single Table at index 0 with one cell in each of its two rows.
            Table table = (Table)_control.Controls[0];
            if (table != null)
            {
                table.Rows[0].Cells[0].Attributes[DesignerRegion.DesignerRegionAttributeName] = "0";
                table.Rows[1].Cells[0].Attributes[DesignerRegion.DesignerRegionAttributeName] = "1";
            }
        }
    }
}
