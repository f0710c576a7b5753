/*
 * Declares the plug-in's enum for PIS/COFINS/CSLL retention under the NFS-e tpRetPisCofins
 * element. Each member has an explicit value from 0 to 9, so reordering the members would not
 * change their numeric values.
 */
namespace plugin_bratevia_uba_204
{
    public class ParamsRTC
    {
        /// <summary>
        /// Códigos nacionais da NFS-e para a retenção de PIS/COFINS/CSLL (tpRetPisCofins)
        /// </summary>
        public enum TSTipoRetPISCofins
        {
            NaoRetidos = 0,
            PisCofinsRetido = 1,
            PisCofinsNaoRetido = 2,
            PisCofinsCsllRetidos = 3,
            PisCofinsRetidosCsllNaoRetido = 4,
            PisRetidoCofinsCsllNaoRetido = 5,
            CofinsRetidoPisCsllNaoRetido = 6,
            PisNaoRetidoCofinsCsllRetidos = 7,
            PisCofinsNaoRetidosCsllRetido = 8,
            CofinsNaoRetidoPisCsllRetidos = 9
        }
    }
}
