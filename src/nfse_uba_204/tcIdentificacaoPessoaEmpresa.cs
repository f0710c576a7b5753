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
	public partial class tcIdentificacaoPessoaEmpresa {
		private tcCpfCnpj cpfCnpjField;
		private string inscricaoMunicipalField;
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
	}
}
