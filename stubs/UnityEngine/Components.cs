// Stand-in of the Unity engine (UnityEngine): the other components and assets that these scripts
// call. Nothing is rendered and no sound plays. Only the members called; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public sealed class Camera : Behaviour
    {
        float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                GameObject go = Engine.Active().Find(g => g.tag == "MainCamera" && g.GetComponent<Camera>());
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        // Screen points count from the bottom left corner.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public sealed class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public sealed class TrailRenderer : Component
    {
        public float time = 1.5f;
    }

    // A text on screen; its transform's x and y are the place on screen, from 0 to 1.
    public sealed class GUIText : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public int tagHash;
    }

    // Parameters, and a controller that the example gives: setting a parameter to a value moves to a
    // state, from any state or only from the state (or the tag) that the transition names.
    public sealed class Animator : Behaviour
    {
        public class Transition
        {
            public string parameter;
            public float value;
            public string state;
            public string tag;
            public string from;
        }

        public List<Transition> controller = new List<Transition>();
        Dictionary<string, float> parameters = new Dictionary<string, float>();
        AnimatorStateInfo current;

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name) hash = hash * 31 + c;
            return hash;
        }

        public void Play(string stateName)
        {
            current.nameHash = StringToHash("Base Layer." + stateName);
            current.tagHash = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }

        public int GetInteger(string name)
        {
            float v;
            parameters.TryGetValue(name, out v);
            return (int)v;
        }

        public void SetInteger(string name, int value) { Set(name, value); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public void SetBool(string name, bool value) { Set(name, value ? 1 : 0); }

        void Set(string name, float value)
        {
            parameters[name] = value;
            Transition t = controller.Find(c => c.parameter == name && c.value == value && (c.from == null
                || StringToHash("Base Layer." + c.from) == current.nameHash || StringToHash(c.from) == current.tagHash));
            if (t == null) return;
            Play(t.state);
            current.tagHash = t.tag == null ? 0 : StringToHash(t.tag);
        }

        internal override Component CopyFor(GameObject to)
        {
            Animator a = (Animator)base.CopyFor(to);
            a.parameters = new Dictionary<string, float>(parameters);
            return a;
        }
    }
}
