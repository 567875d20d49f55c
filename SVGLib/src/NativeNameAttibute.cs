using System;

namespace SVGLib
{
    /// <summary>
    /// Implement a new attribute inherit from Attrubute class
    /// A parameter is the name of property's native language name
    /// The sample is "Current User Language Property"
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NativeNameAttibute : Attribute
    {
        private string _nativeName;

        public NativeNameAttibute(string nativeName)
        {
            this._nativeName = nativeName;
        }
        /// <summary>
        /// Return the Native Name
        /// </summary>
        public string NativeName
        {
            get
            {
                return this._nativeName;
            }
        }
               
    }
}
