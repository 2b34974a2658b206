/*
 * Handles the main menu buttons. Each handler plays the click sound through SoundManager and then
 * hands off to a singleton for loading gameplay, rating, more games, buying, restoring, the
 * leaderboard or a reward video.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour

{

    public Image LoadingImage;
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the menu ads are requested first and the
    /// one-second wait then ends it.
    /// </summary>
    IEnumerator Start()
    {
        AdsManager.instance.ShowThisSceneAds(1);
        yield return new WaitForSeconds(1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlayButtonPressed()
    {
        // LoadScene takes effect after the current frame, so the loading image and click sound
        // below still run.
        SceneManager.LoadScene("GamePlay");
        LoadingImage.gameObject.SetActive(true);

        SoundManager.instance.OnButtonPressedSound();
    }
    public void Rateus()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.RateUs();
    }
    public void MoreGames()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.MoreGames();
    }
    public void NoAds()
    {
        SoundManager.instance.OnButtonPressedSound();
        // Buys whatever product sits first in nonConsumableProduct.
        IAPManager.instance.BuyThisProduct(IAPManager.instance.nonConsumableProduct[0]);
    }
    public void RestorePurcase()
    {
        SoundManager.instance.OnButtonPressedSound();
        IAPManager.instance.RestorePurchases();
    }
    public void LeaderBoard()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.FindObjectOfType<KTGameCenter>().ShowLeaderboard(null);
    }
    public void RewardVideo()
    {
        SoundManager.instance.OnButtonPressedSound();
        PluginManager.instance.ShowRewardVideo();
    }
}
