using UnityEngine;

public class Utils {

    /// <summary>
    /// X = ResolutionWidth, Y = 800;
    /// </summary>
    public static float getX(float valX)
    {
        // Scales from an 800x480 layout. For example, 400 on a 1920-wide screen gives 960.
        float percVal = (valX / 800f) * 100f;
        return ((percVal / 100f) * Screen.width);
    }

    /// <summary>
    /// X = ResolutionHeight, Y = 480;
    /// </summary>
    public static float getY(float valY)
    {
        float percVal = (valY / 480f) * 100f;
        return ((percVal / 100f) * Screen.height);
    }

    /// <summary>
    /// Check "BACK" key pressed or not
    /// </summary>
    public bool isBackKeyPressed()
    {
        // True only on the frame Escape goes down.
        if (Input.GetKeyDown(KeyCode.Escape))
            return true;
        else
            return false;
    }

    /// <summary>
    /// Getting  (X INPUT VAL = Image width * 100 / actualScreenWidth) i.e percentage
    /// </summary>
    public static float percX(float valX)
    {
        // Same result as getX. Multiplying by 100 and dividing by 100 cancel out.
        float percVal = (valX / 800f) * 100f;
        return ((percVal / 100f) * Screen.width);
    }

    /// <summary>
    /// Getting  (Y INPUT VAL = Image Height * 100 / actualScreenHeight) i.e percentage
    /// </summary>
    public static float percY(float valY)
    {
        float percVal = (valY / 480f) * 100f;
        return ((percVal / 100f) * Screen.height);
    }
}
