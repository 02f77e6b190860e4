/*
 * Keeps one persistent controller across scene loads and routes every scene change through a
 * loading screen. Each goto method records a numeric state, shows the loading screen and passes it
 * changeScene along with the scene name. When a scene finishes loading, OnLevelLoaded re-runs the
 * screen sizing and tells the loading screen to complete its animation. stopUpdate and startUpdate
 * pause and resume play through Time.timeScale and sound muting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CMain : MonoBehaviour 
{
    public static bool s_bAudioActive = true;
    public static bool s_bPanActive = true;
    public static bool s_bFirstTimePlay = true;
    public static string s_szLang = CLang.LANGUAGE_0;
    public static CMain s_oMain;
    
    private int _iState;
    
    private GameObject _oLoadingScreen;
    
    /// <summary>
    /// A second instance is destroyed and returns early, so only the first one subscribes to
    /// sceneLoaded and the handler runs once per load.
    /// </summary>
    void Awake()
    {
        if (s_oMain == null)
        {
            s_oMain = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        
        _iState = 0;
        screen_manager.sizeHandler();
        Application.targetFrameRate = 60;

        // Requires a child named exactly LoadingScreen; if there is none, .gameObject throws a
        // NullReferenceException.
        _oLoadingScreen = transform.Find("LoadingScreen").gameObject;
        SceneManager.sceneLoaded += OnLevelLoaded;
        
        if (s_bFirstTimePlay)
        {
        	// Lowercases the SystemLanguage name, so Italian becomes "italian". setLanguage then
        	// replaces s_szLang with "english" for any name it does not list.
        	s_szLang = Application.systemLanguage.ToString().ToLower();
        	CLang.setLanguage(s_szLang);
    	}
    }

    public void gotoMenu()
    {
        // States: 0 before any change, 1 menu, 2 mode_menu, 3 klondike_mode, 4 klondike_game, 5
        // spider_mode, 6 spider_game, 7 freecell_game.
        _iState = 1;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"menu"});
    }
    
    public void gotoModeMenu()
    {
        _iState = 2;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"mode_menu"});
    }
    
    public void gotoKlondikeMode()
    {
        _iState = 3;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"klondike_mode"});
    }
    
    public void gotoKlondikeGame()
    {
        _iState = 4;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"klondike_game"});
    }
    
    public void gotoSpiderMode()
    {
        _iState = 5;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"spider_mode"});
    }
    
    public void gotoSpiderGame()
    {
        _iState = 6;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"spider_game"});
    }
    
    public void gotoFreecellGame()
    {
        _iState = 7;
        _oLoadingScreen.SetActive(true);
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().playAnimation(changeScene, new object[]{"freecell_game"});
    }

    public void changeScene(object[] aParam)
    {
        // aParam[0] must be a string scene name; any other type throws an InvalidCastException.
        SceneManager.LoadScene((string)aParam[0]);
    }
    
    public int getState()
    {
        return _iState;
    }
    
    public void setState(int iState)
    {
        _iState = iState;
    }
    
    public void stopUpdate()
    {
        Time.timeScale = 0;
        CSoundManager.s_oSoundManager.muteAllSounds(true);
    }

    public void startUpdate()
    {
        Time.timeScale = 1;
        // Unmutes only when audio is enabled, so audio the player has turned off stays muted after
        // resuming.
        CSoundManager.s_oSoundManager.muteAllSounds(!s_bAudioActive);
    }
    
    private void showLoadingScreen()
    {
        _oLoadingScreen.SetActive(true);
    }
    
    private void OnLevelLoaded(Scene scene, LoadSceneMode mode)
    {
        screen_manager.sizeHandler();
        _oLoadingScreen.transform.GetComponent<CLoadingScreen>().completeAnimation();
    }
}
