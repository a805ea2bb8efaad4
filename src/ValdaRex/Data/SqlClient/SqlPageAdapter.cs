using System.Web.UI.Adapters;

using ValdaRex.Data.SqlClient;

namespace ValdaRex.Data.SqlClient
{
    /// <summary>
    /// A control adapter for rendering a web page that uses the custom SQL page state persister.
    /// </summary>
    public class SqlPageAdapter : PageAdapter
    {
        /// <summary>
        /// Gets the custom SQL state persister for the page adapter.
        /// </summary>
        public override System.Web.UI.PageStatePersister GetStatePersister()
        {
            // A new persister is made on each call, bound to the current page, so page state goes
            // through SqlPageStatePersister instead of the default hidden field.
            SqlPageStatePersister persister = new SqlPageStatePersister(this.Page);

            //Return the new custom page state persister.
            return persister;
        }
    }
}
