namespace ValdaRex.Web.UI.Office2007
{
	/// <summary>
	/// The alignment of a DropDownMenu relative to its AttachmentControl
	/// </summary>
	public enum DropDownMenuAlignment
	{
		/// <summary>
		/// Align's the left edge of the DropDownMenu with the left edge of its AttachmentControl
		/// </summary>
		Left = 1,
		/// <summary>
		/// Align's the center of the DropDownMenu with the center of its AttachmentControl
		/// </summary>
		Center = 0,
		/// <summary>
		/// Align's the right edge of the DropDownMenu with the right edge of its AttachmentControl
		/// </summary>
		Right = 2
	}
}
