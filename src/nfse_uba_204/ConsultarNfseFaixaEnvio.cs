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
	[XmlRoot(Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd", IsNullable = false)]
	public partial class ConsultarNfseFaixaEnvio {
		private tcIdentificacaoPessoaEmpresa prestadorField;
		private ConsultarNfseFaixaEnvioFaixa faixaField;
		private string paginaField;
		public tcIdentificacaoPessoaEmpresa Prestador {
			get {
				return prestadorField;
			}
			set {
				prestadorField = value;
			}
		}

		public ConsultarNfseFaixaEnvioFaixa Faixa {
			get {
				return faixaField;
			}
			set {
				faixaField = value;
			}
		}

		[XmlElement(DataType = "nonNegativeInteger")]
		public string Pagina {
			get {
				return paginaField;
			}
			set {
				paginaField = value;
			}
		}
	}

	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[DesignerCategory("code")]
	[XmlType(AnonymousType = true, Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd")]
	[DebuggerStepThrough]
	public partial class ConsultarNfseFaixaEnvioFaixa {
		private string numeroNfseInicialField;
		private string numeroNfseFinalField;

		[XmlElement(DataType = "nonNegativeInteger")]
		public string NumeroNfseInicial {
			get {
				return numeroNfseInicialField;
			}
			set {
				numeroNfseInicialField = value;
			}
		}

		[XmlElement(DataType = "nonNegativeInteger")]
		public string NumeroNfseFinal {
			get {
				return numeroNfseFinalField;
			}
			set {
				numeroNfseFinalField = value;
			}
		}
	}
}
