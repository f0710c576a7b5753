using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace nfse_bratevia_uba_204 {
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[XmlType(Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd")]
	public enum tsUf {
		AC,
		AL,
		AM,
		AP,
		BA,
		CE,
		DF,
		ES,
		GO,
		MA,
		MG,
		MS,
		MT,
		PA,
		PB,
		PE,
		PI,
		PR,
		RJ,
		RN,
		RO,
		RR,
		RS,
		SC,
		SE,
		SP,
		TO,
	}
}
