// Stand-in for the Unity engine (UnityEngine.dll and UnityEngine.UI): immediate-mode GUI buttons,
// animation and 2D physics components, and UI text and slider. Nothing is drawn: the host reads the
// buttons drawn and the Animator's state, and clicks a button by its text.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static readonly List<string> Drawn = new List<string>();
        static string clicked;

        // The host's click, taken by the next button drawn with this text.
        public static void Click(string text) { clicked = text; }

        public static bool Button(string text)
        {
            Drawn.Add(text);
            if (text != clicked) return false;
            clicked = null;
            return true;
        }
    }

    public class AnimationClip : Object { }

    // The art is not here: a controller is the names of its clips, and each clip has a state of its name.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips;
    }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public string State { get; private set; }

        public void CrossFade(string stateName, float transitionDuration) { State = stateName; }
    }

    public class BoxCollider2D : Component { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Slider : Component
    {
        public float value;
    }
}
