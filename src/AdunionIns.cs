/*
 * Works as a singleton bridge to the current Android activity. On Start it fetches a server switch
 * value from Java, and while that value is nonzero it forwards banner and full-screen ad calls to
 * activity methods by name.
 */
using UnityEngine;

public class AdunionIns : MonoBehaviour
{
    AndroidJavaClass mJc;//所在原生脚本的类
    AndroidJavaObject mJo;//所在原生的对象
    public static AdunionIns Instance;
    /// <summary>
    /// Zero blocks every ad call below; any other value lets them through, but only 1 shows the
    /// banner automatically.
    /// </summary>
    public int serverValue = 1;
    void Start()
    {
       
        if (null == Instance)
        {
            Instance = this;
            InitAdunionInsCs();
        }
    }
    void updateValue(string points)
    {
        // int.Parse throws on text that is not a whole number, and then serverValue keeps its old
        // value.
        serverValue = int.Parse(points);
        if (serverValue == 1) { Instance.ShowBannerAdCs(); }
    }
    public void InitAdunionInsCs()
    {
        mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");//获取当前Activity
        serverValue = mJo.Call<int>("getServerVale", "tengxun");
        if (serverValue == 1) { Instance.ShowBannerAdCs(); }
    }
    public void ShowFullScreenAdCs()
    {
        if (serverValue==0) { return; }
       
        mJo.Call("showSpot");
    }
    public void desFullScreenAdCs()
    {
        if (serverValue==0) { return; }
        mJo.Call<bool>("closeSpot",0);
    }
    public void ShowBannerAdCs()
    {
        if (serverValue == 0) { return; }
        mJo.Call("showBanner");
    }
}
