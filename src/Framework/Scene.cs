using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// Base of each scene's root behaviour (LoginScene, MainSceneScene, DungeonsScene). The scene
/// that woke last is the current one; waking also starts the module that loaded it.
/// </summary>
public class Scene : MonoBehaviour
{
    public static Scene Instance { get; private set; }

    /// <summary>
    /// The NGUI UI root of the scene; panels are shown under it.
    /// </summary>
    public Transform uiRoot2D;

    void Awake()
    {
        Instance = this;
        ModuleManager.instance.OnSceneAwake(this);
    }
}
