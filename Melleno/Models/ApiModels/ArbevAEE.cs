namespace Melleno.Models.ApiModels
{
    /// <summary>
    /// Report sections the app receives but never reads.
    /// </summary>
    public class ArbevAEE
    {
    }

    public class Cegcsoport
    {
    }
}
