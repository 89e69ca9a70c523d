using System.Globalization;
using UnityEngine;

public class MathUtil
{
    /// <summary>
    /// Whole hours in _seconds, as text: 86400 gives "24".
    /// </summary>
    public static string GetHour( int _seconds )
    {
        return ( _seconds / 3600 ).ToString();
    }

    /// <summary>
    /// Distance on the ground plane; the height (y) is ignored.
    /// </summary>
    public static float GetDistance( Vector3 _a, Vector3 _b )
    {
        float x = _a.x - _b.x;
        float z = _a.z - _b.z;
        return Mathf.Sqrt( x * x + z * z );
    }

    public static bool IsInDistance( Vector3 _a, Vector3 _b, float _distance )
    {
        return GetDistance( _a, _b ) <= _distance;
    }

    /// <summary>
    /// Point at _t (0..1) on the curve from _p0 to _p2 bent towards _p1.
    /// </summary>
    public static Vector3 GetBezier3( Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t )
    {
        float u = 1.0f - _t;
        return _p0 * ( u * u ) + _p1 * ( 2.0f * u * _t ) + _p2 * ( _t * _t );
    }

    /// <summary>
    /// Digits grouped by thousands: 1234567 gives "1,234,567".
    /// </summary>
    public static string GetLongGoldString( long _value )
    {
        return _value.ToString( "N0", CultureInfo.InvariantCulture );
    }
}
