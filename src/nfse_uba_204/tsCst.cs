using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace nfse_bratevia_uba_204 {
	[Serializable]
	[GeneratedCode("xsd", "4.8.3928.0")]
	[XmlType(Namespace = "http://nfe.uba.mg.gov.br/webservices/2.04/nfse_v204.xsd")]
	public enum tsCst {
		[XmlEnum("00")]
		Item00,
		[XmlEnum("01")]
		Item01,
		[XmlEnum("02")]
		Item02,
		[XmlEnum("03")]
		Item03,
		[XmlEnum("04")]
		Item04,
		[XmlEnum("05")]
		Item05,
		[XmlEnum("06")]
		Item06,
		[XmlEnum("07")]
		Item07,
		[XmlEnum("08")]
		Item08,
		[XmlEnum("09")]
		Item09,
	}
}
