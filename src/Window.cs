/*
 * Maps a virtual resolution, 640x960 unless reassigned, onto the device screen in pixels. Setting
 * resolution computes device-to-virtual and virtual-to-device scale factors from the Screen size
 * at that moment. It picks the letterboxed axis by comparing aspect ratios. OptimizeResolution
 * gives an orthographic camera half the virtual height as its size and fits a centered pixel rect
 * of the virtual aspect. OptimizeResolutionByDot instead scales by a whole-number pixel factor.
 */
using UnityEngine;

public static class Window
{
    //C - compute, D - device. 'V' - virtual.
    static Vector2 _resolution;
    //DV
    static Vector2 _deviceToVirtualRaitio;
    //VD
    static Vector2 _virtualToDeviceRaitio;

    static Window()
    {
        // Goes through the property, not the field, so the setter fills both ratio fields before
        // first use.
        resolution = new Vector2(640, 960);
    }

    /// <summary>
    /// 가상 해상도.
    /// </summary>
    public static Vector2 resolution
    {
        get { return _resolution; }
        set
        {
            _resolution = value;

            //화면 비율이 해상도 비율보다 큰 경우 기준을 세로로 잡는다.
            if (deviceAspectRaitio.x > virtualAspectRaitio.x)
            {
                // Wider screen: the height maps directly, and the x factor is multiplied by the
                // aspect quotient so both axes share one scale. For example, 1440x1920 against
                // 640x960 gives x = (640/1440)·1.125 = 0.5 and y = 960/1920 = 0.5.
                _deviceToVirtualRaitio.x = ((1 / deviceSize.x) * resolution.x) * (deviceAspectRaitio.x / virtualAspectRaitio.x);
                _deviceToVirtualRaitio.y = (1 / deviceSize.y) * resolution.y;
                // Inverse for the same example: x = (1440/640)/1.125 = 2 and y = 1920/960 = 2.
                _virtualToDeviceRaitio.x = ((1 / resolution.x) * deviceSize.x) / virtualToDeviceAspectRaitio.x;
                _virtualToDeviceRaitio.y = (1 / resolution.y) * deviceSize.y;
            }
            //화면 비율이 해상도 비율보다 작은경우 기준을 가로로 잡는다.
            else if (deviceAspectRaitio.y > virtualAspectRaitio.y)
            {
                _deviceToVirtualRaitio.x = (1 / deviceSize.x) * resolution.x;
                // Taller screen: the width maps directly and y absorbs the aspect difference. For
                // example, 1080x2160 gives x = 640/1080 ≈ 0.593 and y = (960/2160)·(2/1.5) ≈
                // 0.593.
                _deviceToVirtualRaitio.y = ((1 / deviceSize.y) * resolution.y) * (deviceAspectRaitio.y / virtualAspectRaitio.y);
                _virtualToDeviceRaitio.x = (1 / _resolution.x) * deviceSize.x;
                _virtualToDeviceRaitio.y = ((1 / _resolution.y) * deviceSize.y) / (deviceAspectRaitio.y / virtualAspectRaitio.y);
            }
            //같다.
            else {
                _deviceToVirtualRaitio.x = (1 / deviceSize.x) * resolution.x;
                _deviceToVirtualRaitio.y = (1 / deviceSize.y) * resolution.y;
                _virtualToDeviceRaitio.x = (1 / _resolution.x) * deviceSize.x;
                _virtualToDeviceRaitio.y = (1 / _resolution.y) * deviceSize.y;
            }
        }
    }

    public static void OptimizeResolution(Camera camera)
    {
        OptimizeResolution(camera, 1f);
    }

    public static void OptimizeResolution(Camera camera, float scale)
    {
        // Orthographic size is half the visible height in world units, so at scale 1 one world
        // unit equals one virtual pixel.
        camera.orthographicSize = resolution.y / 2f * scale;
        Rect viewRect = new Rect();

        //화면 비율 문제 해결.
        //화면 비율이 해상도 비율보다 큰 경우 기준을 세로로 잡는다.
        if (deviceAspectRaitio.x > virtualAspectRaitio.x)
        {
            // Example: a 1440x1920 screen gives width 1440·0.889 = 1280 and x = (1440 − 1280)/2 =
            // 80, so 80-pixel bars sit at each side.
            viewRect.width = deviceSize.x * deviceToVirtualAspectRaitio.x;
            viewRect.height = deviceSize.y;
            viewRect.x = (deviceSize.x - viewRect.width) / 2;
            viewRect.y = 0;
        }
        //화면 비율이 해상도 비율보다 작은경우 기준을 가로로 잡는다.
        else if (deviceAspectRaitio.y > virtualAspectRaitio.y)
        {
            viewRect.width = deviceSize.x;
            // Example: a 1080x2160 screen gives height 2160·0.75 = 1620 and y = (2160 − 1620)/2 =
            // 270.
            viewRect.height = deviceSize.y * deviceToVirtualAspectRaitio.y;
            viewRect.x = 0;
            viewRect.y = (deviceSize.y - viewRect.height) / 2;
        }
        else
        {
            viewRect.width = deviceSize.x;
            viewRect.height = deviceSize.y;
            viewRect.x = 0;
            viewRect.y = 0;
        }

        camera.pixelRect = viewRect;
    }

