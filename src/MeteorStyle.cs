/// <summary>
/// Meteor kinds: normal first, so a fresh meteor is normal; slow is the big star.
/// </summary>
public enum MeteorStyle
{
    normal,
    special,
    slow
}
