/*
 * Payload for a department log, pairing DP with a client number.
 */
namespace lorsaRa.Models
{
    public class LogDepartamentos
    {
        public int DP { get; set; }        
        public int Cliente { get; set; }
    }
}
