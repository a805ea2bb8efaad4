/*
 * Lays out content in three stacked rows, rendered as a div around a one-column table whose cells
 * hold the top, center and bottom templates parsed from inner markup. CreateChildControls builds
 * the table and instantiates each template into its cell. OnInit reaches it through
 * EnsureChildControls, so the table exists from Init on. At run time OnLoad then moves controls
 * from TopPlaceHolderControls, CenterPlaceHolderControls and BottomPlaceHolderControls into the
 * matching cells, using the same top, center, bottom row order.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.ComponentModel.Design;

namespace ValdaRex.Web.UI.Office2007
{
    [ParseChildren(true), ToolboxData("<{0}:ThreeRowLayout runat=\"server\"></{0}:ThreeRowLayout>")]
    [Designer(typeof(ValdaRex.Web.UI.Office2007.Design.ThreeRowLayoutDesigner))]
    public class ThreeRowLayout : WebControl
    {
        #region Variables

        private ITemplate _topPlaceHolder = null;
        private ITemplate _centerPlaceHolder = null;
        private ITemplate _bottomPlaceHolder = null;
        private ControlCollection _topPlaceHolderControls = null;
        private ControlCollection _centerPlaceHolderControls = null;
        private ControlCollection _bottomPlaceHolderControls = null;
        #endregion

        #region Constructors

        public ThreeRowLayout()
            : base()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Filled from an inner TopPlaceHolder element. With a single template instance, controls
        /// declared inside it can be reached as page members. When it is null, the top cell stays
        /// empty.
        /// </summary>
        [
        Browsable(false),
        DefaultValue(null),
        PersistenceMode(PersistenceMode.InnerProperty),
        TemplateInstance(TemplateInstance.Single)
        ]
        public virtual ITemplate TopPlaceHolder
        {
            get { return this._topPlaceHolder; }
            set { this._topPlaceHolder = value; }
        }

        [
        Browsable(false), DefaultValue(null)
        ]
        public ControlCollection TopPlaceHolderControls
        {
            get
            {
                // The collection is created on first read with this control as owner, so the
                // getter never returns null. Its controls reach the top cell only when OnLoad runs
                // AddRuntimeControls, which does not happen in design mode.
                if (_topPlaceHolderControls == null)
                {
                    _topPlaceHolderControls = new ControlCollection(this);
                }

                return _topPlaceHolderControls;
            }
        }

        [
        Browsable(false),
        DefaultValue(null),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public virtual ITemplate CenterPlaceHolder
        {
            get { return this._centerPlaceHolder; }
            set { this._centerPlaceHolder = value; }
        }

        [
        Browsable(false), DefaultValue(null)
        ]
        public ControlCollection CenterPlaceHolderControls
        {
            get
            {
                if (_centerPlaceHolderControls == null)
                {
                    _centerPlaceHolderControls = new ControlCollection(this);
                }

                return _centerPlaceHolderControls;
            }
        }

        [
        Browsable(false),
        DefaultValue(null),
        TemplateInstance(TemplateInstance.Single),
        PersistenceMode(PersistenceMode.InnerProperty)
        ]
        public virtual ITemplate BottomPlaceHolder
        {
            get { return this._bottomPlaceHolder; }
            set { this._bottomPlaceHolder = value; }
        }

        [
        Browsable(false), DefaultValue(null)
        ]
        public ControlCollection BottomPlaceHolderControls
        {
            get
            {
                if (_bottomPlaceHolderControls == null)
                {
                    _bottomPlaceHolderControls = new ControlCollection(this);
                }

                return _bottomPlaceHolderControls;
            }
        }
        #endregion

        #region Methods

        #region Public
        #endregion
        #region Protected

        /// <summary>
        /// Gets the markup text tag to the control should be rendered as.
        /// </summary>
        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Builds the table during Init so it already exists when OnLoad and AddRuntimeControls
            // index into Controls[0].
            this.EnsureChildControls();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Because we create a table inside the placeholders
            //at design time we don't need to create the runtime
            //template controls.
            if (!this.DesignMode)
            {
                AddRuntimeControls();
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a rebuild from adding a second table, because
            // AddRuntimeControls expects the table at Controls[0].
            Controls.Clear();

            Attributes.Add("class", "ribbonGroupBlock");

            //Create a table with three rows of one cell each.
            Table table = new Table();
            table.CellSpacing = 0;
            table.CellPadding = 0;
            TableRow tableRowA = new TableRow();
            TableRow tableRowB = new TableRow();
            TableRow tableRowC = new TableRow();

            TableCell cellA = new TableCell();
            cellA.Attributes.Add("class", "ribbonGroupBlockThird ribbonPart");
            TableCell cellB = new TableCell();
            cellB.Attributes.Add("class", "ribbonGroupBlockThird ribbonPart");
            TableCell cellC = new TableCell();
            cellC.Attributes.Add("class", "ribbonGroupBlockThird ribbonPart");

            tableRowA.Cells.Add(cellA);
            tableRowB.Cells.Add(cellB);
            tableRowC.Cells.Add(cellC);

            // Each template that is set is instantiated once into its own cell: top into row 0,
            // center into row 1 and bottom into row 2.
            if (TopPlaceHolder != null)
            {
                this.TopPlaceHolder.InstantiateIn(cellA);
            }

            if (CenterPlaceHolder != null)
            {
                this.CenterPlaceHolder.InstantiateIn(cellB);
            }

            if (BottomPlaceHolder != null)
            {
                this.BottomPlaceHolder.InstantiateIn(cellC);
            }

            table.Rows.Add(tableRowA);
            table.Rows.Add(tableRowB);
            table.Rows.Add(tableRowC);

            if (DesignMode)
            {
                // In design mode only, the table gets a fixed width of 8, which the int-to-Unit
                // conversion treats as pixels.
                table.Width = 8;
            }

            Controls.Add(table);
        }

        private void AddRuntimeControls()
        {
            // Relies on CreateChildControls having put the table first in Controls. If any other
            // control sat there, the as-cast would give null and the next line would throw.
            Table table = Controls[0] as Table;

            TableCell cellA = table.Rows[0].Cells[0];
            TableCell cellB = table.Rows[1].Cells[0];
            TableCell cellC = table.Rows[2].Cells[0];

            // Each collection's controls are added to their cell in collection order. An empty or
            // never-read collection adds nothing.
            foreach (Control placeHolderControl in TopPlaceHolderControls)
            {
                cellA.Controls.Add(placeHolderControl);
            }

            foreach (Control placeHolderControl in CenterPlaceHolderControls)
            {
                cellB.Controls.Add(placeHolderControl);
            }

            foreach (Control placeHolderControl in BottomPlaceHolderControls)
            {
                cellC.Controls.Add(placeHolderControl);
            }
        }
        #endregion
        #endregion
    }
}
