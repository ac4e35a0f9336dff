/*
 * Payload pairing Produto and Cliente numbers, posted by LogWhatsAppControl.AddLog.
 */
namespace lorsaRa.Models
{
    public class LogWhatsApp
    {
        public int Produto { get; set; }
        public int Cliente { get; set; }

    }
}
