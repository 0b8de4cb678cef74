/// <summary>
/// An animated gif; ZneGifLoader keeps a field of this type and calls none of its members.
/// </summary>
public class zneGifAnimation
{
}
