/// <summary>
/// Player preferences: the toggles isBG, isSound and isShake, all true by default, plus three
/// contact strings.
/// </summary>
public class Settings
{
    public bool isBG = true;

    public bool isSound = true;

    public bool isShake = true;

    public string suggestions = "feedback@studio.example";
    public string privacy = "https://app.studio.example/game/privacy.html";
    public string user = "http://app.studio-cn.example/game/user.html ";

}
