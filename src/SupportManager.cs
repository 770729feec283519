/*
 * Backs the support and rating buttons by opening external pages: a store rating page, a form
 * page, or a prefilled support email. After each one it moves the game to the stage-confirm scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SupportManager : MonoBehaviour
{
    private string urlPath
    {
        get
        {
            return "https://play.google.com/store/apps/details?id=com.example.coffeeshop";
        }
    }

    private string urlPathFormTebakan
    {
        get
        {
            return "https://forms.example/guess-form";
        }
    }

    public void SendEmail()
    {
        // Opens the form page through LinkToKirimTebakan.
        LinkToKirimTebakan();
    }

    public void KirimEmail()
    {
        string email = "support@mail.example";
        string subject = MyEscapeURL("Coffee shop mail box");
        // The body starts with blank lines for the player's message, then appends the device
        // model, OS, name, type and unique identifier with fixed version and build text.
        string body = MyEscapeURL("\n\n\n\n________________\n Model: " + SystemInfo.deviceModel +
          "\n OS: " + SystemInfo.operatingSystem + "\n Name: " + SystemInfo.deviceName +
          "\n Type: " + SystemInfo.deviceType + "\n UID: " + SystemInfo.deviceUniqueIdentifier +
          "\n Game Version: " + "1.0" + "\n Build ID: " + "1" + " ");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);

        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
    }

    static string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void OnSendEmail()
    {
        LinkToKirimTebakan();
    }

    public void OnMoreGames()
    {
    }

    public void OnRateUs()
    {
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
        // The scene changes before the page opens, so the game is on the confirm screen when the
        // player returns.
        LinkToRatePage();
    }

    public void LinkToRatePage()
    {
        Application.OpenURL(urlPath);
    }

    public void LinkToKirimTebakan()
    {
        Application.OpenURL(urlPathFormTebakan);
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_CONFIRM);
    }
}
