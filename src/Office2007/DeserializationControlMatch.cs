using System;

namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// Type of item that the Deserializer should check against to determine if a Context item applies
	/// </summary>
	public enum DeserializationControlMatch
	{
		/// <summary>
		/// Uses the control's UniqueID
		/// </summary>
		/// <remarks>
		/// The safest of the two, but will build blank items for controls not currently nested in the ItemTemplate
		/// </remarks>
		UniqueID,
		/// <summary>
		/// Uses the control's ID
		/// </summary>
		/// <remarks>
		/// Less safe
		/// </remarks>
		ID
	}
}
