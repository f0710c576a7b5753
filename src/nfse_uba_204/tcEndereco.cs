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
	public partial class tcEndereco {
		private string enderecoField;
		private string numeroField;
		private string complementoField;
		private string bairroField;
		private int codigoMunicipioField;
		private tsUf ufField;
		private string cepField;
		public string Endereco {
			get {
				return enderecoField;
			}
			set {
				enderecoField = value;
			}
		}

		public string Numero {
			get {
				return numeroField;
			}
			set {
				numeroField = value;
			}
		}

		public string Complemento {
			get {
				return complementoField;
			}
			set {
				complementoField = value;
			}
		}

		public string Bairro {
			get {
				return bairroField;
			}
			set {
				bairroField = value;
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

		public tsUf Uf {
			get {
				return ufField;
			}
			set {
				ufField = value;
			}
		}

		public string Cep {
			get {
				return cepField;
			}
			set {
				cepField = value;
			}
		}
	}
}
