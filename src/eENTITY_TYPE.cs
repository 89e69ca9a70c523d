/// <summary>
/// Entity side. USER and PLAYER both name the player (stored as Int32 in the tables).
/// </summary>
public enum eENTITY_TYPE
{
    USER = 0,
    PLAYER = USER,
    MONSTER,
    OBJECT,
}
