/// <summary>
/// One to Six run from 0 to 5, so casting to int gives one less than the name. None, last, is no
/// level.
/// </summary>
public enum DoorLevel
{
    One,
    Two,
    Three,
    Four,
    Five,
    Six, 
    None,
}
