/*
 * Wraps a single image path string.
 */
namespace lorsaRa.Models
{
    public class ImagensProdutos
    {
        public string ImagePath { get; set; }
    }
}
