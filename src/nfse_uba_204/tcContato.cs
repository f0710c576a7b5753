using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace nfse_bratevia_uba_204 {
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd")]
	public partial class tcContato {
		private string[] itemsField;
		private ItemsChoiceType[] itemsElementNameField;

		[XmlElement("Email", typeof(string))]
		[XmlElement("Telefone", typeof(string))]
		[XmlChoiceIdentifier("ItemsElementName")]
		public string[] Items {
			get {
				return itemsField;
			}
			set {
				itemsField = value;
			}
		}

		[XmlElement("ItemsElementName")]
		[XmlIgnore]
		public ItemsChoiceType[] ItemsElementName {
			get {
				return itemsElementNameField;
			}
			set {
				itemsElementNameField = value;
			}
		}
	}
}
