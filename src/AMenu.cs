using UnityEngine;
using UnityEngine.UI;
using System;

public class AMenu : MonoBehaviour
{
    public static AMenu mInstance;

    public static float sttime;

    public static int ads_ctr = 1;

    private long old_time;

    public static string javaClass = "gamelib.GameApi";

    public void skip_reward(){}
    public void give_reward(){}

    private string[] control_game_obj_names = new string[]{ "Shop_001" };
    public void show_interstitial(long delay_time){
        Debug.Log("killer AMenu show_interstitial");
        if (delay_time_method(delay_time))
            MyAdvertisementManager.OnShowInnerAds(10);
    }
    public void show_video(long delay_time){
        Debug.Log("killer AMenu show_video");   
        if (delay_time_method(delay_time))
            MyAdvertisementManager.OnShowVideoAds();
    }

    private AndroidJavaObject currentActivity;

    private AndroidJavaClass UnityPlayer;

    private AndroidJavaObject context;

    private bool isDebug = false;

    void Start()
    {
        // The Java handles are set only on Android; showToastOnUiThread and ToAndroidClipBoard
        // rely on currentActivity being set here.
        if (Application.platform == RuntimePlatform.Android)
        {
            UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        }
    }

    public static void CreateInstance()
    {
        if (mInstance == null)
        {
            GameObject o = new GameObject("AMenu");
            mInstance = o.AddComponent<AMenu>();
            // Real time since startup at creation, unaffected by time scale.
            sttime = Time.realtimeSinceStartup;
            DontDestroyOnLoad(o);
            Debug.LogError("AMenu - CreateInstance - adsctr = " + ads_ctr);
        }
    }