    public static void OptimizeResolutionByDot(Camera camera)
    {
        OptimizeResolutionByDot(camera, 1f);
    }

    public static void OptimizeResolutionByDot(Camera camera, float scale)
    {
        camera.orthographicSize = resolution.y / 2f * scale;
        float pixelMagnification = 1;
        //넓이를 기준으로.
        if (deviceAspectRaitio.x >= virtualAspectRaitio.x)
        {
            pixelMagnification = deviceSize.x * deviceToVirtualAspectRaitio.x;
            // Floors so that each virtual pixel covers a whole number of screen pixels, e.g.
            // 1440x1920 gives 1280/640 = 2.
            pixelMagnification = Mathf.Floor(pixelMagnification / resolution.x);
        }
        //높이를 기준으로.
        else if (deviceAspectRaitio.y > virtualAspectRaitio.y)
        {
            pixelMagnification = deviceSize.y * deviceToVirtualAspectRaitio.y;
            // Example: 1080x1920 gives 1920·0.84375 = 1620, and 1620/960 floors to 1.
            pixelMagnification = Mathf.Floor(pixelMagnification / resolution.y);
        }

        Rect viewRect = new Rect();
        viewRect.width = pixelMagnification * resolution.x;
        viewRect.height = pixelMagnification * resolution.y;
        // Centers on both axes; for 1080x1920 at factor 1, the 640x960 rect sits at (220, 480).
        viewRect.x = (deviceSize.x - viewRect.width) / 2;
        viewRect.y = (deviceSize.y - viewRect.height) / 2;

        camera.pixelRect = viewRect;
    }

    /// <summary>
    /// 기기의 화면의 해상도.
    /// </summary>
    public static Vector2 deviceSize
    {
        get { return new Vector2(Screen.width, Screen.height); }
    }

    /// <summary>
    /// 실제 화면 크기에서 가상 해상도로 계산할 떄 필요한 비율 값.
    /// </summary>
    public static Vector2 deviceToVirtualRaitio
    {
        get { return _deviceToVirtualRaitio; }
    }

    /// <summary>
    /// 가상 해상도에서 실제 화면 크기로 계산할 떄 필요한 비율 값.
    /// </summary>
    public static Vector2 virtualToDeviceRaitio
    {
        get { return _virtualToDeviceRaitio; }
    }

    /// <summary>
    /// 기기 화면의 비율
    /// </summary>
    static Vector2 deviceAspectRaitio
    {
        get
        {
            Vector2 result;
            // x holds width/height and y holds its reciprocal, so when the aspects differ exactly
            // one of them exceeds the virtual pair's matching value.
            result.x = deviceSize.x / deviceSize.y;
            result.y = deviceSize.y / deviceSize.x;
            return result;
        }
    }

    /// <summary>
    /// 가상 해상도의 비율
    /// </summary>
    static Vector2 virtualAspectRaitio
    {
        get
        {
            Vector2 result;
            result.x = resolution.x / resolution.y;
            result.y = resolution.y / resolution.x;
            return result;
        }
    }

    /// <summary>
    /// device 기준의 device to virtual 비율.
    /// </summary>
    static Vector2 deviceToVirtualAspectRaitio
    {
        get
        {
            Vector2 result;
            // Below 1 on the wider axis, e.g. 0.667/0.75 ≈ 0.889 for 1440x1920; this shrinks that
            // side of the view rect.
            result.x = virtualAspectRaitio.x / deviceAspectRaitio.x;
            result.y = virtualAspectRaitio.y / deviceAspectRaitio.y;

            return result;
        }
    }

    /// <summary>
    /// virtual 기준의 virtual to device 비율.
    /// </summary>
    static Vector2 virtualToDeviceAspectRaitio
    {
        get
        {
            Vector2 result;
            result.x = deviceAspectRaitio.x / virtualAspectRaitio.x;
            result.y = deviceAspectRaitio.y / virtualAspectRaitio.y;

            return result;
        }
    }
}
