/*
 * Shows the mission for the selected career level before play, and either starts that level or
 * slides the panel away. Begin records the level, sets career mode and advances the menu. It then
 * fades this panel and the main menu out and destroys itself a second later, so the 0.5 fade can
 * finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelObjectiveListener : MonoBehaviour
{
    public Text MissionText;
    public Text MissionText2;
    Image[] Images;
    Text[] Text;
    MainMenuListener mainMenu;
    FadeInOut fadeInOut;
    public Animator PanelAnimator;

    void Awake()
    {
        fadeInOut = GameObject.FindWithTag("Referrer").GetComponent<FadeInOut>();
        mainMenu = GameObject.FindWithTag("MainMenu").GetComponent<MainMenuListener>();
        Images = GetComponentsInChildren<Image>();
        Text = GetComponentsInChildren<Text>();
        MissionText.text = Constants.Hurdles_per_Level[UserPrefs.currentLevel];
        // Indices 0 to 2 are labelled as tutorial levels.
        if (UserPrefs.currentLevel == 0 || UserPrefs.currentLevel == 1 || UserPrefs.currentLevel == 2)
        {
            MissionText2.text = "Tutorial Level";
        }
        else
        {
            MissionText2.text = "Kill Fast To Earn 3 Stars";
        }
    }

    public void onBeginBtnClick()
    {
        UserPrefs.lastPlayedLevel = UserPrefs.currentLevel;
        Variables.currentModeType = Variables.ModeType.CAREERMODE;
        GameObject.FindGameObjectWithTag("MainMenu").GetComponent<LevelSelectionMenuListener>().glowImage.enabled = false;
        SingeltonBase<MenuManager>.Instance.SwitchNextMenu();
        fadeInOut.CrossFade(Text, Images, 0.0f, 0.5f);
        fadeInOut.CrossFade(mainMenu.Text, mainMenu.Images, 0.0f, 0.5f);
        Destroy(this.gameObject, 1.0f);
    }

    public void onCancelBtnClick()
    {
        PanelAnimator.SetBool("SlideOut", true);
        Destroy(this.gameObject,0.4f);
    }
}
