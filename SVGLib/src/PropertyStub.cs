/*
 * Exposes one reflected property as a PropertyDescriptor, so that component-model consumers read
 * and write it through a PropertyInfo. The display name comes from a NativeNameAttibute when the
 * property carries one, and falls back to the property's own name. Category, description,
 * browsability and localizability are read straight from attributes on the PropertyInfo, not from
 * the attribute array given to the constructor. Reads swallow exceptions and return null, while
 * writes let them propagate.
 */
#region Using
using System;
using System.Reflection;
using System.ComponentModel;
#endregion
namespace SVGLib
{
    /// <summary>
    /// This class is used to localize
    /// </summary>
    class PropertyStub : PropertyDescriptor
    {
        // fields
        private PropertyInfo info;
        // constructor
        public PropertyStub(PropertyInfo propertyInfo, Attribute[] attrs)
            : base(propertyInfo.Name, attrs)
        {
            // Every override below goes through this PropertyInfo; the name and attributes given
            // to the base are not consulted again here.
            info = propertyInfo;
        }
        public override Type ComponentType
        {
            // ReflectedType is the type the PropertyInfo was obtained from, which can be a derived
            // type rather than the declaring one.
            get { return info.ReflectedType; }
        }
        public override bool IsReadOnly
        {
            // A property with no setter reports read-only, so editors should not offer to change
            // it.
            get { return !info.CanWrite; }
        }

        public override Type PropertyType
        {
            get { return info.PropertyType; }
        }
        public override bool CanResetValue(object component)
        {
            // Reset is never offered, which matches the empty ResetValue below.
            return false;
        }
        public override Object GetValue(Object component)
        {
            try
            {
                // The null index arguments mean only non-indexed properties are read correctly.
                return info.GetValue(component, null);
            }
            catch
            {
                // Any failure in the getter, such as the wrong component type, shows up as a null
                // value rather than an exception.
                return null;
            }

        }
        public override void ResetValue(Object component) { }
        public override void SetValue(Object component, Object value)
        {
            // Unlike GetValue, failures here reach the caller.
            info.SetValue(component, value, null);
        }
        public override bool ShouldSerializeValue(object component)
        {
            // Returning false tells designer serialization to skip this property's value.
            return false;
        }
        #region override properties
        public override string DisplayName
        {
            get
            {
                string retVal = "";
                if (info != null)
                {
                    // The lookup is by attribute type, so one NativeNameAttibute on the property
                    // decides the shown name.
                    NativeNameAttibute att = (NativeNameAttibute)Attribute.GetCustomAttribute(info, typeof(NativeNameAttibute));
                    if (att != null)
                    {
                        // The attribute was found
                        retVal = att.NativeName;
                    }
                    else
                    {
                        // No attribute was found, use the name of the property
                        retVal = info.Name;
                    }
                }
                return retVal;
            }
        }

        public override string Category
        {
            get
            {
                // Without a CategoryAttribute the result stays null.
                string retVal = null;
                if (info != null)
                {
                    CategoryAttribute att = (CategoryAttribute)Attribute.GetCustomAttribute(info, typeof(CategoryAttribute));
                    if (att != null)
                    {
                        // The attribute was found
                        retVal = att.Category;
                    }
                }
                return retVal;
            }
        }
        public override string Description
        {
            get
            {
                string retVal = null;
                if (info != null)
                {
                    DescriptionAttribute att = (DescriptionAttribute)Attribute.GetCustomAttribute(info, typeof(DescriptionAttribute));
                    if (att != null)
                    {
                        // The attribute was found
                        retVal = att.Description;
                    }
                }
                return retVal;
            }
        }
        public override bool IsBrowsable
        {
            get
            {
                // Properties stay visible unless a BrowsableAttribute says otherwise.
                bool retVal = true;
                if (info != null)
                {
                    BrowsableAttribute att = (BrowsableAttribute)Attribute.GetCustomAttribute(info, typeof(BrowsableAttribute));
                    if (att != null)
                    {
                        // The attribute was found
                        retVal = att.Browsable;
                    }
                }
                return retVal;
            }
        }
        public override bool IsLocalizable
        {
            get
            {
                // As with IsBrowsable, the default is true when no LocalizableAttribute is
                // present.
                bool retVal = true;
                if (info != null)
                {
                    LocalizableAttribute att = (LocalizableAttribute)Attribute.GetCustomAttribute(info, typeof(LocalizableAttribute));
                    if (att != null)
                    {
                        // The attribute was found
                        retVal = att.IsLocalizable;
                    }
                }
                return retVal;
            }
        }
        #endregion
    }
}
