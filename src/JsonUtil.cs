using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Small JSON text form of the save data. Serialize takes dictionaries (string keys), lists,
/// strings, numbers, bools and null. Deserialize gives Dictionary&lt;string, object&gt; for objects,
/// List&lt;object&gt; for arrays, long for whole numbers, double for other numbers, string, bool and
/// null; text that is not JSON throws FormatException.
/// </summary>
public class JsonUtil
{
    string m_text;
    int m_pos;

    JsonUtil( string _text )
    {
        m_text = _text;
        m_pos = 0;
    }

    public static string Serialize( object _value )
    {
        StringBuilder sb = new StringBuilder();
        WriteValue( sb, _value );
        return sb.ToString();
    }

    public static object Deserialize( string _text )
    {
        JsonUtil parser = new JsonUtil( _text );
        object value = parser.ReadValue();
        parser.SkipSpace();
        if ( parser.m_pos != _text.Length )
        {
            throw new FormatException( "json: text after the value" );
        }
        return value;
    }

    static void WriteValue( StringBuilder sb, object _value )
    {
        if ( null == _value )
        {
            sb.Append( "null" );
        }
        else if ( _value is string )
        {
            WriteString( sb, (string)_value );
        }
        else if ( _value is bool )
        {
            sb.Append( (bool)_value ? "true" : "false" );
        }
        else if ( _value is float || _value is double || _value is decimal )
        {
            sb.Append( System.Convert.ToDouble( _value ).ToString( "R", CultureInfo.InvariantCulture ) );
        }
        else if ( _value is int || _value is long || _value is short || _value is byte || _value is Enum )
        {
            sb.Append( System.Convert.ToInt64( _value ).ToString( CultureInfo.InvariantCulture ) );
        }
        else if ( _value is IDictionary )
        {
            sb.Append( '{' );
            bool first = true;
            foreach ( DictionaryEntry entry in (IDictionary)_value )
            {
                if ( !first )
                {
                    sb.Append( ',' );
                }
                first = false;
                WriteString( sb, entry.Key.ToString() );
                sb.Append( ':' );
                WriteValue( sb, entry.Value );
            }
            sb.Append( '}' );
        }
        else if ( _value is IEnumerable )
        {
            sb.Append( '[' );
            bool first = true;
            foreach ( object item in (IEnumerable)_value )
            {
                if ( !first )
                {
                    sb.Append( ',' );
                }
                first = false;
                WriteValue( sb, item );
            }
            sb.Append( ']' );
        }
        else
        {
            WriteString( sb, _value.ToString() );
        }
    }

    static void WriteString( StringBuilder sb, string _value )
    {
        sb.Append( '"' );
        foreach ( char c in _value )
        {
            switch ( c )
            {
            case '"': sb.Append( "\\\"" ); break;
            case '\\': sb.Append( "\\\\" ); break;
            case '\n': sb.Append( "\\n" ); break;
            case '\r': sb.Append( "\\r" ); break;
            case '\t': sb.Append( "\\t" ); break;
            default:
                if ( c < ' ' )
                {
                    sb.Append( "\\u" ).Append( ( (int)c ).ToString( "x4" ) );
                }
                else
                {
                    sb.Append( c );
                }
                break;
            }
        }
        sb.Append( '"' );
    }

    void SkipSpace()
    {
        while ( m_pos < m_text.Length && char.IsWhiteSpace( m_text[m_pos] ) )
        {
            ++m_pos;
        }
    }

    char Next()
    {
        if ( m_pos >= m_text.Length )
        {
            throw new FormatException( "json: unexpected end" );
        }
        return m_text[m_pos++];
    }

    void Expect( string _word )
    {
        if ( string.CompareOrdinal( m_text, m_pos, _word, 0, _word.Length ) != 0 )
        {
            throw new FormatException( "json: unexpected text at " + m_pos );
        }
        m_pos += _word.Length;
    }

    object ReadValue()
    {
        SkipSpace();
        if ( m_pos >= m_text.Length )
        {
            throw new FormatException( "json: unexpected end" );
        }

        char c = m_text[m_pos];
        switch ( c )
        {
        case '{': return ReadObject();
        case '[': return ReadArray();
        case '"': return ReadString();
        case 't': Expect( "true" ); return true;
        case 'f': Expect( "false" ); return false;
        case 'n': Expect( "null" ); return null;
        }
        return ReadNumber();
    }

    Dictionary<string, object> ReadObject()
    {
        Dictionary<string, object> result = new Dictionary<string, object>();
        Next(); // {
        SkipSpace();
        if ( m_pos < m_text.Length && '}' == m_text[m_pos] )
        {
            ++m_pos;
            return result;
        }

        while ( true )
        {
            SkipSpace();
            if ( m_pos >= m_text.Length || '"' != m_text[m_pos] )
            {
                throw new FormatException( "json: a key must be a string" );
            }
            string key = ReadString();
            SkipSpace();
            if ( ':' != Next() )
            {
                throw new FormatException( "json: ':' expected" );
            }
            result[key] = ReadValue();
            SkipSpace();
            char c = Next();
            if ( '}' == c )
            {
                return result;
            }
            if ( ',' != c )
            {
                throw new FormatException( "json: ',' or '}' expected" );
            }
        }
    }

    List<object> ReadArray()
    {
        List<object> result = new List<object>();
        Next(); // [
        SkipSpace();
        if ( m_pos < m_text.Length && ']' == m_text[m_pos] )
        {
            ++m_pos;
            return result;
        }

        while ( true )
        {
            result.Add( ReadValue() );
            SkipSpace();
            char c = Next();
            if ( ']' == c )
            {
                return result;
            }
            if ( ',' != c )
            {
                throw new FormatException( "json: ',' or ']' expected" );
            }
        }
    }

    string ReadString()
    {
        StringBuilder sb = new StringBuilder();
        Next(); // "
        while ( true )
        {
            char c = Next();
            if ( '"' == c )
            {
                return sb.ToString();
            }
            if ( '\\' != c )
            {
                sb.Append( c );
                continue;
            }

            c = Next();
            switch ( c )
            {
            case 'n': sb.Append( '\n' ); break;
            case 'r': sb.Append( '\r' ); break;
            case 't': sb.Append( '\t' ); break;
            case 'b': sb.Append( '\b' ); break;
            case 'f': sb.Append( '\f' ); break;
            case 'u':
                if ( m_pos + 4 > m_text.Length )
                {
                    throw new FormatException( "json: bad \\u escape" );
                }
                sb.Append( (char)int.Parse( m_text.Substring( m_pos, 4 ), NumberStyles.HexNumber ) );
                m_pos += 4;
                break;
            default: sb.Append( c ); break;
            }
        }
    }

    object ReadNumber()
    {
        int start = m_pos;
        while ( m_pos < m_text.Length && 0 <= "+-0123456789.eE".IndexOf( m_text[m_pos] ) )
        {
            ++m_pos;
        }

        string number = m_text.Substring( start, m_pos - start );
        long whole;
        if ( long.TryParse( number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole ) )
        {
            return whole;
        }

        double real;
        if ( double.TryParse( number, NumberStyles.Float, CultureInfo.InvariantCulture, out real ) )
        {
            return real;
        }
        throw new FormatException( "json: bad value at " + start );
    }
}
