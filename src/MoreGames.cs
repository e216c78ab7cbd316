/// <summary>
/// On a click, shows the AppBrain offer wall; does nothing in the editor.
/// </summary>
public class MoreGames : UnityEngine.MonoBehaviour
{
    void OnClick()
    {
        if (UnityEngine.Application.isEditor) { return; }

        AppLift.AppBrain.GetAds().ShowOfferWall();

    }
}
