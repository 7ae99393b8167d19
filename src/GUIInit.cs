/*
 * At Awake, points the NGUI reference atlas and three reference fonts at either the HD or the SD
 * assets. Widgets that use those references then draw with the set that matches the screen.
 */
using UnityEngine;

public class GUIInit : MonoBehaviour
{
    /// 引用的地方就早改
    public UIAtlas atlasGUIRef;
    public UIFont fontB1Ref;
    public UIFont fontB2Ref;
    public UIFont fontGRef;

    // Use this for initialization
    void Awake()
    {
        this.LoadAtlas();
    }

    private void LoadAtlas()
    {
        bool isSupportedHd = SHUtility.isHdSupported();

        string modeSuffix = (isSupportedHd) ? "HD" : "SD";
        // HD applies when either screen side exceeds the 960x640 design size; paths look like
        // AltasHD/GUI/GUI_HD or AltasSD/Font/Font_B1_SD.
        string atlasPath = (isSupportedHd) ? (SHConstant.pathAtlasHD) : (SHConstant.pathAtlasSD);

        this.atlasGUIRef.replacement = Resources.Load(atlasPath + "GUI/"   + "GUI_"    + modeSuffix, typeof(UIAtlas)) as UIAtlas;
        this.fontB1Ref.replacement   = Resources.Load(atlasPath + "Font/"  + "Font_B1_"+ modeSuffix, typeof(UIFont)) as UIFont;
        this.fontB2Ref.replacement   = Resources.Load(atlasPath + "Font/"  + "Font_B2_"+ modeSuffix, typeof(UIFont)) as UIFont;
        this.fontGRef.replacement    = Resources.Load(atlasPath + "Font/"  + "Font_G_" + modeSuffix, typeof(UIFont)) as UIFont;
    }
}
