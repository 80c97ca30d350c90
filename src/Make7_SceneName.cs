/// <summary>
/// String constants naming the home and level scenes and three in-game scenes: Classic, Bigger and
/// Boom.
/// </summary>
public class Make7_SceneName
{
    public const string Home = "Home";
    public const string Level = "Level";
    public const string InGame_Classic = "Make7_Classic";
    public const string InGame_Bigger = "Make7_Bigger";
    public const string InGame_Boom = "Make7_Boom";
}
