/*
 * Recolors the Graphic on this object from the active theme, once on Awake and again on every
 * ChangeTheme event. It removes its listener on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeItem : MonoBehaviour
{
    public ThemeColorId themeColorId;
    private Graphic graphic;

    private void Awake()
    {

        // A Graphic component, such as an Image or Text, has to be on this GameObject, or Change
        // cannot set a color.
        graphic = GetComponent<Graphic>();

        MonoSingleton<ModuleManager>.Instance.gameDataEvent.AddEventListener(EventId.ChangeTheme,Change);

        // Applies the current theme right away. ThemeManager's Instance is read here, so that
        // manager has to have awakened first.
        Change("");
    }

    private void Start()
    {

    }

    void Change(string conetent) 
    {
        graphic.color = SingletonMono<ThemeManager>.Instance.GetColorById(themeColorId);
    }

    private void OnDestroy()
    {
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.RemoveEventListener(EventId.ChangeTheme, Change);
    }
}
