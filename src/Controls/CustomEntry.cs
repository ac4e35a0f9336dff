/*
 * Entry subclass adding no members; behaves exactly like Entry.
 */
using Xamarin.Forms;

namespace lorsaRa.Controls
{
    public class CustomEntry : Entry
    {
    }
}
