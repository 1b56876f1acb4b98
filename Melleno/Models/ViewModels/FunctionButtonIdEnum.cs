/*
 * Names eleven function buttons with no explicit values, so they are numbered 0 to 10 in
 * declaration order.
 */
namespace Melleno.Models.ViewModels
{
    public enum FunctionButtonIdEnum
    {
        Melleno_light,
        Report,
        Kapcsolati_halo,
        Cegelemzes,
        Cegkivonat,
        Cegtortenet,
        Merlegtar,
        Cegellenorzo,
        Iratjegyzek,
        Idovonal,
        Kapcsolattartasi_adatlap
    }
}
