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
	public partial class tcDadosTomador {
		private tcIdentificacaoPessoaEmpresa identificacaoTomadorField;
		private string razaoSocialField;
		private object itemField;
		private tcContato contatoField;
		public tcIdentificacaoPessoaEmpresa IdentificacaoTomador {
			get {
				return identificacaoTomadorField;
			}
			set {
				identificacaoTomadorField = value;
			}
		}

		public string RazaoSocial {
			get {
				return razaoSocialField;
			}
			set {
				razaoSocialField = value;
			}
		}

		[XmlElement("Endereco", typeof(tcEndereco))]
		public object Item {
			get {
				return itemField;
			}
			set {
				itemField = value;
			}
		}

		public tcContato Contato {
			get {
				return contatoField;
			}
			set {
				contatoField = value;
			}
		}
	}
}
