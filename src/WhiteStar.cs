/// <summary>
/// Effect subtype adding nothing beyond the inherited animator and sprite fields.
/// </summary>
public class WhiteStar : Effect
{
}
