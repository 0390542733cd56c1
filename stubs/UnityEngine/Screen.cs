// Stand-in for the Unity engine (UnityEngine): plain .NET replacement so the game's scripts run; not the engine.
namespace UnityEngine
{
    // orientation reads what the screen shows. Setting a fixed orientation turns the screen to it; setting AutoRotation
    // lets the screen follow deviceOrientation wherever that side's autorotateTo* is on. A turn between portrait and
    // landscape swaps width and height.
    public static partial class Screen
    {
        static ScreenOrientation s_Requested = ScreenOrientation.Portrait;
        static ScreenOrientation s_Shown = ScreenOrientation.Portrait;
        static ScreenOrientation s_Device = ScreenOrientation.Portrait;

        public static ScreenOrientation orientation
        {
            get => s_Shown;
            set { s_Requested = value; Turn(); }
        }

        // Stand-in only: how a host or test holds the device.
        public static ScreenOrientation deviceOrientation
        {
            get => s_Device;
            set { s_Device = value; Turn(); }
        }

        static bool Allowed(ScreenOrientation o) =>
            (o == ScreenOrientation.Portrait && autorotateToPortrait) ||
            (o == ScreenOrientation.PortraitUpsideDown && autorotateToPortraitUpsideDown) ||
            (o == ScreenOrientation.LandscapeLeft && autorotateToLandscapeLeft) ||
            (o == ScreenOrientation.LandscapeRight && autorotateToLandscapeRight);

        static void Turn()
        {
            var next = s_Requested != ScreenOrientation.AutoRotation ? s_Requested : Allowed(s_Device) ? s_Device : s_Shown;
            bool landscape = next == ScreenOrientation.LandscapeLeft || next == ScreenOrientation.LandscapeRight;
            if (landscape == (width < height)) { int w = width; width = height; height = w; }
            s_Shown = next;
        }
    }
}
