using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parses one sheet cell into a field.
/// </summary>
public class Converter
{
    /// <summary>
    /// int, float, bool (1/0 or true/false), string and enums by name (case ignored); other types
    /// through System.Convert. A missing column or an empty cell leaves _target as it is; a cell that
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
        else if ( typeof(int) == typeof(T) )
        {
            _target = (T)(object)int.Parse( value, CultureInfo.InvariantCulture );
        }
        else if ( typeof(float) == typeof(T) )
        {
            _target = (T)(object)float.Parse( value, CultureInfo.InvariantCulture );
        }
        else if ( typeof(bool) == typeof(T) )
        {
            _target = (T)(object)( "1" == value || ( "0" != value && bool.Parse( value ) ) );
        }
        else if ( typeof(string) == typeof(T) )
        {
            _target = (T)(object)value;
        }
        else
        {
            _target = (T)System.Convert.ChangeType( value, typeof(T), CultureInfo.InvariantCulture );
        }
    }
}
