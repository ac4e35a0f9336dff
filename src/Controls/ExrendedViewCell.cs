/*
 * Defines a ViewCell with a bindable SelectedBackgroundColor property, defaulting to
 * Color.Default, so the color can be set, styled or bound per cell from XAML.
 */
using Xamarin.Forms;

namespace lorsaRa.Controls
{
    public class ExrendedViewCell : ViewCell
    {
        public Color SelectedBackgroundColor
        {
            get => (Color)(GetValue(SelectedBackgroundColorProperty));
            set => SetValue(SelectedBackgroundColorProperty, value);
        }
        public static readonly BindableProperty SelectedBackgroundColorProperty =
           BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(ExrendedViewCell), Color.Default);
    }
}
