// Stand-in for the Android side reached through AndroidJavaClass/AndroidJavaObject: the activity
// (com.unity3d.player.UnityPlayer.currentActivity) whose Call() reaches the ad network. It prints
// each call and shows nothing; the network's answers are typed into the example as messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string _name;
        public AndroidJavaObject(string name) { _name = name; }
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("[android] " + _name + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly Dictionary<string, object> _statics = new Dictionary<string, object>
        {
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("currentActivity") },
        };
        readonly string _className;
        public AndroidJavaClass(string className) : base(className) { _className = className; }
        public T GetStatic<T>(string fieldName) => (T)_statics[_className + "." + fieldName];
    }
}
