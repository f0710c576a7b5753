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
	public partial class tcInfPedidoCancelamento {
		private tcIdentificacaoNfse identificacaoNfseField;
		private sbyte codigoCancelamentoField;
		private string idField;
		public tcIdentificacaoNfse IdentificacaoNfse {
			get {
				return identificacaoNfseField;
			}
			set {
				identificacaoNfseField = value;
			}
		}

		public sbyte CodigoCancelamento {
			get {
				return codigoCancelamentoField;
			}
			set {
				codigoCancelamentoField = value;
			}
		}

		[XmlAttribute]
		public string Id {
			get {
				return idField;
			}
			set {
				idField = value;
			}
		}
	}
}
