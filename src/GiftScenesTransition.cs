/*
 * Picks the scene that follows loading, the starter spin, or a relogin. It reads the cached
 * special_home and start_spin switches and the user's first_signup_user. special_home on leads to
 * the good-user scene named in AppConfig, off leads to MainScene, and first-signup users with
 * start_spin see StarterSpin first. currentScene records the last requested scene, so a relogin
 * change only swaps between the two home scenes.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using GiftNewwork;
using BaseCore.Singleton;
using GiftCore.Launch;

public class GiftScenesTransition : MonoBehaviour
{

    private static string LoadingScene = "GiftLoading";
    private static string MoneyUserScene = "MainScene";
    private static string StarterSpinScene = "StarterSpin";
    /// <summary>
    /// This is read from AppConfig in Start, so it stays null until Start has run.
    /// </summary>
    private string GoodUserScene;

    private string currentScene;
    // Use this for initialization
    void Start()
    {
        currentScene = LoadingScene;
        GoodUserScene = Singleton<AppConfig>.Instance.good_user_main_scene;
    }

    public void onLoadingAdsShowingCompleted()
    {
        bool special_home = Singleton<GiftConfigCache>.Instance.RemoteConfig.switchers_config.special_home;
        if (special_home)
        {
            // Example: with special_home true, first_signup_user 1 and start_spin true,
            // StarterSpin loads; with first_signup_user 0, the good-user scene loads.
            if (Singleton<GiftUserInfoCache>.Instance.CurrentUser.first_signup_user == 1 && Singleton<GiftConfigCache>.Instance.RemoteConfig.switchers_config.start_spin)
            {
                Singleton<Gift3LaunchEventHelper>.Instance.LogLaunch("StarterSpinScene");
                StartCoroutine(LoadSceneAsynly(StarterSpinScene));
            }
            else
            {
                Singleton<Gift3LaunchEventHelper>.Instance.LogLaunch("GoodUserScene");
                StartCoroutine(LoadSceneAsynly(GoodUserScene));
            }
        }
        else
        {
            Singleton<Gift3LaunchEventHelper>.Instance.LogLaunch("MoneyUserScene");
            StartCoroutine(LoadSceneAsynly(MoneyUserScene));
        }
    }

    public void onCompletedStartSpin()
    {
        // start_spin is not checked here; only special_home picks the home scene after the spin.
        bool special_home = Singleton<GiftConfigCache>.Instance.RemoteConfig.switchers_config.special_home;
        if (special_home)
        {
            Singleton<Gift3LaunchEventHelper>.Instance.LogFinishStarterSpin("GoodUserScene");
            StartCoroutine(LoadSceneAsynly(GoodUserScene));
        }
        else
        {
            Singleton<Gift3LaunchEventHelper>.Instance.LogFinishStarterSpin("MoneyUserScene");
            StartCoroutine(LoadSceneAsynly(MoneyUserScene));
        }
    }

    /*
      *  言论过好评之后，原生会刷新config，触发重新登录，unity更新config
      */
    public void onHomeConfigChangedAfterRelogin()
    {
        bool special_home = Singleton<GiftConfigCache>.Instance.RemoteConfig.switchers_config.special_home;

        // No switch happens during the starter spin; onCompletedStartSpin later reads the updated
        // special_home anyway.
        if (currentScene == StarterSpinScene)
        {
            return;
        }

        // Only moves between the two home scenes: Money to Good when special_home is on, Good to
        // Money when it is off.
        if (special_home && currentScene == MoneyUserScene)
        {
            Singleton<Gift3LaunchEventHelper>.Instance.LogAfterRelogin("GoodUserScene");
            StartCoroutine(LoadSceneAsynly(GoodUserScene));
        }
        else if (!special_home && currentScene == GoodUserScene)
        {
            Singleton<Gift3LaunchEventHelper>.Instance.LogAfterRelogin("MoneyUserScene");
            StartCoroutine(LoadSceneAsynly(MoneyUserScene));
        }
    }

    IEnumerator LoadSceneAsynly(string scenename)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(scenename);
        // The scene is recorded when the load starts, not when it finishes, so a relogin during
        // loading sees the target scene.
        currentScene = scenename;
        // The coroutine only waits for the load and does nothing after it completes.
        while (!operation.isDone)
        {
            yield return null;
        }
    }

}
