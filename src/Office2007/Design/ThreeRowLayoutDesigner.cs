/*
 * Gives ThreeRowLayout three editable design-time regions, "A", "B" and "C", one per table row, so
 * its top, center and bottom templates can be edited in place. Initialize keeps the control,
 * CreateChildControls tags each row's first cell with a region index, GetDesignTimeHtml registers
 * the regions in that same order, and the two region-content methods move template markup between
 * the designer and the control's placeholder properties.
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
    /// <summary>
    /// Designer that exposes the top, center and bottom templates of ThreeRowLayout as editable
    /// regions named "A", "B" and "C".
    /// </summary>
    public class ThreeRowLayoutDesigner : CompositeControlDesigner
    {
        #region Constructors

        public ThreeRowLayoutDesigner()
            : base()
        {
        }
        #endregion

        /// <summary>
        /// Set by Initialize and read by every other method, so Initialize has to run before any of
        /// them.
        /// </summary>
        private ThreeRowLayout _control = null;

        public override bool AllowResize
        {
            // Lets the designer resize the control on the design surface.
            get { return true; }
        }

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // The cast throws InvalidCastException for any component that isn't a ThreeRowLayout.
            _control = (ThreeRowLayout)component;
        }

        public override string GetDesignTimeHtml(DesignerRegionCollection regions)
        {
            // The order the regions are added must match the designer-region indexes "0", "1" and
            // "2" set on the cells.
            regions.Add(new EditableDesignerRegion(this, "A", false));
            regions.Add(new EditableDesignerRegion(this, "B", false));
            regions.Add(new EditableDesignerRegion(this, "C", false));

            // The base call renders the control, whose cells already carry the region indexes from
            // CreateChildControls.
            return base.GetDesignTimeHtml();
        }

        public override string GetEditableDesignerRegionContent(EditableDesignerRegion region)
        {
            string content = string.Empty;

            // With no designer host the region shows as empty.
            IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
            if (designerHost != null)
            {
                // GetTemplate needs the exact region name, so any other name gives null and empty
                // content.
                ITemplate template = GetTemplate(region.Name);

                if (template != null)
                {
                    // Turns the template back into markup for the designer to show.
                    content = ControlPersister.PersistTemplate(template, designerHost);
                }
            }

            // Returns an empty string, not null, when there is no host, no matching region or no
            // template.
            return content;
        }

        public override void SetEditableDesignerRegionContent(EditableDesignerRegion region, string content)
        {
            // Null content leaves every template unchanged.
            if (content != null)
            {
                IDesignerHost designerHost = (IDesignerHost)Component.Site.GetService(typeof(IDesignerHost));
                if (designerHost != null)
                {
                    //Try to persist the template back again.
                    ITemplate template = ControlParser.ParseTemplate(designerHost, content);

                    // A null template from the parse leaves the current template in place.
                    if (template != null)
                    {
                        // Unlike GetTemplate, this matches the region name by its ending, so any
                        // name ending in "A" sets the top template.
                        if (region.Name.EndsWith("A"))
                        {
                            _control.TopPlaceHolder = template;
                        }
                        else if (region.Name.EndsWith("B"))
                        {
                            _control.CenterPlaceHolder = template;
                        }
                        else if (region.Name.EndsWith("C"))
                        {
                            _control.BottomPlaceHolder = template;
                        }
                    }
                }
            }
        }

        protected override void CreateChildControls()
        {
            // The base call builds the control's children first, so the table exists before its
            // cells are marked.
            base.CreateChildControls();

            // Cells 0, 1 and 2 belong to regions "A", "B" and "C".
            Table table = (Table)_control.Controls[0];
            // The control's first child must be a Table with at least three rows, each having a
            // cell, or the cast or the indexing throws.
            for (int x = 0; x < 3; x++)
            {
                // x.ToString() gives "0", "1" and "2", which are the indexes of regions "A", "B"
                // and "C" in the order GetDesignTimeHtml adds them.
                table.Rows[x].Cells[0].Attributes[DesignerRegion.DesignerRegionAttributeName] = x.ToString();
            }
        }

        /// <summary>
        /// Returns the template of the named region, or null for any other name.
        /// </summary>
        private ITemplate GetTemplate(string regionName)
        {
            ITemplate template = null;

            if (regionName == "A")
            {
                template = _control.TopPlaceHolder;
            }
            else if (regionName == "B")
            {
                template = _control.CenterPlaceHolder;
            }
            else if (regionName == "C")
            {
                template = _control.BottomPlaceHolder;
            }

            return template;
        }
    }
}
