/// <summary>
/// Scene names whose enum values follow declaration order: Welcome is 0, AccountLogin is 1 and
/// MainScene is 2.
/// </summary>
public class SceneConfig
{
    public enum  SceneName
	{
		/*0*/Welcome /*1*/,AccountLogin /*2*/,MainScene
	}
}
