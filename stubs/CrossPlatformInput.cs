// Stand-in for Standard Assets' cross-platform input: virtual axes that the on-screen controls (the host's part) set.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static float GetAxis(string name)
        {
            return s_Axes.GetValueOrDefault(name);
        }

        public static void SetAxis(string name, float value)
        {
            s_Axes[name] = value;
        }
    }
}
