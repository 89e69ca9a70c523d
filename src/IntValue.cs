/// <summary>
/// An int value of an entity, such as its HP.
/// </summary>
public class IntValue
{
    private int m_value = 0;

    public IntValue( int _value )
    {
        m_value = _value;
    }

    public int getValue
    {
        get { return m_value; }
    }

    public void SetValue( int _value )
    {
        m_value = _value;
    }
}
