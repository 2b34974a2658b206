// Stand-in for the ad, store and leaderboard services: each call only logs what it did. The store
// answers that nothing was paid and restores nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
    public static AdsManager instance;

    void Awake() => instance = this;

    public void ShowThisSceneAds(int scene) => Debug.Log("Ads: shown for scene " + scene);

    public void RateUs() => Debug.Log("Ads: rate us page opened");

    public void MoreGames() => Debug.Log("Ads: more games page opened");
}

public class PluginManager : MonoBehaviour
{
    public static PluginManager instance;

    void Awake() => instance = this;

    public void ShowRewardVideo() => Debug.Log("Ads: reward video shown");
}

public class IAPManager : MonoBehaviour
{
    public static IAPManager instance;
    public string[] nonConsumableProduct;

    void Awake() => instance = this;

    public void BuyThisProduct(string product) => Debug.Log("Store: " + product + " not bought, nothing was paid");

    public void RestorePurchases() => Debug.Log("Store: nothing restored");
}

public class LeaderBoardSubmit : MonoBehaviour
{
    public static LeaderBoardSubmit Instance;

    void Awake() => Instance = this;

    public void _SubmitScoreLevelCompleted() => Debug.Log("Leaderboard: level complete score submitted");

    public void _SubmitScoreLevelFailed() => Debug.Log("Leaderboard: level failed score submitted");
}

public class KTGameCenter : MonoBehaviour
{
    public void ShowLeaderboard(string leaderboard) => Debug.Log("Leaderboard: shown");
}
