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
	public partial class tcLoteRps {
		private string numeroLoteField;
		private tcIdentificacaoPessoaEmpresa prestadorField;
		private int quantidadeRpsField;
		private tcDeclaracaoPrestacaoServico[] listaRpsField;
		private string idField;
		private string versaoField;

		[XmlElement(DataType = "nonNegativeInteger")]
		public string NumeroLote {
			get {
				return numeroLoteField;
			}
			set {
				numeroLoteField = value;
			}
		}

		public tcIdentificacaoPessoaEmpresa Prestador {
			get {
				return prestadorField;
			}
			set {
				prestadorField = value;
			}
		}

		public int QuantidadeRps {
			get {
				return quantidadeRpsField;
			}
			set {
				quantidadeRpsField = value;
			}
		}

		[XmlArrayItem("Rps", IsNullable = false)]
		public tcDeclaracaoPrestacaoServico[] ListaRps {
			get {
				return listaRpsField;
			}
			set {
				listaRpsField = value;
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

		[XmlAttribute]
		public string versao {
			get {
				return versaoField;
			}
			set {
				versaoField = value;
			}
		}
	}
}
