/// <summary>
/// Loading indicator, open while a request or an ad is out.
/// </summary>
public class cUI_Indicator : cUIBase
{
    public override void OnCreate()
    {
        base.OnCreate();

        _uiKey = eUIKey.INDICATOR;
    }
}
