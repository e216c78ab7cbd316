using UnityEngine;

/// <summary>
/// The loading screen's tips, set on the component as scene data. ShowNextTip puts them into the
/// UILabel on this object in turn, carrying on from load to load.
/// </summary>
public class LoadingTips : MonoBehaviour
{
    public string[] Tips;

    private static LoadingTips current;
    private static int nextTip;

    private void Awake()
    {
        current = this;
    }

    public static void ShowNextTip()
    {
        current.GetComponent<UILabel>().text = current.Tips[nextTip % current.Tips.Length];
        nextTip++;
    }
}
