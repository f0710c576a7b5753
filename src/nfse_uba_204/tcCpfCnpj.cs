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
	public partial class tcCpfCnpj {
		private string itemField;
		private ItemChoiceType itemElementNameField;

		[XmlElement("Cnpj", typeof(string))]
		[XmlElement("Cpf", typeof(string))]
		[XmlChoiceIdentifier("ItemElementName")]
		public string Item {
			get {
				return itemField;
			}
			set {
				itemField = value;
			}
		}

		[XmlIgnore]
		public ItemChoiceType ItemElementName {
			get {
				return itemElementNameField;
			}
			set {
				itemElementNameField = value;
			}
		}
	}
}
