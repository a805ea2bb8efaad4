namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// Describes how deserialization Contexts apply to the current request
	/// </summary>
	public enum DeserializationPageMatch
	{
		/// <summary>
		/// Applies to any page
		/// </summary>
		Any,
		/// <summary>
		/// Matches the current request's PageRequest.LocalPath
		/// </summary>
		PageUrl,
		/// <summary>
		/// Matches the current request's PageRequest.RequestExecutionContext.Path
		/// </summary>
		FullUrl
	}
}
