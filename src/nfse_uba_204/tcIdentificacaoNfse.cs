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
	public partial class tcIdentificacaoNfse {
		private string numeroField;
		private tcCpfCnpj cpfCnpjField;
		private string inscricaoMunicipalField;
		private int codigoMunicipioField;

		[XmlElement(DataType = "nonNegativeInteger")]
		public string Numero {
			get {
				return numeroField;
			}
			set {
				numeroField = value;
			}
		}

		public tcCpfCnpj CpfCnpj {
			get {
				return cpfCnpjField;
			}
			set {
				cpfCnpjField = value;
			}
		}

		public string InscricaoMunicipal {
			get {
				return inscricaoMunicipalField;
			}
			set {
				inscricaoMunicipalField = value;
			}
		}

		public int CodigoMunicipio {
			get {
				return codigoMunicipioField;
			}
			set {
				codigoMunicipioField = value;
			}
		}
	}
}
