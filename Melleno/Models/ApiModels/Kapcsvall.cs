/*
 * Holds ten int? values built on two roots, tulaj and cgjog. Each root combines with both roots
 * again, and every combination has an _eljaras partner. It also carries html text and a
 * KapcsvallCeg.
 */
using Newtonsoft.Json;

namespace Melleno.Models.ApiModels
{
    public class Kapcsvall
    {
        public int? tulaj { get; set; }

        public int? tulaj_tulaj { get; set; }
        public int? tulaj_tulaj_eljaras { get; set; }

        public int? tulaj_cgjog { get; set; }
        public int? tulaj_cgjog_eljaras { get; set; }

        public int? cgjog { get; set; }

        public int? cgjog_tulaj { get; set; }
        public int? cgjog_tulaj_eljaras { get; set; }

        public int? cgjog_cgjog { get; set; }
        public int? cgjog_cgjog_eljaras { get; set; }

        public string html { get; set; }

        public KapcsvallCeg ceg { get; set; }
    }

    /// <summary>
    /// The related company the html describes.
    /// </summary>
    public class KapcsvallCeg
    {
        /// <summary>
        /// The three identifiers ado, cegazon and nev are all kept as strings.
        /// </summary>
        public string ado { get; set; }
        public string cegazon { get; set; }
        public string nev { get; set; }
    }
}
