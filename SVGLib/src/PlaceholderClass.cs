/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using SVGLib;

namespace SVGLib
{
    public class PlaceholderClass
    {
        public PlaceholderClass()
        { 
         
        }
    }
}
