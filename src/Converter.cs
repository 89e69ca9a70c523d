using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parses one sheet cell into a field.
/// </summary>
public class Converter
{
    /// <summary>
    /// Enums by name (case ignored), bool as 1/0 or true/false, every other type (int, float,
    /// string...) through System.Convert with the invariant culture. A missing column or an empty cell leaves _target as it is; a cell that
    /// does not parse throws.
    /// </summary>
    public static void Convert<T>( ref T _target, Dictionary<string, string> _data, string _column )
    {
        if ( null == _data || !_data.ContainsKey( _column ) )
        {
            return;
        }

        string value = _data[_column];
        if ( string.IsNullOrEmpty( value ) )
        {
            return;
        }
        value = value.Trim();

        if ( typeof(T).IsEnum )
        {
            _target = (T)Enum.Parse( typeof(T), value, true );
        }
        else if ( typeof(bool) == typeof(T) )
        {
            _target = (T)(object)( "1" == value || ( "0" != value && bool.Parse( value ) ) );
        }
        else
        {
            _target = (T)System.Convert.ChangeType( value, typeof(T), CultureInfo.InvariantCulture );
        }
    }
}
