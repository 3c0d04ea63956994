/*
 * Backs the out-of-coins popup. On Awake it counts unlocked players and uses that count to pick
 * one of two price labels, with a matching purchase package. Get More sends the player to the
 * store. It first destroys the menu the popup was opened from, read from GameManager's previous
 * state, and re-enters that state so it is the last state set before STORE. Cancel and Buy close
 * the popup and return to the previous state.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelOutofCoinsListener : MonoBehaviour
{
    public Text buy_price;
    int count;

    void Awake()
    {
        // count starts at 0 and Awake runs once per instance, so count equals the number of true
        // entries. Two unlocked players give 2 and the lower price label.
        for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
        {
            if (UserPrefs.playerUnlockArray[i]) { count++; }
        }

        if (count > 1 )
        {
            buy_price.text = "$0.99 ?";
        }
        else
        {
            buy_price.text = "$2.99 ?";
        }
    }

    public void OnHomeBtnClick()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.MAINMENU);
		Application.LoadLevel("MenuScene");
    }

    public void OnCancelBtnClick()
    {
        Close();
    }

    public void onBuyBtnClick()
    {
        // Must stay in step with the label chosen in Awake: a count above 1 buys the package shown
        // by the first label, otherwise the second.
        if (count > 1)
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.war.dragon.package2");
        }
        else
        {
            SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.war.dragon.package1");
        }
        
        Close();
    }

    public void OnGetMoreBtnClick()
    {
        // Each branch destroys the menu that opened the popup, sets that state again and then sets
        // STORE. The crash and time-over branches also log a store event, and some branches
        // destroy this popup by tag while others leave it.
        if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.CRASHED)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:LevelCrash:Store");
            Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.CRASHED);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.TIMEOVER)
        {
            SingeltonBase<GAManager>.Instance.LogDesignEvent("PlayArea:LevelTimeUp:Store");
            Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.TIMEOVER);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.VEHICLESELECTIONMENU)
        {
            Destroy(GameObject.FindWithTag("VehicleSelectionMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.VEHICLESELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EPISODEMENU)
        {
            Destroy(GameObject.FindWithTag("EpisodeMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.EPISODEMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.LEVELSELECTIONMENU)
        {
            Destroy(GameObject.FindWithTag("LevelSelectionMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.LEVELSELECTIONMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.EVOLVEMENU)
        {
            Destroy(GameObject.FindWithTag("EvolveMenu"));
            Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.EVOLVEMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else if (SingeltonBase<GameManager>.Instance.GetPreviousGameState() == GameManager.GameState.FAMILYMENU)
        {
            Destroy(GameObject.FindWithTag("FamilyMenu"));
            Destroy(GameObject.FindWithTag("LevelOutOfCoins"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.FAMILYMENU);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
        else
        {
            // Unknown origin: this popup and the MainMenu object are both destroyed before the
            // store opens.
            Destroy(gameObject);
            Destroy(GameObject.FindWithTag("MainMenu"));
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,GameManager.GameState.STORE);
        }
    }

    public void Close()
    {
        // Destroy takes effect at the end of the frame, so the state change below still runs.
        Destroy(gameObject);
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND,SingeltonBase<GameManager>.Instance.GetPreviousGameState());
    }
}
