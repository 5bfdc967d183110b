/// <summary>
/// The game scene's UI manager.
/// </summary>
public class cUIManager_Game : cUIManagerBase<cUIManager_Game>
{
}
