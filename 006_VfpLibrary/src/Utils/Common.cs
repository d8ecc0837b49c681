/*
 * Provides VFP-style general helpers: Transform turns a value into text, VarType and Type report a
 * runtime type name, IsNull and NVL handle nulls, and KeyBoard sends keystrokes to the active
 * window. Transform picks a rendering by the value's runtime type and recurses into collections.
 * For enum values it consults EnumMember attributes through two private reflection helpers that
 * perform the same member lookup.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Microsoft.VisualBasic;
using System.Text.Encodings;


namespace VfpLibrary.Utils
{
    public static class Common
    {
        /// <summary>
        /// Type checks run in order and the first matching case wins. Strings are not ICollection,
        /// so they fall through to the invariant conversion, and a null obj yields an empty string.
        /// </summary>
        public static string Transform(object obj ,string format = "")
        {
            if (obj is DateTime dateTime)
            {
                if (string.IsNullOrEmpty(format))
                {
                    format = "yyyy-MM-dd";
                }

                // ToString with a format but no culture uses the current culture for month names
                // and separators.
                return dateTime.ToString(format);
            }

            if (obj is DateTimeOffset offset)
            {
                if (string.IsNullOrEmpty(format))
                {
                    format = "yyyy-MM-dd";
                }

                return offset.ToString(format);
            }

            if (obj is bool boolean)
                return boolean ? "true" : "false";

            // Each element is transformed with the default format because format is not passed on;
            // a list holding 1, true and 2.5 becomes "1,true,2.5".
            if (obj is ICollection collection)
            {
                var values = new List<string>();

                foreach (var item in collection)
                    values.Add(Transform(item));
                
                return string.Join(",", values);
            }
            
            // Enum values carrying an EnumMember attribute return its Value; the others fall
            // through and yield the member name.
            if (obj is Enum && HasEnumMemberAttrValue(obj))
                return GetEnumMemberAttrValue(obj);
        
            return Convert.ToString(obj, System.Globalization.CultureInfo.InvariantCulture);
        }

        //---------------------------------------------------------------------
        private static bool HasEnumMemberAttrValue(object enumVal)
        {

            // Looks up the field whose name equals the enum value's text. Combined flag values
            // render as "A, B", match no member and report false.
            if (enumVal == null) throw new ArgumentNullException("enumVal");

            var enumType = enumVal.GetType();
            var memInfo = enumType.GetMember(enumVal.ToString() ?? throw new InvalidOperationException());
            var enumMemberAttr = memInfo.FirstOrDefault()?
                .GetCustomAttributes(false)
                .OfType<EnumMemberAttribute>()
                .FirstOrDefault();
            if (enumMemberAttr != null)
            {
                return true;
            }
            return false;

            
        }

        //---------------------------------------------------------------------
        private static string? GetEnumMemberAttrValue(object enumVal)
        {

            // Same lookup as HasEnumMemberAttrValue, but returns the attribute's Value; Transform
            // calls it only after that check succeeds.
            if (enumVal == null) throw new ArgumentNullException("enumVal");

            var enumType = enumVal.GetType();
            var memInfo = enumType.GetMember(enumVal.ToString() ?? throw new InvalidOperationException());
            var enumMemberAttr = memInfo.FirstOrDefault()?
                .GetCustomAttributes(false)
                .OfType<EnumMemberAttribute>()
                .FirstOrDefault();
            if (enumMemberAttr != null)
            {
                return enumMemberAttr.Value;
            }
            return null;

            
        }

        /// <summary>
        /// Returns the full type name, such as "System.Int32", or the text "null".
        /// </summary>
        public static string VarType(object oObj)
        {
            if(oObj == null) return "null";
            return oObj.GetType().ToString();
        }
        
        public static string Type(object oObj) => VarType(oObj);

        public static bool IsNull(object? oObj) => oObj == null;

        /// <summary>
        /// Returns the first non-null argument, or null when both are null.
        /// </summary>
        public static object? NVL(object? oExp1, object? oExp2)
        {
            if (oExp1 != null)
            {
                return oExp1;
            }
            else if (oExp1 == null && oExp2 != null)
            {
                return oExp2;
            }
            return null;
        }

        /// <summary>
        /// Any exception from SendKeys.Send is swallowed and reported as false.
        /// </summary>
        public static bool KeyBoard(string cKey)
        {
            try
            {
                SendKeys.Send(cKey);
                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
