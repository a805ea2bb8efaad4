using System.Web.UI;

namespace ValdaRex.Web.UI
{
    /// <summary>
    /// Finds controls by ID anywhere below a control, through every naming container.
    /// </summary>
    public class ControlFinder
    {
        #region Methods

        #region Public

        /// <summary>
        /// Returns the first control below the source with the specified ID, searched depth first
        /// through every naming container, or null when there is none.
        /// </summary>
        /// <param name="source">The control whose descendants are searched.</param>
        /// <param name="id">The ID of the control to find.</param>
        public static Control FindUniqueControl(Control source, string id)
        {
            Control result = null;

            if (source != null && !string.IsNullOrEmpty(id))
            {
                foreach (Control control in source.Controls)
                {
                    if (control.ID == id)
                    {
                        result = control;
                    }
                    else
                    {
                        result = FindUniqueControl(control, id);
                    }

                    if (result != null)
                    {
                        break;
                    }
                }
            }

            return result;
        }
        #endregion
        #endregion
    }
}
