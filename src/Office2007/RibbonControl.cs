/*
 * Serves as the base for ribbon controls that always generate a client-side object and serialize
 * themselves as a RibbonControl XML element. Only Enabled is restored from XML.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace ValdaRex.Web.UI.Office2007
{
	public class RibbonControl : SharedStateWebControl
	{
		#region Constructors

		public RibbonControl()
			: base()
		{
		}
		#endregion

		#region Properties

		[DefaultValue(true)]
		[Description("Specifies whether a client-side button object is created.")]
		public override bool GenerateClientMember
		{
			get { return true; }
			// Assigning true does nothing. Assigning false throws, because the getter is fixed at
			// true.
			set
			{
				if (!value)
				{
					string err = "GenerateClientMember must be set to true for this control to function correctly.";
					throw new NotSupportedException(err);
				}
			}
		}
		#endregion

		#region Methods

		#region Public

		public virtual void Serialize(XmlWriter writer)
		{
			writer.WriteStartElement("RibbonControl");
			// Overrides of SerializeContent write inside this element and must add their
			// attributes before any child element.
			SerializeContent(writer);
			writer.WriteEndElement();
		}

		public virtual void Deserialize(XmlElement element)
		{
			if (element.HasAttribute("Enabled"))
			{
				string boolString = element.Attributes["Enabled"].Value;

				// Enabled is written as bool text such as "False", which Convert.ToBoolean reads
				// back; any other text throws a FormatException.
				this.Enabled = Convert.ToBoolean(boolString);
			}
		}
		#endregion
		#region Protected

		protected virtual void SerializeContent(XmlWriter writer)
		{
			writer.WriteAttributeString("Type", this.GetType().Name);
			writer.WriteAttributeString("ID", this.ID);
			writer.WriteAttributeString("UniqueID", this.UniqueID);
			writer.WriteAttributeString("Enabled", this.Enabled.ToString());
		}
		#endregion
		#endregion
	}
}
