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
	public partial class tcInfRps {
		private tcIdentificacaoRps identificacaoRpsField;
		private DateTime dataEmissaoField;
		private sbyte statusField;
		private tcIdentificacaoRps rpsSubstituidoField;
		private string idField;
		public tcIdentificacaoRps IdentificacaoRps {
			get {
				return identificacaoRpsField;
			}
			set {
				identificacaoRpsField = value;
			}
		}

		[XmlElement(DataType = "date")]
		public DateTime DataEmissao {
			get {
				return dataEmissaoField;
			}
			set {
				dataEmissaoField = value;
			}
		}

		public sbyte Status {
			get {
				return statusField;
			}
			set {
				statusField = value;
			}
		}

		public tcIdentificacaoRps RpsSubstituido {
			get {
				return rpsSubstituidoField;
			}
			set {
				rpsSubstituidoField = value;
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
