// Stand-ins for the outside plug-ins the scripts call: Umeng analytics (prints each call), the
// share SDK's Demo component (prints the share request) and the effect pack's CFX_Demo_Translate
// component (a plain component the scripts only switch off).
using System;
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) =>
            Console.WriteLine("[umeng] start " + appKey + " " + channelId);
    }

    public static class GA
    {
        public static void StartLevel(string level) => Console.WriteLine("[umeng] level " + level);
    }
}

public class Demo : MonoBehaviour
{
    public void ShareMenu() => Console.WriteLine("[share] menu");
}

public class CFX_Demo_Translate : MonoBehaviour { }
