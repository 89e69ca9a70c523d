// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredString: holds its string plainly.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    public class ObscuredString
    {
        readonly string m_value;

        ObscuredString(string _value)
        {
            m_value = _value;
        }

        public static implicit operator ObscuredString(string _value)
        {
            return new ObscuredString(_value);
        }

        public static implicit operator string(ObscuredString _value)
        {
            return null == _value ? null : _value.m_value;
        }
    }
}
