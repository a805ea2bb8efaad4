using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace ValdaRex.Web.UI.Tests
{
    /// <summary>
    /// A page whose controls are built in code, run through its whole life cycle for one GET.
    /// </summary>
    public class TestPage : Page
    {
        private readonly Action<Page> _build;

        private TestPage(Action<Page> build)
        {
            this._build = build;
        }

        /// <summary>
        /// Builds the page's controls, processes the request and returns the rendered HTML.
        /// </summary>
        public static string Render(Action<Page> build)
        {
            StringWriter output = new StringWriter();
            HttpRequest request = new HttpRequest("Default.aspx", "http://localhost/Default.aspx", string.Empty);
            new TestPage(build).ProcessRequest(new HttpContext(request, new HttpResponse(output)));
            return output.ToString();
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this._build(this);
        }
    }

    /// <summary>
    /// A template that places the given controls.
    /// </summary>
    public class Template : ITemplate
    {
        private readonly Control[] _controls;

        public Template(params Control[] controls)
        {
            this._controls = controls;
        }

        public void InstantiateIn(Control container)
        {
            foreach (Control control in this._controls)
            {
                container.Controls.Add(control);
            }
        }
    }
}
