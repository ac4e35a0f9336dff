/*
 * Display item holding a title, an image source and a description.
 */
using Xamarin.Forms;

namespace lorsaRa.Models
{
    public class MainModel
    {
        public string Title { get; set; }
        public ImageSource ImagePath { get; set; }
        public string Description { get; set; }
    }
}