    public void ToAndroidClipBoard(string s)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            input = s;
            currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(toClipBoardOnUiThread));
        }
    }

    private void toClipBoardOnUiThread()
    {
        AndroidJavaObject clipboard = context.Call<AndroidJavaObject>("getSystemService", "clipboard");
        AndroidJavaClass ClipData = new AndroidJavaClass("android.content.ClipData");
        AndroidJavaObject clip = ClipData.CallStatic<AndroidJavaObject>("newPlainText", "text", input);
        clipboard.Call("setPrimaryClip", clip);
    }

    private string toastString;

    private string input;

    public void showToastOnUiThread(string toastString)
    {
        Debug.Log("killer AMenu showToastOnUiThread:" + toastString);
        // Kept in a field because the runnable takes no arguments; a second call before the UI
        // thread runs overwrites the text.
        this.toastString = toastString;
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }

    private void showToast()
    {
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }

    private bool delay_time_method(long delay_time)
    {
        // Wall-clock milliseconds. Returns true at most once per delay_time; with old_time 1000
        // and delay 500, a call at 1400 gives false and one at 1600 gives true and moves old_time
        // to 1600.
        long current = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        if (current - old_time > delay_time)
        {
            old_time = current;
            return true;
        }

        return false;
    }

    private void showLog(string msg)
    {
        isDebug = true;
        if (isDebug)
            Debug.LogError(msg);
    }

    public void Update()
    {
        Debug.logger.logEnabled = true;

        // These run every frame, and GameObject.Find only finds active objects, so an object
        // turned back on by the game is hidden again next frame and one already hidden costs only
        // a failed lookup.
        set_obj_disable("Scene 1/LOD BUILDINGs/Banana shop");
        set_obj_disable("Scene 1/LOD BUILDINGs/Townhall");
        set_obj_disable("Scene 1/LOD BUILDINGs/Toys");
        set_obj_disable("Scene 1/LOD BUILDINGs/HOTDOG");
        set_obj_disable("Scene 1/ROOFS/roof burger");
        set_obj_disable("Scene 1/weapon shop/gunshop 3d text");
        set_obj_disable("World/Geometry/WORLD 13 LOD/LODS MODELS/Bar House");
        set_obj_disable("Scene 3 (Small town)/Police depart/Police depart");
        set_obj_disable("Canvas/Basic/BG_Bar/Social");
        set_obj_disable("Canvas/Privacy");
        set_obj_disable("Canvas/Cahacter Selection/Center/Image (2)");
        set_obj_disable("Canvas/Cahacter Selection/Center/Image (1)");
        set_obj_disable("User Interface/UI_Canvas/Pause Menu/Button_Tutorial");
        set_obj_disable("User Interface/UI_Canvas/PlayMenu/HUD/Mobile/iDude/APPS/Button_Cheats");
        set_obj_disable("User Interface/UI_Canvas/PlayMenu/HUD/Mobile/iDude/APPS/Coin_APP/Scroll View/Viewport/Content/Button_Coins_A");
        set_obj_disable("User Interface/UI_Canvas/PlayMenu/HUD/Mobile/iDude/APPS/Coin_APP/Scroll View/Viewport/Content/Button_Coins_D");
        set_obj_disable("User Interface/UI_Canvas/PlayMenu/HUD/Mobile/iDude/APPS/Coin_APP/Scroll View/Viewport/Content/Button_Coins_C");
        set_obj_disable("User Interface/UI_Canvas/PlayMenu/HUD/Mobile/iDude/APPS/Coin_APP/Scroll View/Viewport/Content/Button_Coins_B");
        set_obj_disable("User Interface/UI_Canvas/PlayMenu/HUD/Mobile/iDude/APPS/Coin_APP/Scroll View/Viewport/Content/Button_Remove Ads");
        foreach (string name in control_game_obj_names)
            set_obj_disable(name);

    }

    private void set_obj_disable(string obj_path)
    {
        // A path that matches nothing, as in a scene without that object, is skipped without
        // error.
        GameObject o = GameObject.Find(obj_path);
        if (o != null)
        { 
            o.SetActive(false);
        }
    }

    public void callVoidJavaMethod(string method, object[] pms){
        new AndroidJavaClass(javaClass).CallStatic(method, pms);
    }

    public bool callBoolJavaMethod(string method, object[] pms){
        return new AndroidJavaClass(javaClass).CallStatic<bool>(method, pms);
    }
    public int callIntJavaMethod(string method, object[] pms){
        return new AndroidJavaClass(javaClass).CallStatic<int>(method, pms);
    }

    Action<bool> callAction;
    public void onRewardSuccess()
    {
        Debug.Log("killer AMenu onRewardSuccess");
        // The callback is cleared after use, so a repeated success or failure notice reaches the
        // caller at most once.
        if (callAction != null)
            callAction(true);
        callAction = null;
    }

    public void onRewardFailed()
    {
        if (callAction != null)
            callAction(false);
        callAction = null;
    }

    public void showCenterAd()
    {
        Debug.Log("killer AMenu showCenterAd");
    }

    public void showVideo(Action<bool> callback)
    {
        Debug.Log("killer AMenu showVideo");
        // Only one callback is held, so a second showVideo before the result replaces the first
        // and it is never called.
        callAction = callback;  

        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // The object name lets the bridge address this component by name; it is "AMenu" when made
        // by CreateInstance.
        ilBridge.CallStatic("setVideoCompleteCallback", gameObject.name, "onRewardSuccess", "rewardId");

        MyAdvertisementManager.OnShowVideoAds();
    }

    public bool rateShowCenter(int adPoint)
    {
        return false;

    }

    public void showRateCenter(int adPoint)
    {
        Debug.Log("killer AMenu showRateCenter");
    }


    public void exitGame()
    {
        Debug.Log("killer AMenu exitGame");
        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // The activity is looked up again here, so exiting does not depend on Start having run.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        ilBridge.CallStatic("exit", activity);
    }
}

public class MyAdvertisementManager{
    public static bool isFirstInGame = true;   

    public static bool isShowBanner = false;

    public static GameObject watchVideoLogo;

