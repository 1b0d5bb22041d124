using UnityEngine;
public enum ScreenRatio { RatioUnset, Ratio32, Ratio43, Ratio169, Ratio1610 }


public static class Device
{

    /// <summary>
    /// Cached on the first read of any property. Every branch of RefreshAspectRatio sets a ratio,
    /// so later screen size changes are never picked up.
    /// </summary>
    private static float screenAspectRaw = 0;
    private static float uiRange = 0;
    private static ScreenRatio screenAspect = ScreenRatio.RatioUnset;
    public static ScreenRatio ScreenAspect {
        get {
            if(screenAspect == ScreenRatio.RatioUnset) {
                RefreshAspectRatio();
            }
            return screenAspect;
        }
    }

    /// <summary>
    /// Returns the screen aspect ratio as a float value. Especially useful for scaling
    /// areas that are dependent on the width/height ratio, especially UI etc. Higher value = bigger width.
    /// res 1200 x 1024 => 1200.0f/1024.0f = 1.171875f
    /// </summary>
    /// <value>The screen aspect raw.</value>
    public static float ScreenAspectRaw {
        get {
            if(screenAspect == ScreenRatio.RatioUnset) {
                RefreshAspectRatio();
            }
            return screenAspectRaw;
        }
    }

    /// <summary>
    /// Use this value to scale ui/text/etc that is dependent on the screen aspect ratio.
    /// All resolutions are regarded as the wider side over the most narrow, even in portrait mode.
    /// e.g. both 640 x 960 and 960 x 640 = 960.0f / 640.0f = 1.5f;
    /// This parameter exists too to help scaling bg images etc, uniformly from either edge of the screen.
    /// </summary>
    /// <value>The user interface range.</value>
    public static float UIRange {
        get {
            if(screenAspect == ScreenRatio.RatioUnset) {
                RefreshAspectRatio();
            }
            return uiRange;
        }
    }


    static void RefreshAspectRatio()
    {
        // Always the wider side over the narrower, so never below 1. A square screen gives 1.
        screenAspectRaw = Screen.width > Screen.height ? (float) Screen.width / (float) Screen.height : (float) Screen.height / (float) Screen.width;
        // Portrait gives the reciprocal: 640 x 960 gives 1/1.5 ≈ 0.667, while 960 x 640 gives 1.5.
        uiRange = Screen.width > Screen.height ? screenAspectRaw : 1.0f / screenAspectRaw;

        screenAspect = ScreenRatio.RatioUnset;
        // Anything under 1.32 also falls back to Ratio43. For example, 1.333 gives Ratio43, 1.5
        // gives Ratio32, 1.6 gives Ratio1610 and 1.78 gives Ratio169.
        if (screenAspectRaw >= 1.32f && screenAspectRaw <= 1.49f) {
            screenAspect = ScreenRatio.Ratio43;
        } else if(screenAspectRaw > 1.49f && screenAspectRaw <= 1.59f) {
            screenAspect = ScreenRatio.Ratio32;
        } else if(screenAspectRaw > 1.59f && screenAspectRaw <= 1.74f) {
            screenAspect = ScreenRatio.Ratio1610;
        } else if(screenAspectRaw > 1.74f) {
            screenAspect = ScreenRatio.Ratio169;
        } else {
            screenAspect = ScreenRatio.Ratio43;
        }
    }


    public static bool IsConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static bool SupportsShadows()
    {
        return SystemInfo.supportsShadows;
    }
    public static bool IsHardwareDecent()
    {
        // Substring match on the model string, so any model name containing either token counts as
        // not decent.
        return !(SystemInfo.deviceModel.Contains("iPhone2") || SystemInfo.deviceModel.Contains("iPhone3"));
    }

}
