/*
 * Subclass of Entry that adds no members; it behaves as a plain Entry.
 */
using Xamarin.Forms;

namespace AnimalTrace.Controls
{
    public class ExtendedEntry : Entry
    {
        public ExtendedEntry()
        {
        }
    }
}