    /// <summary>
    /// 插屏
    /// </summary>
    public static void OnShowInnerAds(int indexborder)
    {
        //1-->10%   5--->50%

        if (UnityEngine.Random.Range(0, 10) < indexborder)
        {
            AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ilBridge.CallStatic("mediaLoadInter");
        }
    }

    public static void OnShowBannerAds(bool istop)
    {

        Debug.Log("sasa--弹出Banner广告：" + istop.ToString());

        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        // istop is only logged; the bridge is always passed false.
        ilBridge.CallStatic("mediaLoadBanner", false);
    }

    //原生插屏
    public static void OnShowNativeAds(int indexborder)
    {
        Debug.Log("sasa--弹出原生插屏广告：" + indexborder);
        // With indexborder 10, as passed from MyGameManagerController, every call requests an ad.
        if (UnityEngine.Random.Range(0, 10) < indexborder)
        {
            AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
            ilBridge.CallStatic("mediaLoadInter");
        }
    }

    public static int OnGetMediaFlag()
    {
        return 0;
    }

    public static bool isTest = false;
    public static int num = 0;

    /// <summary>
    /// 视频广告
    /// </summary>
    public static void OnShowVideoAds()
    {
        Debug.Log("sasa--弹出视频广告：");
        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ilBridge.CallStatic("mediaLoadVideo");
    }

    public static void OnShowConfirmVideoAds()
    {
        Debug.Log("sasa--弹出视频广告：");
        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ilBridge.CallStatic("mediaLoadConfirmVideo");
    }


    public static void OnShowVideoAds(string id)
    {
        Debug.Log("sasa--弹出视频广告ID：" + id);
        AndroidJavaClass ilBridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
        ilBridge.CallStatic("mediaLoadVideo");
    }

    public static void testMeth()
    {
        Debug.Log("sasa--MyAdvertisement-- testMeth:");
    }

    public static void testMeth2()
    {
        Debug.Log("sasa--MyAdvertisement-- testMeth2:");
    }

    public static void testMeth3()
    {
        Debug.Log("sasa--MyAdvertisement-- testMeth3:");
    }
    public static void testMeth4()
    {
        Debug.Log("sasa--MyAdvertisement-- testMeth4:");
    }
    public static void testMeth5()
    {
        Debug.Log("sasa--MyAdvertisement-- testMeth5:");
    }
}

public class MyGameManagerController : MonoBehaviour
{
    private static MyGameManagerController instance;

    // Use this for initialization
    void Start()
    {
        Debug.Log("killer--MyGameManagerController--Start");
        instance = this;
    }

    /// <summary>
    /// 获得实例
    /// </summary>
    /// <returns>The instance.</returns>
    public static MyGameManagerController GetInstance()
    {
        if (instance == null)
        {
            Debug.Log("killer--MyGameManagerController--创建控制类");
            GameObject s = new GameObject();
            s.AddComponent<MyGameManagerController>();
            s.name = "MyGameManagerController";
            s.SetActive(true);
            UnityEngine.Object.DontDestroyOnLoad(s);
            return s.GetComponent<MyGameManagerController>();
        }
        else
        {
            return instance;
        }
    }


    private float curTime = 0;
    private float preTime = 0;

    private float lerpValue = 20;

    //原生广告
    private float mcurTime = 0;
    private float mpreTime = 0;
    private float lerpTime = 180;

	// Update is called once per frame
    void Update()
    {

        // Time.deltaTime follows time scale, so both timers stop while timeScale is 0.
        curTime += Time.deltaTime;
        // Fires on the first frame after more than 20 s of game time and again every 20 s after
        // that.
        if (curTime - preTime > lerpValue)
        {
            preTime = curTime;
            MyAdvertisementManager.OnShowBannerAds(false);
        }

        //原生插屏 
        mcurTime += Time.deltaTime;
        // Same scheme every 180 s; OnShowNativeAds(10) always passes its chance check.
        if (mcurTime - mpreTime > lerpTime)
        {
            mpreTime = mcurTime;
            MyAdvertisementManager.OnShowNativeAds(10);
        }
    }


}
