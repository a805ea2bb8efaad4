namespace ValdaRex.Web.UI
{
	/// <summary>
	/// The type of state from an ICallbackEventHandler which should be handled by RadAjaxPanel
	/// </summary>
	public enum StateType
	{
		/// <summary>
		/// Using the ViewState. This requires modifying the controls on the serverside and using RaisePostBackEvent instead
		/// of RaiseCallbackEvent.
		/// </summary>
		ViewState,
		/// <summary>
		/// Using the ControlState. This allows for callbacks without modifying the controls on the serverside. Use this if
		/// you can't, won't or don't want modify your ICallbackEventHandler to store the state into the ViewState and you
		/// don't want to have a flip-flop implementation supporting both postbacks and async callbacks.
		/// </summary>
		ControlState
	}
}
