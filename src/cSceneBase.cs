public enum eSceneID
{
    GameScene,
}

/// <summary>
/// Base of a scene's entry behaviour.
/// </summary>
public class cSceneBase : cMonoBehaviourBase
{
    protected eSceneID _sceneID = eSceneID.GameScene;
}
