/*
 * Converts a value to a type, first unwrapping Nullable<T>, which Convert.ChangeType cannot target
 * directly.
 */
using System;

namespace Bridavex
{
    public static class GeneralUtil
    {
        public static object ChangeType(object Value, Type ConversionType)
        {
            return Convert.ChangeType(Value, Nullable.GetUnderlyingType(ConversionType) ?? ConversionType);
        }
    }
}
