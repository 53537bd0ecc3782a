/*
 * Three update kinds coded 0 to 2; the default is productionCrude.
 */
namespace DalbeRa
{
    public enum updatetye
    {
        productionCrude = 0,
        originalcrude = 1,
        plateauoil = 2
    }
}
