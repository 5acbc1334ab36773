/*
 * Picks the game language and loads the "load_game" scene. Dev builds show the picker and keep
 * this object alive across the load; MPC builds skip straight to loading. Each button stores its
 * language through Langs, hides both buttons and loads the scene.
 */
using UnityEngine;

public class SelectLang : MonoBehaviour {
    public bool SelectLangOn;
    public Langs.CurrentLang curLang;
    public GameObject EnglishBtn;
    public GameObject RussianBtn;



    /*
     * SINGLETON
     */

    private static SelectLang myInstance;
    public static SelectLang Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(SelectLang)) as SelectLang;
            }
            return myInstance;
        }
    }
	
    void Start()
    {
        // For any other build type SelectLangOn keeps its Inspector value.
        if (ModesManager.Instance.typeBuild == ModesManager.TypeBuild.Dev) SelectLangOn = true;
        if (ModesManager.Instance.typeBuild == ModesManager.TypeBuild.MPC) SelectLangOn = false;
        if (!SelectLangOn)
        {
            Load();
        }
        if (SelectLangOn)
        {
            DontDestroyOnLoad(this);
        }
    }



    public void English()
    {
        curLang = Langs.CurrentLang.English;
        Langs.Instance.DefineLang(curLang);
        Load();
    }



    public void Russian()
    {
        curLang = Langs.CurrentLang.Russian;
        Langs.Instance.DefineLang(curLang);
        Load();
    }



    private void Load()
    {
        EnglishBtn.SetActive(false);
        RussianBtn.SetActive(false);
        Application.LoadLevel("load_game");
    }
}
