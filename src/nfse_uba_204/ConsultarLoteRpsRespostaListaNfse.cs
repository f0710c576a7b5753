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
	[XmlType(AnonymousType = true, Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd")]
	public partial class ConsultarLoteRpsRespostaListaNfse {
		private tcCompNfse[] compNfseField;

		[XmlElement("CompNfse")]
		public tcCompNfse[] CompNfse {
			get {
				return compNfseField;
			}
			set {
				compNfseField = value;
			}
		}
	}
}
