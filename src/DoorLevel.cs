/// <summary>
/// The numeric values run from 0 to 5, so casting to int gives one less than the name.
/// </summary>
public enum DoorLevel
{
    One,
    Two,
    Three,
    Four,
    Five,
    Six, 
}
