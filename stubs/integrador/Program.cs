// Stands in for the integrador NFS-e, the host program that loads this plug-in and hands it the
// BeltaroDMS's envios: a short example host that reads an envio from an XML file, calls the
// plug-in as the integrador does and prints its answer. Run it from this folder, where the
// integrador's settings file integrador_nfse.xml is.
using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;

namespace integrador
{
    /// <summary>
    /// Picks the operation from the first argument and reads the envio from the file named second;
    /// queries also get the third argument as the URL and a null certificate. Conversions are
    /// printed as serialized XML. Returns 0 on success, 1 with the message when a call throws, and
    /// 2 for an unknown operation.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
            plugins.plugin_bratevia_uba_204 plugin = new plugins.plugin_bratevia_uba_204();
            IPluginSolucao solucao = plugin;
            string resposta = "";
            try
            {
                switch (args.Length > 0 ? args[0] : "")
                {
                    case "Versao":
                        string versao = "", producao = "", homologacao = "";
                        solucao.Versao(ref versao);
                        solucao.RetornaURLs(ref producao, ref homologacao);
                        resposta = versao + "\n" + plugins.plugin_bratevia_uba_204.VersaoFormatada() + "\n" + producao + "\n" + homologacao;
                        break;
                    case "ConsultarLoteRps":
                        solucao.BeltaroConsultarLoteRps(Le<BeltaroConsultarLoteRpsEnvio>(args[1]), args[2], null, ref resposta);
                        break;
                    case "ConsultarNfseRps":
                        solucao.BeltaroConsultarNfseRps(Le<BeltaroConsultarNfseRpsEnvio>(args[1]), args[2], null, ref resposta);
                        break;
                    case "ConsultarNfse":
                        solucao.BeltaroConsultarNfse(Le<BeltaroConsultarNfseEnvio>(args[1]), args[2], null, ref resposta);
                        break;
                    case "EnviarLoteRps":
                        resposta = Escreve(plugin.ConverteEnviarLoteRpsEnvio(Le<BeltaroEnviarLoteRpsEnvio>(args[1])));
                        break;
                    case "CancelarNfse":
                        BeltaroCancelarNfseEnvio envio = Le<BeltaroCancelarNfseEnvio>(args[1]);
                        resposta = Escreve(plugin.ConverteCancelarNfseEnvio(envio));
                        if (args.Length > 2)
                            resposta += "\n" + plugin.ConverteCancelarNfseRespostaOrig(File.ReadAllText(args[2]), envio);
                        break;
                    default:
                        Console.Error.WriteLine("uso: integrador Versao | ConsultarLoteRps|ConsultarNfseRps|ConsultarNfse <envio.xml> <url> | EnviarLoteRps <envio.xml> | CancelarNfse <envio.xml> [resposta.xml]");
                        return 2;
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            Console.WriteLine(resposta);
            return 0;
        }

        private static T Le<T>(string arquivo)
        {
            using (FileStream stream = File.OpenRead(arquivo))
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        private static string Escreve(object dados)
        {
            StringWriter texto = new StringWriter();
            new XmlSerializer(dados.GetType()).Serialize(texto, dados);
            return texto.ToString();
        }
    }
}
