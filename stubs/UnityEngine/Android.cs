// Stand-in for the Unity engine's Android bridge (AndroidJavaClass) and for the Java side of the
// Unity player (com.unity3d.player.UnityPlayer). There is no Java VM here: the app's Java classes
// are the stand-ins of this assembly under their Java names.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaClass
    {
        readonly Type javaClass;

        public AndroidJavaClass(string className)
        {
            if (Application.platform == RuntimePlatform.Android) javaClass = Type.GetType(className);
            if (javaClass == null) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) => (T)Call(methodName, args);

        object Call(string methodName, object[] args) => javaClass.GetMethod(methodName).Invoke(null, args);
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        // Delivers the message to the method of that name on the named object.
        public static void UnitySendMessage(string obj, string method, string message)
        {
            UnityEngine.GameObject.Find(obj)?.SendMessage(method, message, UnityEngine.SendMessageOptions.RequireReceiver);
        }
    }
}
