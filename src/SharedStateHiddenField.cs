using System.Web.UI.WebControls;

namespace ValdaRex.Web.UI
{
    /// <summary>
    /// The hidden field that carries a control's shared state to and from the browser.
    /// </summary>
    public class SharedStateHiddenField : HiddenField
    {
    }
}
