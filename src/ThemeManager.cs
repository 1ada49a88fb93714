/*
 * Keeps the active color theme across scene loads. SetTheme rebuilds the id-to-color map from the
 * chosen Theme and broadcasts ChangeTheme so each ThemeItem recolors itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeManager : SingletonMono<ThemeManager>
{
    public List<Theme> themes;
    public List<string> ids;

    private Theme selectTheme;

    public ThemeType themeType;

    [SerializeField]
    public Dictionary<string, Color> idToCOlor = new Dictionary<string, Color>();

    public override void Awake()
    {
        base.Awake();

        SetTheme(0);

        DontDestroyOnLoad(gameObject);

       
    }

    void config() 
    {
        // Pairs ids[i] with colors[i]. The chosen theme needs at least ids.Count colors, and a
        // repeated id makes Dictionary.Add throw.
        idToCOlor.Clear();
        for (int i = 0; i < ids.Count; i++)
        {

            string key = ids[i];
            idToCOlor.Add(key, selectTheme.colors[i]);
        }

    }

    public void SetTheme(int index) 
    {
        selectTheme = themes[index];

        config();

        // Index 0 is Light, 1 is Middle, and any other index is Dark.
        if (index == 0) 
        {
            themeType = ThemeType.Light;
        }
        else if (index ==1)
        {
            themeType = ThemeType.Middle;
        }
        else 
        {
            themeType = ThemeType.Dark;
        }

        MonoSingleton<ModuleManager>.Instance.gameDataEvent.Dispatch(EventId.ChangeTheme);
       
    }

    public Color GetColorById(ThemeColorId themeColorId) 
    {
        string id = themeColorId.ToString();

        // Keys are ThemeColorId enum names; an id missing from ids returns black.
        if (idToCOlor.ContainsKey(id))
        {
            return idToCOlor[id];
        }


        return Color.black;
    }



}
